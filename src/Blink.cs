/*
 * Squashes the object vertically on a random timer and repeats for as long as the object lives.
 * Each cycle waits 3 to 6 seconds, steps through the scales at 0.05 s intervals, then restores the
 * scale captured in Start.
 */
using UnityEngine;
using System.Collections;

public class Blink : MonoBehaviour {

    Vector3 scale;

	// Use this for initialization
	void Start () {
        // The scale is read only once, so any later change to localScale is overwritten at the end
        // of the next blink.
        scale = transform.localScale;
        StartCoroutine(blink());
	
	}

    IEnumerator blink()
    {
        Vector3 open = new Vector3(scale.x, scale.y, scale.z);
        Vector3 half = new Vector3(scale.x, scale.y * 0.6f, scale.z );
        Vector3 closed = new Vector3(scale.x , scale.y * 0.6f, scale.z );
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(3f, 6f));
            transform.localScale = open;
            yield return new WaitForSeconds(0.05f);
            transform.localScale = half;
            yield return new WaitForSeconds(0.05f);
            transform.localScale = closed;
            yield return new WaitForSeconds(0.05f);
            transform.localScale = scale;

        }
    }
}
