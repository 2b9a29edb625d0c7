using UnityEngine;

public class DestroyAfter : MonoBehaviour {
	public float seconds;
	// Use this for initialization
	void Start () {
		// Removes the object a set number of seconds after it starts.
		Destroy(gameObject, seconds);
	}
}
