using UnityEngine;

/// <summary>
/// The sound a smashy makes on the results screen, as an AudioManager sound index.
/// </summary>
public class WinSound : MonoBehaviour {
	public int index;

	public int sound() {
		return index;
	}
}
