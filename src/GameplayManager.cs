using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs one level: the trampolines and bricks left, the score and its combo multiplier, and the
/// two moments the level's parts wait for: levelStart when the level becomes playable, and
/// playerStart when the player launches the first ball.
/// </summary>
public class GameplayManager : MonoBehaviour {
	public static GameplayManager instance;
	// Stays true while the combo was never dropped.
	public static bool ace;

	[HideInInspector]
	public int trampolinesLeft;
	[HideInInspector]
	public int score;
	[HideInInspector]
	public int totalbricks;
	[HideInInspector]
	public int bricksDestroyed;
	[HideInInspector]
	public float scoreMultiplier = 1;
	public Text multiplierText;
	public Color multiplierColor;
	public GameObject coin;
	public GameObject explosion;

	public Action levelStart;
	public Action playerStart;

	private int bricksLeft;
	private int bounces;
	private int scoreAtBounce;
	private bool begun;

	void Awake() {
		instance = this;
		ace = true;
	}

	void Start() {
		trampolinesLeft = LevelManager.instance.trampolines;
		totalbricks = FindObjectsOfType<DestroyBrick>().Length;
		bricksLeft = totalbricks;
		GUIManager.instance.showTutorialWindow();
	}

	void Update() {
		// The level becomes playable once no window (a tutorial) holds it.
		if (!begun && !GUIManager.smashymenu) {
			begun = true;
			LevelManager.instance.active = true;
			if (levelStart != null) {
				levelStart();
			}
		}
	}

	/// <summary>
	/// A bounce: after a bounce that broke bricks the multiplier rises by half up to 3; a bounce
	/// that broke none drops the combo. The launch bounce counts neither way.
	/// </summary>
	public void combo(Ball ball) {
		if (bounces > 0) {
			if (score > scoreAtBounce) {
				scoreMultiplier = Mathf.Min(3, scoreMultiplier + 0.5f);
				ParticleManager.instance.fireworkTrampoline(ball.transform.position);
			} else {
				scoreMultiplier = 1;
				ace = false;
			}
		}
		bounces++;
		scoreAtBounce = score;
		multiplierText.text = "x" + scoreMultiplier;
		multiplierText.color = scoreMultiplier >= 3 ? multiplierColor : Color.white;
	}

	public void decreaseTrampolines() {
		trampolinesLeft--;
		GUIManager.instance.updateTrampolines();
	}

	public void killBrick() {
		bricksLeft--;
		bricksDestroyed++;
		if (bricksLeft <= 0) {
			LevelManager.instance.EndLevel();
		}
	}

	public void addBrick() {
		bricksLeft++;
	}

	public void spawnCoin(Vector3 pos) {
		Instantiate(coin, pos, Quaternion.identity);
	}

	public void spawnExplosionQuick(Vector3 pos, Ball ball) {
		GameObject e = Instantiate(explosion, pos, Quaternion.identity) as GameObject;
		e.GetComponent<Explosion>().ball = ball;
		Destroy(e, 0.5f);
	}
}
