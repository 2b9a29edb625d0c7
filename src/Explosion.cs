using UnityEngine;

public class Explosion : MonoBehaviour {
    public Ball ball;
    public int strength = 1;

    // Use this for initialization
    void Start () {
	}

    void OnTriggerEnter2D(Collider2D other) {
        DestroyBrick other2 = other.gameObject.GetComponent<DestroyBrick>();
        if (other2 != null) {
            // Breaks every brick that enters the trigger with the set strength.
            other2.explode(ball, strength);
        }
    }
}
