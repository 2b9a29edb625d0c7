using UnityEngine;

/// <summary>
/// The breakable brick. A hit goes to its brick kind (IBrick) when it has one, else breaks it.
/// Breaking counts the brick off the level and removes it; a disabled one does not break.
/// </summary>
public class DestroyBrick : MonoBehaviour {
	[HideInInspector]
	public bool dead;
	public IBrick brick;
	// The ball that hit it last.
	[HideInInspector]
	public Ball b;

	void Awake() {
		brick = (IBrick)GetComponent(typeof(IBrick));
	}

	void OnCollisionEnter2D(Collision2D other) {
		if (other.gameObject.CompareTag("circle") && !dead) {
			Ball ball = other.gameObject.GetComponent<Ball>();
			explode(ball, ball.special);
		}
	}

	public void explode(Ball ball, int strength) {
		b = ball;
		if (brick != null) {
			brick.Collide(ball, strength);
		} else if (enabled) {
			AudioManager.instance.playSound(1);
			ParticleManager.instance.breakBrick(transform.position, 0);
			Shake.instance.shake(.5f, 1);
			die();
		}
	}

	public void die(Ball ball) {
		b = ball;
		die();
	}

	public void die() {
		if (!dead && enabled) {
			dead = true;
			if (b != null) {
				b.comboCount(transform.position);
			}
			if (GameplayManager.instance != null) {
				GameplayManager.instance.killBrick();
			}
			Destroy(gameObject);
		}
	}

	public void dieTime(float time) {
		Invoke("die", time);
	}
}
