/*
 * Breaks any DestroyBrick that enters its trigger, passing the assigned ball and strength, which
 * defaults to 1.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
    public Ball ball;
    public int strength = 1;

    // Use this for initialization
    void Start () {
	}

    void OnTriggerEnter2D(Collider2D other) {
        DestroyBrick brick = other.gameObject.GetComponent<DestroyBrick>();
        if (brick != null) {
            brick.explode(ball, strength);
        }
    }
}
