/*
 * A pachinko ball reports exactly one outcome to its PachinkoManager through slot. That is the
 * name of the first trigger it enters, or an empty string if it falls below y = -5 first. The
 * manager sets used to false at spawn. Either report sets it true, so no second report follows.
 */
using UnityEngine;

public class PachinkoBall : MonoBehaviour {
	int combo;
	public PachinkoManager pm;
	public bool used;
	int pocketlayer;
	bool got = false;
	void Start () {
		pocketlayer = LayerMask.NameToLayer("brick");
	}

	void Update() {
		// Falling out of the board is reported as an empty name, which slot treats as a miss.
		if (transform.position.y < -5 && !used) {
			pm.slot("");
			used = true;
			got = false;
		}
	}
	
	void OnCollisionEnter2D(Collision2D other) {
		// dampen collider
		if (other.gameObject.CompareTag("line")) {
			AudioManager.instance.playSound(0);
		}
		else if (other.gameObject.CompareTag("dampen") && GetComponent<Rigidbody2D>().velocity.magnitude > 5) {
			// Only hits faster than 5 are damped: speed 10 drops to 2. A slower touch on a
			// "dampen" object falls through to the pocket-layer check.
			AudioManager.instance.playSound(0);
			ParticleManager.instance.normalCollide(other.contacts[0].point);
			GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity / 5;
		}
		else if (other.gameObject.layer == pocketlayer) {
			// The pocket sound plays on the first contact with a "brick" layer object only, but
			// every such contact cuts the speed to a fifth.
			if (!got) {
				got = true;
				AudioManager.instance.playSound(8);
			}
			GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity / 5;
		}
		combo++;
	}

	void OnTriggerEnter2D(Collider2D other) {
		// The trigger's object name is the result; "Smashy" is the one name slot treats as a win.
		if (!used) {
			pm.slot(other.gameObject.name);
			used = true;
		}
	}
}
