using UnityEngine;
using System.Collections;

/// <summary>
/// A title brick that drops into its place.
/// </summary>
public class BrickAnimation : MonoBehaviour {
	public float height = 10;

	public void Lerp() {
		StartCoroutine(drop());
	}

	IEnumerator drop() {
		Vector3 end = transform.position;
		Vector3 start = end + new Vector3(0, height, 0);
		for (float t = 0; t < 1; t += Time.deltaTime * 2) {
			transform.position = Vector3.Lerp(start, end, t);
			yield return null;
		}
		transform.position = end;
	}
}
