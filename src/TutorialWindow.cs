using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorial window: a level's tip, a new smashy, Dunkey or pachinko. Closing it lets the
/// scene go on.
/// </summary>
public class TutorialWindow : MonoBehaviour {
	public Text text;
	public string[] levelTips;
	public string smashyTip;
	public string dunkyTip;
	public string pachinkoTip;

	public void BuildTutorial() {
		int level = GameManager.currentlevel[GameManager.currentworld];
		text.text = levelTips[level];
		GameManager.tutorials[level] = true;
	}

	public void BuildSmashy() {
		text.text = GameManager.smashies[GameManager.currentSmashy] + ": " + smashyTip;
	}

	public void dunky() {
		text.text = dunkyTip;
	}

	public void pachinko() {
		text.text = pachinkoTip;
	}

	public void close() {
		GUIManager.smashymenu = false;
		ChooseWorld.able = true;
		GameManager.Save();
		Destroy(gameObject);
	}
}
