/*
 * When the brick found at Start comes within 2 units, sets the Camera's z to -2.5 times the
 * distance, so a distance of 1 gives -2.5. It also halves the time scale.
 */
using UnityEngine;

public class LastBrickZoom : MonoBehaviour {
	private Transform cam;
	private Transform lastbrick;
	// Use this for initialization
	void Start () {
		cam = GameObject.Find("Camera").transform;
		lastbrick = GameObject.FindGameObjectWithTag("brick").transform;
	}
	
	// Update is called once per frame
	void Update () {
		

		if (lastbrick != null && Vector3.Distance(lastbrick.position, transform.position) < 2) {
				cam.position = new Vector3(cam.position.x, cam.position.y, -5*Vector3.Distance(lastbrick.position, transform.position)/2);
			Time.timeScale = 0.5f;
			}
	}
}
