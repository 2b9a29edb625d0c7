/*
 * Fades a full-screen sprite between transparent and a fixed dark colour, and fades each scene in
 * from Awake. Both coroutines raise a counter by twice deltaTime per frame, so a fade takes about
 * half a second. The static skip flag lets a caller make the next fade-in start clear at once.
 */
using UnityEngine;
using System.Collections;

public class Fade : MonoBehaviour {

    public static Fade instance;
    /// <summary>
    /// Because this field is static, setting it before a scene loads makes that scene's Awake start
    /// transparent; fadeFromBlack then clears it, so it affects only one fade-in.
    /// </summary>
    public static bool skip = false;
    private SpriteRenderer renderer;

    private float r;
    private float g;
    private float b;
    // Use this for initialization
    void Awake() {
        instance = this;
        renderer = GetComponent<SpriteRenderer>();

        // Colour channels are stored as 0–1 floats, as Unity's Color expects.
        r = 28f / 255f;
        g = 15f / 255f;
        b = 31f / 255f;

        fadeFromBlack();
    }

    public void fadeToBlack() {
        StartCoroutine(fadeO());
    }

    public void fadeFromBlack() {
        if(skip) {
            skip = false;
            renderer.color = new Color(r, g, b, 0);
        } else {
            StartCoroutine(fadeI());
        }
    }

    private IEnumerator fadeO() {
        float c = 0;
        while(c < 1) {
            c += Time.deltaTime * 2f;

            renderer.color = new Color(r, g, b, c);
            yield return null;
        }

        // The final assignment pins alpha to exactly 1, since the counter can overshoot; for
        // example, 0.98 + 0.04 gives 1.02.
        renderer.color = new Color(r, g, b, 1);
    }

    private IEnumerator fadeI() {
        float c = 0;
        while(c < 1) {
            c += Time.deltaTime * 2f;
            renderer.color = new Color(r, g, b, 1-c);
            yield return null;
        }

        renderer.color = new Color(r, g, b, 0);
    }
}
