/*
 * Each Mirage registers in a static list, and when one is destroyed, all the others flash. Each
 * flash starts after a delay that grows with its distance from the destroyed one. A flash drives
 * the z scale as sin(t) − 0.1 while t runs up to π, going from −0.1 to a peak of 0.9 and back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Mirage : MonoBehaviour
{
    public static List<Mirage> mirages;
    private float t;
    // Use this for initialization
    void Start()
    {
        // −0.1 is the rest value, the same as sin(0) − 0.1.
        transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, -0.1f);
        if(mirages == null) {
            mirages = new List<Mirage>();
        }
        mirages.Add(this);
    }

    private void flash(Vector3 pos)
    {
        // Inactive objects cannot run coroutines, so inactive mirages skip the flash.
        if(gameObject.activeInHierarchy) {
            StopAllCoroutines();
            StartCoroutine(flashC(pos));
        }
    }

    private IEnumerator flashC(Vector3 pos)
    {
        // t keeps its value when a flash is interrupted. If it is past the peak, it jumps to the
        // peak and continues at once; otherwise the flash waits distance/20 seconds, so 10 units
        // away waits 0.5 s.
        if(t > Mathf.PI / 2) {
            t = Mathf.PI / 2;
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, Mathf.Sin(t) - 0.1f);
        } else {
            yield return new WaitForSeconds(Vector3.Distance(pos, transform.position) / 20f);
        }
        while(t < Mathf.PI) {
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, Mathf.Sin(t) - 0.1f);
            // At 4.5 per second, t goes from 0 to π in about 0.7 s.
            t += Time.deltaTime * 4.5f;
            yield return null;
        }
        t = 0;
    }

    void OnDestroy()
    {
        // Destroyed mirages stay in the list and compare equal to null, which is why each entry is
        // checked.
        for(int i = 0; i < mirages.Count; i++) {
            if(mirages[i] != null) {
                mirages[i].flash(transform.position);
            }
        }
    }
}
