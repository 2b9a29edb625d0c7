using UnityEngine;

/// <summary>
/// The smashy in play (tag "circle"). It hangs still until the first trampoline launches it; each
/// bounce activates its ability, each brick it breaks counts into the combo, and it is lost when
/// it falls out.
/// </summary>
public class Ball : MonoBehaviour {
	public static Ball instance;
	public Rigidbody2D rigid;
	// The body that turns to face where the ball flies.
	public Rigidbody2D cube;
	[HideInInspector]
	public bool aim = true;
	[HideInInspector]
	public IAbility ability;
	public float bounceCoefficient = 1;
	// The strength of its hits on bricks: 2 breaks what a plain hit cannot.
	[HideInInspector]
	public int special;

	private float gravity;
	private int hits;

	void Awake() {
		instance = this;
		ability = (IAbility)GetComponent(typeof(IAbility));
		gravity = rigid.gravityScale;
	}

	void Update() {
		if (aim && rigid.velocity.magnitude > 0.1f) {
			cube.transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(rigid.velocity.y, rigid.velocity.x) * Mathf.Rad2Deg - 90);
		}
	}

	public void firstBall() {
		LevelManager.instance.start = true;
		rigid.isKinematic = false;
		if (GameplayManager.instance.playerStart != null) {
			GameplayManager.instance.playerStart();
		}
	}

	public void activate() {
		hits = 0;
		if (GameplayManager.instance.scoreMultiplier >= 3) {
			ability.SuperActivate();
		} else {
			ability.Activate();
		}
	}

	public void resetGravity() {
		rigid.gravityScale = gravity;
	}

	/// <summary>
	/// A brick broken: 100 points times the multiplier, shown where it broke.
	/// </summary>
	public void comboCount(Vector3 pos) {
		hits++;
		int points = (int)(100 * GameplayManager.instance.scoreMultiplier);
		GameplayManager.instance.score += points;
		GUIManager.instance.spawnPoints(pos, points);
		if (hits == 20) {
			Achievements.addToAchievement(4, 1);
		}
	}

	public void superEnd() {
		special = 0;
	}

	void OnCollisionEnter2D(Collision2D other) {
		if (other.gameObject.CompareTag("death")) {
			LevelManager.instance.loseBall();
			Destroy(gameObject);
		}
	}
}
