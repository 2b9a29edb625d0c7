/*
 * Ignores ordinary hits: only a special value above 1 plays its effects and makes its DestroyBrick
 * die.
 */
using UnityEngine;

public class Solid : MonoBehaviour, IBrick {
	private DestroyBrick me;

	void Start() {
		me = GetComponent<DestroyBrick>();
	}

    public void Collide(Ball b, int special) {
		if (special > 1) {
            AudioManager.instance.playSound(1);
			ParticleManager.instance.breakBrick (transform.position, 7);
			Shake.instance.shake(.5f, 1);
			me.die();
		}
	}
}
