using UnityEngine;

/// <summary>
/// The level's colours; simple is the plain style chosen in the settings.
/// </summary>
public class LevelStyle : MonoBehaviour {
	public static LevelStyle instance;
	public static bool simple;
	public Color[] colors;

	void Awake() {
		instance = this;
	}
}
