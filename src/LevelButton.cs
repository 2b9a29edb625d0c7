/*
 * Drives one level-select button. Start reads saved stars, scores, ad and challenge data for the
 * level named by the object, and a tap picks that level. The static chosenLevel and oldButton are
 * shared by every button. Choosing a level therefore resets the previous button through unTouch
 * and ends every idle undulate loop, and then lerper animates and loads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelButton : MonoBehaviour {
    public int levelnum;
    public Text text;
    public Text text2;
    public Text challenge;

    public SpriteRenderer[] stars;
    
    public Image image;

    static int chosenLevel;
    public bool locked;

    Color myColor;

    static LevelButton oldButton;

	// Use this for initialization
	void Start () {
        chosenLevel = -1;
        myColor = image.color;
	    // The object's name must be a plain integer such as 12; it indexes the save arrays as
	    // levelnum - 1.
	    levelnum = int.Parse(name);
        text.text = string.Empty + levelnum;
        for (int i = 0; i < GameManager.stars[GameManager.currentworld, levelnum - 1]; i++) {
            stars[i].color = new Color(1, 1, 0);
        }
        if (!locked) {
            if (GameManager.highscores[GameManager.currentworld, levelnum - 1] == 0 && GameManager.stars[GameManager.currentworld, levelnum-1] == 0) {
                StartCoroutine(undulate());
            }
            // The ad marker appears only on cleared levels with watched_ad set, skipping level 31
            // and the first three levels of world 0.
            if (levelnum != 31) {
                if (levelnum > 3 || GameManager.currentworld > 0) {
                    if (GameManager.highscores[GameManager.currentworld, levelnum - 1] > 0 && GameManager.watched_ad[GameManager.currentworld, levelnum-1]) {
                        transform.FindChild("Ad").gameObject.SetActive(true);
                    }
                }
            }
        }
        
        if (GameManager.unlockedsmashies[7]) {
            if (levelnum <= 30) {
                if (GameManager.currentChallenges[GameManager.currentworld, levelnum - 1] == true) {
                    int a = GameManager.CHALLENGES[GameManager.currentworld, levelnum - 1];
                    if (a != -1) {
                        // Resource names are zero-padded below 10, so a challenge value of 7 loads
                        // SmashyMeshes/07 and 12 loads SmashyMeshes/12; -1 means no mesh.
                        string zero = string.Empty;
                        if (a > 0 && a < 10) {
                            zero = "0";
                        }
                        GameObject smash = (GameObject)Instantiate(Resources.Load("SmashyMeshes/" + zero + a, typeof(GameObject)));
                        smash.transform.SetParent(transform);
                        smash.transform.localPosition = new Vector3(-0.62f, 0.6f, -.25f);
                        smash.transform.localScale = smash.transform.localScale*.7f;
                    }
                }
            }
        }

    }

    public void unTouch() {
        StopAllCoroutines();
        text.text = string.Empty + levelnum;
        image.color = myColor;
        transform.localScale = new Vector3(1, 1, 1);
        text.transform.localPosition = new Vector3(0, 0.42f, 0);
    }
	
    public void OnTouch() {
        if (!locked) {
            if (AudioManager.instance != null)
                AudioManager.instance.playSound(19);
            // Tapping the already chosen button again does nothing, since chosenLevel already
            // equals its number.
            if (chosenLevel != levelnum) {
                if (oldButton != null) {
                    oldButton.unTouch();
                }

                oldButton = this;
                text.text = "GO!";
                StartCoroutine(lerper());
                chosenLevel = levelnum;
            }
        }
    }

	IEnumerator undulate() {
        float t = 0;
        while (chosenLevel == -1) {
            t += Time.deltaTime * 7;
            // The sine keeps size between 0.16 and 0.24, so the scale pulses from 0.96 to 1.04.
            float size = (Mathf.Sin(t) + 5) / 25;
            transform.localScale = new Vector3(0.8f + size, 0.8f + size, 0.8f + size);
            yield return null;
        }
	}

    IEnumerator lerper() {
        float t = 0;
        text.transform.localPosition = new Vector3(0, 0.42f, 0);
        while (t < 1) {
            // At five units per second the tween lasts about 0.2 seconds. World index 0 and level
            // 12 then load level_1_12.
            t += Time.deltaTime*5;
            transform.localScale = Vector3.Lerp(new Vector3(1, 1, 1), new Vector3(1.08f, 1.08f, 1.08f), t);
            image.color = Color.Lerp(myColor, ChooseLevel.yellow, t);
            yield return null;
        }
        Application.LoadLevel("level_" + (GameManager.currentworld + 1) + "_" + levelnum);
    }
}
