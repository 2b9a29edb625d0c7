using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes the camera it sits on: power sets how far, time how long (a fifth of a second each).
/// </summary>
public class Shake : MonoBehaviour {
	public static Shake instance;
	private Vector3 rest;

	void Awake() {
		instance = this;
		rest = transform.localPosition;
	}

	public void shake(float power, float time) {
		StopAllCoroutines();
		StartCoroutine(shaking(power, time));
	}

	IEnumerator shaking(float power, float time) {
		for (float t = 0; t < time * 0.2f; t += Time.deltaTime) {
			transform.localPosition = rest + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * power * 0.02f;
			yield return null;
		}
		transform.localPosition = rest;
	}
}
