/*
 * When GameManager.fucked is set, turns off this object's Light, zeroes its intensity and removes
 * this component; otherwise it does nothing.
 */
using UnityEngine;

public class Fucked : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    if (GameManager.fucked) {
            GetComponent<Light>().enabled = false;
            GetComponent<Light>().intensity = 0;
            Destroy(this);
        }
	}
}
