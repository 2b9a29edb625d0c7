using UnityEngine;

/// <summary>
/// A tap on the smashy shoots its ability. loaded holds while the finger is on it, so that tap
/// does not also pause the level.
/// </summary>
public class SmashyTouchEvent : MonoBehaviour {
	public static bool loaded;
	public float radius = 1;

	void Update() {
		if (Input.GetMouseButtonDown(0) && LevelManager.instance.active) {
			Vector3 tap = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if (Vector2.Distance(tap, transform.position) < radius) {
				loaded = true;
				GetComponent<Ball>().ability.Shoot();
			}
		} else if (Input.GetMouseButtonUp(0)) {
			loaded = false;
		}
	}
}
