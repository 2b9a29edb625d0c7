using UnityEngine;

/// <summary>
/// Dunkey's ball, which says its line when the level is won.
/// </summary>
public class DunkeyBall : Ball {
	public AudioClip gotcha;

	public void playGotcha() {
		AudioManager.instance.playSound(gotcha);
	}
}
