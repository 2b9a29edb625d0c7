using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The settings window; the store tells it when a purchase is restored.
/// </summary>
public class Settings : MonoBehaviour {
	public static Settings instance;
	public Text message;

	void Awake() {
		instance = this;
	}

	public void restoredTransaction() {
		message.text = "PURCHASE RESTORED";
	}
}
