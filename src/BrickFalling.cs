using UnityEngine;

/// <summary>
/// A brick that falls; a trampoline it lands on snaps and breaks it.
/// </summary>
public class BrickFalling : MonoBehaviour, IBrick {
	public void Collide(Ball ball, int special) {
		AudioManager.instance.playSound(1);
		ParticleManager.instance.breakBrick(transform.position, 5);
		GetComponent<DestroyBrick>().die(ball);
	}
}
