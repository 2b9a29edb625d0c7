/*
 * Shrinks when hit and grows back. Collide plays effects and calls Disable, which starts the regen
 * animation, removes the brick from GameplayManager's count and schedules Enable after regenTime.
 * Enable restores the brick and its count only while the level is active.
 */
using UnityEngine;

public class RegenBrick : MonoBehaviour, IBrick {
	public float regenTime;

	private DestroyBrick brick;
    private DestroyBrick self;
	private BoxCollider2D r;
	private bool small;
	private Animation anim;
	public AudioClip regenSFX;
    private bool combo;

	void Start() {
		r = GetComponent<BoxCollider2D>();
		anim = GetComponent<Animation>();
	}

    public void Collide(Ball b, int special) {
		if (!r.isTrigger && !small) {
            small = true;
            AudioManager.instance.playSound(regenSFX);
			Shake.instance.shake(.5f, 1);
            if (b != null) {
                // combo is set on the first Disable and never cleared, so only the first break
                // adds to the ball's combo.
                if (!combo) {
                    b.comboCount(transform.position);
                }
            }
			Disable();
		}
	}

	void Disable() {
        combo = true;
        anim.Play("regen");
		Invoke("Enable", regenTime);
        if (GameplayManager.instance != null) {
            GameplayManager.instance.killBrick();
        }
	}

	void Enable() {
        if (LevelManager.instance.active) {
            small = false;
            anim.Play("regen2");
            if (GameplayManager.instance != null) {
                GameplayManager.instance.addBrick();
            }
        }
	}
}
