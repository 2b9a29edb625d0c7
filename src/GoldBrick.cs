/*
 * On any hit, spawns one to three coins slightly behind the brick (Random.Range excludes 4), plays
 * effects and tells its DestroyBrick to die.
 */
using UnityEngine;

public class GoldBrick : MonoBehaviour, IBrick {
	private DestroyBrick me;

	void Start() {
		me = GetComponent<DestroyBrick>();
	}

    public void Collide(Ball b, int special) {
        for (int i = 0, coins = Random.Range(1, 4); i < coins; i++) {
			GameplayManager.instance.spawnCoin(transform.position + new Vector3(0, 0, 0.1f));
		}
        AudioManager.instance.playSound(1);
		ParticleManager.instance.breakCoin(transform.position);
		Shake.instance.shake(.5f, 1);
		me.die();
	}
}
