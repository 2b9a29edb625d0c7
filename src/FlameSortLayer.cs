using UnityEngine;

/// <summary>
/// Has no behaviour.
/// </summary>
public class FlameSortLayer : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
}
