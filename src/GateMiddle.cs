/*
 * Tracks whether a Ball has entered the gate. Leaving the trigger above the center marks it
 * inside, leaving below marks it outside, and SmashyInside reports that flag.
 */
using UnityEngine;

public class GateMiddle : MonoBehaviour {
	bool smashyInside = false;

	public bool SmashyInside(){
		return smashyInside;
	}

	void OnTriggerExit2D(Collider2D other) {
		if (other.GetComponent<Ball>()) {
			if (!smashyInside) {
				if (other.transform.position.y > transform.position.y) {
					//ball is above
					smashyInside = true;
					Debug.Log("Smashy now inside");
				}
			} 
			if (smashyInside) {
				if (other.transform.position.y < transform.position.y) {
					//ball is below
					smashyInside = false;
					Debug.Log("Smashy now outside");
				}
			}
		}
	}
}
