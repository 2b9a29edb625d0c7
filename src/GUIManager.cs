/*
 * Runs the in-level HUD. It keeps the coin and trampoline counters, pooled score popups, tutorial
 * windows, the pause window and the sliding menu and picker buttons in step with GameManager,
 * LevelManager and GameplayManager state. The static smashymenu flag is shared by the tutorial and
 * character-picker windows; while it is set, changeSmashy and checkTutorialWindow do nothing and
 * menu stays in the scene. Pausing saves Time.timeScale and sets it to zero, and resuming restores
 * the saved value. Several steps run later through Invoke by method name or through coroutines.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;

public class GUIManager : MonoBehaviour {

	//PAUSE & LEVEL

	public static GUIManager instance;
	[HideInInspector]
	public static bool smashymenu;
	public GameObject pausewindow, pauseRESTART, pauseMENU;

	//RELAY MODE
	public static int newSmashy;

	//TUTORIALS

	public GameObject tutorialWindow;


	//POINTS
	public GameObject points;

	//COINS
	public Text coin;

	//TRAMPOLINES (restart & back to the menu)

	public Text trampolines, level, tutorial1, tutorial2;
	public Toggle pause;

	public GameObject chooseSmashy, chooseSmashyButton, menuButton;

	[HideInInspector]
	public Animator tramanim;
	[HideInInspector]
	public bool flashing = false;

	//FLASHING
	public ParticleSystem loveParticle;
	public Color def, pink;

	public AudioClip notifySFX;

	public Animation coinAnim;

	/// <summary>
	/// Holds popups in spawn order, so the head is always the oldest one and the first to be
	/// reused.
	/// </summary>
	public Queue<GameObject> pointQueue;

	/// <summary>
	/// Holds the game speed from before pausing, so resuming restores a value such as 0.5 rather
	/// than forcing 1.
	/// </summary>
	private float timeScale = 1;

	void Awake(){
		// Set in Awake, so other objects can already use it from their own Start.
		instance = this;
		pointQueue = new Queue<GameObject>();
		smashymenu = false;
	}

	void Start () {
		coin.text = ""+GameManager.coins;
		trampolines.text = ""+LevelManager.instance.trampolines;

		tramanim = trampolines.gameObject.GetComponent<Animator> ();

		if (level) {
			level.text = ""+LevelManager.instance.world+"-"+LevelManager.instance.level;
		} 
		if (LevelManager.RELAY_MODE) {
			pauseRESTART.SetActive(false);
			pauseMENU.SetActive(true);
		}
		if (newSmashy > 0) {
			chooseSmashyButton.GetComponent<Animator>().SetTrigger("flash");
			AudioManager.instance.playSound(notifySFX);
		}
	}
	void Update () {
		// Escape pauses during play and goes to the menu before the level starts; after the level
		// ends it does nothing.
		if (Input.GetKeyDown (KeyCode.Escape) && LevelManager.instance.active) {
			if (LevelManager.instance.start && !LevelManager.instance.end) {
				pauseButton(true);
			} else if (!LevelManager.instance.start){
				menu();
			}
		}
	}

	public void checkTutorialWindow(){
		// The current level number also indexes tutorials, so the check against 3 limits this to
		// the first three world-0 levels that still have their tutorial flag unset.
		if (GameManager.currentworld == 0
		    && GameManager.currentlevel[GameManager.currentworld] < 3
		    && !GameManager.tutorials[GameManager.currentlevel[GameManager.currentworld]] 
		    && !smashymenu) {
						smashymenu = true;
				}
	}

	/// <summary>
	/// Uses the same test as checkTutorialWindow, but also opens the window 1.5 seconds later and
	/// returns whether it did.
	/// </summary>
	public bool showTutorialWindow(){
		if (GameManager.currentworld == 0
		   && GameManager.currentlevel[GameManager.currentworld] < 3
		   && !GameManager.tutorials[GameManager.currentlevel[GameManager.currentworld]]) {
			smashymenu = true;
						Invoke ("showTutorialWindow2", 1.5f);
			return true;
				}
		return false;
	}

	void showTutorialWindow2(){
		AudioManager.instance.playSound(notifySFX);
		GameObject tw = Instantiate (tutorialWindow);
		tw.GetComponent<TutorialWindow>().BuildTutorial();
	}

	public void showTutorialDunky(){
		smashymenu = true;
		AudioManager.instance.playSound(notifySFX);
		GameObject tw = Instantiate (tutorialWindow);
		tw.GetComponent<TutorialWindow>().dunky();
	}

	public void showTutorialSmashy(){
		smashymenu = true;
		Invoke ("showTutorialSmashy2", 0.3f);
	}

	void showTutorialSmashy2(){
		AudioManager.instance.playSound(notifySFX);
		GameObject tw = Instantiate (tutorialWindow);
		tw.GetComponent<TutorialWindow>().BuildSmashy();
	}


	public void spawnPoints(Vector3 pos, int score){
		GameObject p = null;
		// The oldest popup is reused only once its text child is inactive; otherwise a new one is
		// made, so overlapping combos each get their own popup.
		if (pointQueue.Count > 0 && !pointQueue.Peek().transform.GetChild(0).gameObject.activeSelf) {
			//get the first one off the queue and activate it
			p = pointQueue.Dequeue();
			p.transform.position = pos + new Vector3 (0, 0, -1);
			p.GetComponent<Animation>().Play();
		} else {
			//allow stacking combos
			p = Instantiate(points, pos + new Vector3(0, 0, -1), Quaternion.identity) as GameObject;
			p.transform.SetParent(transform);
		}
		Text t = p.transform.GetChild(0).GetComponent<Text>();
		// A score of exactly 300 takes the multiplier colour.
		if (score == 300)
			t.color = GameplayManager.instance.multiplierColor;
		else
			t.color = Color.white;
		t.text = ""+score;
		// Integer division: a score of 100 gives 14+8=22, and 300 gives 14+25=39.
		t.fontSize = 14 + (score/12);
		// Reused and new popups alike go to the tail, so the queue cycles through the pool.
		pointQueue.Enqueue(p);
	}

	public void killPointQueue(){
		while (pointQueue.Count > 0) {
			Destroy(pointQueue.Dequeue());
		}
	}

	public void updateTrampolines(){
		tramanim.SetTrigger ("pulse");
		// The number changes 0.3 seconds after the pulse starts.
		Invoke ("updateTrampolinesInvoke",0.3f);
	}

	void updateTrampolinesInvoke(){
		trampolines.text = ""+GameplayManager.instance.trampolinesLeft;
		// The red tint is applied only at one trampoline and is never reset here.
		if (GameplayManager.instance.trampolinesLeft == 1){
			trampolines.color = new Color(1,0.1f,0.1f,0.6f);
		}
	}

	public void changeSmashy(){
		if (!smashymenu) {
			chooseSmashyButton.GetComponent<Animator>().SetTrigger("stop");
			Instantiate(chooseSmashy);
			smashymenu = true;
			// Every object tagged circle is destroyed while the picker is open.
			GameObject[] balls = GameObject.FindGameObjectsWithTag("circle");
			for (int i = 0; i < balls.Length; i++){
				Destroy (balls[i]);
			}
			fadeOut ();
		}
	}

	public void fadeOut(){
		StartCoroutine (fadeout (menuButton));
		StartCoroutine (fadeout (chooseSmashyButton));
	}

	public void fadeOutAndDie(){
		StartCoroutine (fadeoutanddie (menuButton));
		StartCoroutine (fadeoutanddie (chooseSmashyButton));
	}

	public void fadeIn(){
		StartCoroutine (fadein (menuButton));
		StartCoroutine (fadein (chooseSmashyButton));
	}

	public void addCoin(){
		GameManager.addCoin ();
		coin.text = ""+GameManager.coins;

			coinAnim.Play();
	}

	public void addCoin(int coins){
		GameManager.addCoins(coins);
		coin.text = ""+GameManager.coins;

		coinAnim.Play();

	}
	
	public void subtractCoin(int coins){
		// Subtracting is done by adding the negated amount.
		GameManager.addCoins(-coins);
		coin.text = ""+GameManager.coins;

		coinAnim.Play();
	}

	public void pauseButton(bool paused){
		// Pausing is ignored unless the level has started, has not ended and
		// SmashyTouchEvent.loaded is false.
		if (LevelManager.instance.start && !LevelManager.instance.end && !SmashyTouchEvent.loaded) {
			if (paused){
				// The active check stops a second pause from overwriting the saved speed with
				// zero.
				if (LevelManager.instance.active){
					timeScale = Time.timeScale;
					Time.timeScale = 0;
					AudioManager.instance.playSound(2);
					LevelManager.instance.active = false;
					pausewindow.SetActive (true);
				}
			} else {
				AudioManager.instance.playSound(2);
				pausewindow.SetActive (false);
				pause.isOn = false;
				if (!LevelManager.instance.end) {
					LevelManager.instance.active = true;
				}
				Time.timeScale = timeScale;
			}
		}
	}

	public void notifyTrampoline(){
		StartCoroutine (notifyTrampoline2());
	}

	IEnumerator notifyTrampoline2(){
		yield return new WaitForSeconds (0.4f);
		tramanim.SetTrigger ("notice");
	}

	public void restart(){
		pausewindow.SetActive (false);
		pause.isOn = false;
		if (!LevelManager.instance.end) {
			LevelManager.instance.active = true;
		}
		// Restart sets the speed to 1, not to the saved value.
		Time.timeScale = 1;
		AudioManager.instance.playSound(19);

		LevelManager.instance.forceLose ();
	}
	
	public void menu(){
		Time.timeScale = 1;
		// The speed is always reset, but the scene changes only while no tutorial or picker window
		// is open.
		if (!smashymenu) {
			AudioManager.instance.playSound(19);
			LevelManager.RELAY_MODE = false;
			// A new all-false array sized to the smashies list.
			LevelManager.RELAY_DEAD = new bool[GameManager.smashies.Length];
			GameManager.Save ();
			Application.LoadLevel ("menu");
		}
	}

	IEnumerator fadeout(GameObject button){
		RectTransform rect = button.GetComponent<RectTransform> ();
		// The sign of x keeps the button moving away from the anchor at 10 units per second until
		// |x| reaches 4.5; starting from 2.3, this takes about 0.22 seconds.
		float sign = Mathf.Sign (rect.anchoredPosition.x);
		while (Mathf.Abs (rect.anchoredPosition.x) < 4.5f) {
			rect.anchoredPosition += new Vector2(Time.deltaTime*sign*10, 0);
			yield return null;
		}
	}

	IEnumerator fadeoutanddie(GameObject button){
		RectTransform rect = button.GetComponent<RectTransform> ();
		float sign = Mathf.Sign (rect.anchoredPosition.x);
		while (Mathf.Abs (rect.anchoredPosition.x) < 4.5f) {
			rect.anchoredPosition += new Vector2(Time.deltaTime*sign*10, 0);
			yield return null;
		}
		Destroy (button);
	}
	
	IEnumerator fadein(GameObject button){
		RectTransform rect = button.GetComponent<RectTransform> ();
		float sign = Mathf.Sign (rect.anchoredPosition.x);
		// The button snaps out to 4.5 on its side, then moves inward at 8 units per second until
		// |x| is at most 2.3 (about 0.275 seconds); the null check ends the loop if the button is
		// destroyed.
		rect.anchoredPosition = new Vector2 (4.5f * sign, rect.anchoredPosition.y);
		while (rect != null && Mathf.Abs (rect.anchoredPosition.x) > 2.3f) {
			rect.anchoredPosition += new Vector2(Time.deltaTime*sign*-8, 0);
			yield return null;
		}
	}

	public void toWorld(){
		// The world scene loads after a 0.5-second delay.
		Invoke ("toWorld2", 0.5f);
	}
	
	public void toWorld2(){
		Application.LoadLevel ("worlds");
	}
	
}
