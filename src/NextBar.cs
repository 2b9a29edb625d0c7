/*
 * Drives the end-of-level bar's buttons: restart the scene, go to the menu, or go on to the next
 * level. It also relabels the next button and tints buttons during relay mode. On death it may pop
 * up a pachinko offer. Every button first calls EndLevelUI.dip and plays sound 19 before loading a
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextBar : MonoBehaviour {
	public Animator pachinko;
	public AudioClip chaching;
	public Text next;
	public AudioClip c;
	public Color blue;
	public Image menubutton;
	public Image tryagain;

	void Start() {
		if (LevelManager.instance != null) {
			// Only on a world's last level: the label reads "Next?" when world index 2 is current,
			// otherwise "World".
			if (LevelManager.instance.level == GameManager.LEVELS - 1 && next != null) {
				if (GameManager.currentworld == 2) {
					next.text = "Next?";
				}
				else {
					next.text = "World";
				}
			}
		}

		if (LevelManager.RELAY_MODE) {
			menubutton.color = blue;
			tryagain.color = blue;
		}
	}

	/// <summary>
	/// Only the menu route ends relay mode. It clears the flag and gives every entry in
	/// GameManager.smashies a fresh false dead flag.
	/// </summary>
	void endRelay() {
		if (LevelManager.RELAY_MODE) {
			LevelManager.RELAY_MODE = false;
			LevelManager.RELAY_DEAD = new bool[GameManager.smashies.Length];
		}
	}

	public void restart() {
		EndLevelUI.dip();
		AudioManager.instance.playSound(19);
		Application.LoadLevel(Application.loadedLevelName);
	}

	public void menu() {
		EndLevelUI.dip();
		endRelay();
		AudioManager.instance.playSound(19);
		Application.LoadLevel("menu");
	}

	public void nextButton() {
		EndLevelUI.dip();
		AudioManager.instance.playSound(19);
		// For a non-final level the scene name is built from the world and level indices, each
		// plus one; world 0, level 4 loads "level_1_5".
		if (LevelManager.instance.level == GameManager.LEVELS - 1) {
			if (GameManager.currentworld == GameManager.WORLDS - 1) {
				// Tutorial flag 7 is saved before the load, so cutscene2 plays only the first
				// time; later visits go straight to "level_3_31".
				if (!GameManager.tutorials[7]) {
					GameManager.tutorials[7] = true;
					GameManager.Save();
					if (Music.instance != null) {
						Music.instance.setVolume(0);
					}
					Application.LoadLevel("cutscene2");
				}
				else {
					Application.LoadLevel("level_3_31");
				}
			}
			else {
				Application.LoadLevel("worlds");
			}
		}
		else {
			Application.LoadLevel("level_" + (GameManager.currentworld + 1) + "_" + (LevelManager.instance.level + 1));
		}
	}
	public void dead() {
		// The popup needs at least 50 coins, a still-locked smashy and an assigned animator. Its
		// chaching sound is delayed half a second.
		if (GameManager.coins >= 50 && !GameManager.areAllSmashiesUnlocked() && pachinko != null) {
			pachinko.SetTrigger("popup");
			Invoke("sound", 0.5f);
		}
		AudioManager.instance.playSound(c);
	}

	void sound() {
		AudioManager.instance.playSound(chaching);
	}

	public void loadPachinko() {
		// Index 1 takes the second Animator found on this object or its children. Moving it to
		// last sibling draws it above the rest, and the one-second delay lets "widen" play before
		// the scene loads.
		GetComponentsInChildren<Animator>()[1].SetTrigger("widen");
		GetComponentsInChildren<Animator>()[1].transform.SetAsLastSibling();
		Invoke("loadPachinko2",1);
	}
	void loadPachinko2() {
		Application.LoadLevel("pachinko");
	}
}
