/*
 * Breaks only when struck from one face. checkSide compares the hit position's distance to child 2
 * and child 3 and accepts the hit when child 2 is closer, while special 2 breaks the brick from
 * any side. The dead flag keeps effects and die from running twice.
 */
using UnityEngine;

public class OneSidedBrick : MonoBehaviour, IBrick {
	private DestroyBrick me;

	private bool dead;

	void Start() {
		me = GetComponent<DestroyBrick>();
	}

    public void Collide(Ball b, int special) {
		if (!dead) {
			if (checkSide(b.transform.position) || special == 2) {
                AudioManager.instance.playSound(1);
				ParticleManager.instance.breakBrick (transform.position, 0);
				ParticleManager.instance.breakBrick (transform.position, 7);
				Shake.instance.shake(.5f, 1);
                dead = true;
                me.die(b);
			}
		}
	}

	public bool checkSide(Vector3 pos) {
		if (!dead) {
			if (Vector2.Distance(transform.GetChild(2).position, pos) < Vector2.Distance(transform.GetChild(3).position, pos)) {
				return true;
			}
		}
		return false;
	}

	void destroy() {
        AudioManager.instance.playSound(1);
		ParticleManager.instance.breakBrick(transform.position, 0);
		Shake.instance.shake(1, 1);
		dead = true;
		me.die();
	}
}
