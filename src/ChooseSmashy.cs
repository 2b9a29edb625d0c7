using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The window GUIManager.changeSmashy opens: a button for each smashy, in the order of
/// GameManager.smashies. It offers the unlocked ones, except in relay mode one that has died.
/// The pick is saved and its ball takes the old one's place, for the first trampoline to launch.
/// </summary>
public class ChooseSmashy : MonoBehaviour {
	public Button[] buttons;
	// The ball prefab of each smashy.
	public GameObject[] balls;

	private Vector3 spot;

	void Awake() {
		// changeSmashy removes the old ball after this window opens, so its place is kept here.
		Ball old = FindObjectOfType<Ball>();
		if (old != null) {
			spot = old.transform.position;
		}
	}

	void Start() {
		for (int i = 0; i < buttons.Length; i++) {
			int smashy = i;
			buttons[i].gameObject.SetActive(GameManager.unlockedsmashies[i] && !(LevelManager.RELAY_MODE && LevelManager.RELAY_DEAD[i]));
			buttons[i].onClick.AddListener(() => pick(smashy));
		}
	}

	public void pick(int smashy) {
		GameManager.currentSmashy = smashy;
		GameManager.Save();

		GameObject ball = Instantiate(balls[smashy], spot, Quaternion.identity) as GameObject;
		LineSpawn.instance.firstball = ball.GetComponent<Ball>();

		GUIManager.smashymenu = false;
		GUIManager.instance.fadeIn();
		// A smashy just won in pachinko shows its tutorial the first time it is picked.
		if (GUIManager.newSmashy == smashy) {
			GUIManager.newSmashy = 0;
			GUIManager.instance.showTutorialSmashy();
		}
		Destroy(gameObject);
	}
}
