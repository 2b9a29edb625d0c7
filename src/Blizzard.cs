/*
 * Mutes the music while this object exists and restores it on destroy, silences the blizzard sound
 * when settings[2] is off, and once the player starts sets the area effector's force to -6, or -2
 * for smashy 12.
 */
using UnityEngine;

public class Blizzard : MonoBehaviour {

	public AudioSource blizzard;

	AreaEffector2D box;
	// Use this for initialization
	void Start () {
		box = GetComponent<AreaEffector2D>();
		GameManager.Load();
		if (Music.instance != null) { Music.instance.setVolume(0f); }
		
		if (!GameManager.settings[2]){
			blizzard.volume = 0f;
		}

		if (GameplayManager.instance != null) {
			GameplayManager.instance.playerStart += Activate;
		}

	}

	void Activate() {
		box.forceMagnitude = -6f;
		
		if (GameManager.currentSmashy == 12) {
			box.forceMagnitude = -2f;
		}
	}

	void OnDestroy() {
		if (Music.instance != null) { Music.instance.setVolume(1f); }
	}
}
