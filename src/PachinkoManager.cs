/*
 * Runs the pachinko scene, where coins buy ball drops for a chance to unlock one locked smashy.
 * Start loads the save, shows the first-visit tutorial, makes sure the audio and particle managers
 * exist, swaps the music and calls setSlots. setSlots picks the prize, spawns the peg layout and
 * shows the prize mesh in the pocket. Update spends 50 coins per click above the dotted line,
 * keeps the ball on the cursor while held and drops it on release. Each ball then calls slot once
 * to settle the outcome. The prize choice is saved in GameManager.pachinkoSmashy until won, so
 * leaving does not reroll it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class PachinkoManager : MonoBehaviour {
	public GameObject ball;
	private GameObject myBall;
	private PachinkoBall myPachinkoBall;
	public GameObject audioManager;
	public GameObject particleManager;
	public Animation moneyslot;
	public Animation window;
	public Text coins;
	private bool active;
	public GameObject winbar, losebar;
	public Text flavor;
	public GameObject pocket;
	public float[] velocity;
	public GameObject empty;
	public Transform dottedline;
	public Transform trophy;
	public GameObject lastTrophy;
	public bool testMode;
	public int smashyChoice;
	GameObject mesh;
	public AudioClip pachinkoMusic, normalMusic;
	AudioSource music;
	public AudioClip chaching;
	public AudioClip winFX;
	int choice;
	public GameObject[] pegs;
	static int coinsNeeded = 50;
	public AudioClip notifySFX;
	public GameObject tutorialWindow;
	public AudioClip[] smashyCries;
	public Animator button;
	bool menu = false;
	bool got_the_smashy;
	int coinsUsed;
	// Use this for initialization
	void Start() {
		GUIManager.smashymenu = false;
		GameManager.Load();
		// The tutorial shows only on the first visit. The flag set below is written to disk by the
		// Save at the end of setSlots.
		if (!GameManager.tutorials[8]) {
			showTutorialWindow();
			window.Play();
		}
		GameManager.tutorials[8] = true;
		
		// These checks let the scene run without managers from earlier scenes. The instances are
		// renamed so later Find calls match them.
		if (GameObject.Find("AudioManager") == null) {
			GameObject obj = Instantiate(audioManager);
			obj.name = "AudioManager";
		}
		if (GameObject.Find("ParticleManager") == null) {
			GameObject obj = Instantiate(particleManager);
			obj.name = "ParticleManager";
		}

		GameObject m = GameObject.Find("Music");
		if (m != null) {
			music = m.GetComponent<AudioSource>();
		}
		if (music != null) {
			music.clip = pachinkoMusic;
			music.Play();
		}

		if (testMode) {
			GameManager.addCoins(999);
		}
		coins.text = "" + GameManager.coins;
		setSlots();
		active = true;
	}

	public void showTutorialWindow() {
		// While smashymenu is true, Update ignores clicks and backToMenu does nothing. The window
		// itself appears after two seconds.
		GUIManager.smashymenu = true;
		Invoke("showTutorialWindow2",2f);
	} void showTutorialWindow2() {
		AudioManager.instance.playSound(notifySFX);
		GameObject tut = Instantiate(tutorialWindow);
		tut.transform.localScale = new Vector3(.6f,.6f,1);
		tut.GetComponent<TutorialWindow>().pachinko();
	}

	

	void Update() {
		Vector3 cursor = Input.mousePosition;
		cursor.z = 17.08f;
		cursor = Camera.main.ScreenToWorldPoint(cursor);
		// Clamps the cursor to x in [-2.8, 2.8] and y in [dotted line + 0.3, 4.3]. A click outside
		// is pulled onto the edge, and the strict checks below then reject it, so clicks below the
		// line spawn nothing.
		cursor = new Vector3(Mathf.Max(cursor.x, -2.8f), Mathf.Max(cursor.y, dottedline.position.y + .3f), cursor.z);
		cursor = new Vector3(Mathf.Min(cursor.x, 2.8f), Mathf.Min(cursor.y, 4.3f), cursor.z);

		if (active) {
			if (Input.GetMouseButtonDown(0) && !GUIManager.smashymenu) {
				if (cursor.y > dottedline.position.y + .3f && cursor.y < 4.3f && GameManager.coins >= coinsNeeded && !got_the_smashy) {
					spawnBall(cursor);
					// The ball stays kinematic so it follows the cursor without falling until the
					// button is released.
					myBall.GetComponent<Rigidbody2D>().isKinematic = true;
					// Returning skips the drag branch on the spawn frame.
					return;
				}
			}
			if (myBall != null && !myPachinkoBall.used && Input.GetMouseButton(0))  {
				myBall.transform.position = cursor;
			}
			else if (myBall != null && !myPachinkoBall.used && Input.GetMouseButtonUp(0)) {
				// Clearing myBall stops later frames moving it. myPachinkoBall is kept, so used
				// stays readable. retryButton then checks whether another drop is affordable.
				myBall.GetComponent<Rigidbody2D>().isKinematic = false;
				myBall = null;
				Shake.instance.shake(1, 1);
				retryButton();
			}
		}
	}

	/// <summary>
	/// Deducts the 50-coin cost. GameManager.coinsSpentOnPachinko grows across visits and is
	/// reported on a win, while coinsUsed counts this scene only.
	/// </summary>
	void spawnBall(Vector3 v3) {
		moneyslot.Play();
		AudioManager.instance.playSound(chaching);
		myBall = Instantiate(ball, v3, Quaternion.identity) as GameObject;
		myPachinkoBall = myBall.GetComponent<PachinkoBall>();
		myPachinkoBall.pm = this;
		myPachinkoBall.used = false;
		GameManager.addCoins(-coinsNeeded);
		GameManager.coinsSpentOnPachinko += coinsNeeded;
		coinsUsed += coinsNeeded;
		coins.text = "" + GameManager.coins;
	}
	
	public void slot(string s) {
		// Only the "Smashy" pocket wins. Any other name, including the empty string from a ball
		// that fell out, is a miss that only flashes the button when coins are short.
		if (s.Equals("Smashy")) {
			// The event name ends with the count of unlocked smashies, so one unlock step is told
			// apart from the next.
			string eventName = "PachinkoWin" + GameManager.howManySmashiesUnlocked();
			Dictionary<string, object> d = new Dictionary<string, object>();
			d.Add("Coins it took", GameManager.coinsSpentOnPachinko);
			Analytics.CustomEvent(eventName, d);

			AudioManager.instance.playSound(smashyCries[smashyChoice]);
			GameManager.unlockedsmashies[smashyChoice] = true;
			flavor.text = "You unlocked " + GameManager.smashies[smashyChoice] + "!!!";
			got_the_smashy = true;
			GUIManager.newSmashy = smashyChoice;
			getSlot(true);
			AudioManager.instance.playSound(winFX);
			
			// Clearing the saved prize makes the next setSlots pick a new smashy. The spend
			// counter also starts over for the next prize.
			GameManager.pachinkoSmashy = 0;
			GameManager.coinsSpentOnPachinko = 0;
			GameManager.Save();
		}
		else if (GameManager.coins < coinsNeeded) {
			button.SetTrigger("flash");
			AudioManager.instance.playSound(notifySFX);
		}
	}

	/// <summary>
	/// On a win the prize mesh is moved from the pocket onto the trophy, centred and made four
	/// times larger.
	/// </summary>
	void getSlot(bool win) {
		if (win) {
			winbar.SetActive(true);
			trophy.GetComponent<Animation>().Play();
			mesh.transform.SetParent(trophy);
			mesh.transform.localScale *= 4;
			mesh.transform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// The prize defaults to smashy 1 while that one is locked. Once it is unlocked, the pick is
	/// random among locked smashies other than "Steve", "Greedy" and "Dunkey". Indices 11, 4 and 6
	/// are redrawn while four or fewer are unlocked. If none are locked, the choice stays 1.
	/// </summary>
	public void setSlots() {
		List<int> notunlocked = new List<int>();
		int index = 1;
		smashyChoice = 1;
		if (GameManager.unlockedsmashies[1]) {
			for (int i = 1; i < GameManager.smashies.Length; i++) {
				if (!GameManager.unlockedsmashies[i] && !GameManager.smashies[i].Equals("Steve") && !GameManager.smashies[i].Equals("Greedy") && !GameManager.smashies[i].Equals("Dunkey")) {
					notunlocked.Add(i);
				}
			}
			bool truechoice = false;

			while (notunlocked.Count > 0 && !truechoice) {
				index = Random.Range(0, notunlocked.Count);
				smashyChoice = notunlocked[index];
				if (!((smashyChoice == 11 || smashyChoice == 4 || smashyChoice == 6) && GameManager.howManySmashiesUnlocked() <= 4)) {
					truechoice = true;
				}
			}
			
		}
		
		
		pocket = GameObject.Find("SmashyPocket");
		if (pocket == null) {
			// The peg prefab is chosen by unlocked count minus one, so 3 unlocked gives pegs[2].
			// pegs[0] is used when that entry is null or smashy 1 is still locked.
			if (pegs[GameManager.howManySmashiesUnlocked() - 1] != null && GameManager.unlockedsmashies[1]) {
				Instantiate(pegs[GameManager.howManySmashiesUnlocked() - 1]);
			}
			else {
				Instantiate(pegs[0]);
			}
			pocket = GameObject.Find("SmashyPocket");
		}

		
		
		// A saved prize other than 0 or 12 overrides the random pick, so the same smashy stays on
		// offer between visits.
		if (GameManager.pachinkoSmashy > 0 && GameManager.pachinkoSmashy != 12) {
			smashyChoice = GameManager.pachinkoSmashy;
		}
		string prefix = "";
		// Indices 1 to 9 are zero-padded: 5 loads "SmashyMeshes/05" and 12 loads
		// "SmashyMeshes/12".
		if (smashyChoice > 0 && smashyChoice < 10 ) {
			prefix = "0";
		}
		mesh = Instantiate(Resources.Load("SmashyMeshes/" + prefix + smashyChoice, typeof(GameObject))) as GameObject;
		// The mesh goes under the pocket's first child when there is one, so it moves with that
		// child.
		if (pocket.transform.childCount > 0) {
			mesh.transform.parent = pocket.transform.GetChild(0);
		}
		else {
			mesh.transform.parent = pocket.transform;
		}
		mesh.transform.localPosition = new Vector3(0 ,.3f, 0);
		mesh.transform.localScale = new Vector3(.85f, .85f, .85f);
		GameManager.pachinkoSmashy = smashyChoice;
		GameManager.Save();
	}

	public void retryButton() {
		// Once coins drop below the cost of a drop, dropping is disabled for the rest of the scene.
		if (active && GameManager.coins < coinsNeeded) {
			active = false;
			window.GetComponentInChildren<Text>().text = "OUT OF COINS";
			window.Play("windowSwitch");
		}
	}

	public void windowAnimate(bool open) {
		if (open) {
			window.Play("windowClose");
		}
		else {
			window.Play("windowOpen");
		}
	}
	
	/// <summary>
	/// Leaving is blocked while smashymenu is set; the music clip is swapped back before the menu
	/// loads.
	/// </summary>
	public void backToMenu() {
		if (!GUIManager.smashymenu) {
			if (music != null) {
				music.clip = normalMusic;
				music.Play();
			}
			Application.LoadLevel("menu");
		}
	}
}
