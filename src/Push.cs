/*
 * A short-lived pusher destroyed after 0.1 s. On hitting a "circle" Ball it halves the ball's x
 * speed and sets its upward speed to strength, scaled by how close the ball is to its centre.
 */
using UnityEngine;

public class Push : MonoBehaviour {
	public float strength;
	float radius;

	void Start() {
		radius = gameObject.GetComponent<CircleCollider2D>().radius;
		Invoke("DestroyMe",.1f);
	}
	
	void OnCollisionEnter2D(Collision2D other) {
		if (other.gameObject.CompareTag("circle")) {
			Ball b = other.gameObject.GetComponent<Ball>();
			float dist = Vector2.Distance(b.transform.position, transform.position);

			// With radius 2 and distance 1 the factor is 0.5. Any distance of 1.5 or more gives
			// the 0.25 floor.
			float xDist = (radius - dist) / radius;
			xDist = Mathf.Max(.25f, xDist);
			b.rigid.velocity = new Vector2(b.rigid.velocity.x / 2, xDist * strength);
		}
	}

	void DestroyMe() {
		Destroy(gameObject);
	}
}
