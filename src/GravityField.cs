/*
 * Pulls or pushes balls in its trigger along the line to its center, with force scaled by
 * deltaTime times 1000. Pulling for over four seconds turns the field off for one second via
 * reactivate. Leaving the trigger resets that timer and cancels the pending call.
 */
using UnityEngine;

public class GravityField : MonoBehaviour {
	public float force;

	public bool push;
	private bool active;

	private float tooLong;

	void OnTriggerStay2D(Collider2D other) {
		if (other.gameObject.CompareTag("ballcollider") && active) {
			Rigidbody2D rb = other.transform.GetComponentInParent<Rigidbody2D>();
			if (push) {
				rb.AddForce(((other.transform.position - transform.position).normalized * force * Time.deltaTime)*1000);
			} else {
				rb.AddForce(((other.transform.position - transform.position).normalized * -force * Time.deltaTime)*1000);
				tooLong += Time.deltaTime;
			}
		}
	    if (tooLong > 4 && active) {
			active = false;
			Invoke("reactivate", 1);
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		active = true;
		tooLong = 0;
		CancelInvoke();
	}

	void reactivate() {
		tooLong = 0;
		active = true;
	}

	void OnCollisionEnter2D(Collision2D other) {
		// Objects tagged circle that strike the field are pushed outward once, at force times 100.
		if (other.gameObject.CompareTag("circle")) {
			Rigidbody2D rb = other.transform.GetComponentInParent<Rigidbody2D>();
			rb.AddForce((other.transform.position - transform.position).normalized * force * 100);
		}
	} 

	// Use this for initialization
	void Start () {
		active = true;
	}
}
