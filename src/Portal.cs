/*
 * Teleports balls between a pair of portals. When exactly two portal-tagged objects exist, Awake
 * links this portal to the other one. A ball entering an active portal is moved by bloop to the
 * same offset from the partner, 0.45 units higher. Both colliders switch off for one second on
 * each trip so the ball is not sent straight back.
 */
using UnityEngine;
using System.Collections;

public class Portal : MonoBehaviour {
	public CircleCollider2D myCollider;
	public bool exitOnly;
	public Portal otherend;
	public AudioClip portalbloop;

	public bool limitMovement;

	private GameObject otherendObj;
	private GameObject[] portals;

	private bool active;

    [HideInInspector]
    public Animation a;

	void Awake() {
        a = GetComponent<Animation>();
		active = false;
		if (GameObject.FindGameObjectsWithTag("portal").Length == 2) {
			for (int i = 0; i < 2; i++) {
				portals = GameObject.FindGameObjectsWithTag("portal");
				if (portals[i] != this.gameObject) {
					otherendObj = portals[i];
					otherend = (Portal)otherendObj.GetComponent(typeof(Portal));
				}
			}
		}

		// An exit-only portal tints itself and its partner and never schedules Activate, so it
		// only receives balls. Other portals start accepting entries after three seconds.
		if (exitOnly) {
			GetComponentInChildren<ParticleSystem>().startColor = new Color(36f / 255f, 12f / 255f, 7f / 255f, .5f);
			GetComponentInChildren<SpriteRenderer>().color = new Color(36f / 255, 12f / 255, 7f / 255, .5f);
			if (GameObject.FindGameObjectsWithTag("portal").Length >= 2) {
				otherend.gameObject.GetComponentInChildren<ParticleSystem>().startColor = new Color(8f / 255, 69f / 255, 16f / 255, .5f);
				otherend.gameObject.GetComponentInChildren<SpriteRenderer>().color = new Color(8f / 255, 69f / 255, 16f / 255, .5f);
			}
		} else {
			Invoke("Activate", 3);
		}
	}

	void Start() {
		
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.CompareTag("circle") && active) {
            AudioManager.instance.playSound(portalbloop);
			Rigidbody2D rb = other.GetComponent<Rigidbody2D>();
			Transform t = other.transform;
			// When the collider has no Rigidbody2D, or smashy 12 is in play, the whole root object
			// is moved instead of the collider's own transform.
			if (rb == null || GameManager.currentSmashy == 12) {
				t = other.transform.root;
				if (GameManager.currentSmashy != 12) {
					rb = other.transform.root.GetComponent<Rigidbody2D>();
				}
			}
			Vector2 velocity = rb.velocity;
            a.Play();
			StartCoroutine(bloop(t, velocity));
		}
	}

	IEnumerator bloop(Transform go, Vector2 velocity) {
		disable();
		otherend.disable();
        otherend.a.Play();
		AudioManager.instance.playSound(portalbloop);
		// Example: with this portal at (1,0), the partner at (5,2) and the ball at (1.2,0.1), the
		// ball lands at (5.2,2.55), and then z is forced to 0.
		go.position = go.position + otherend.transform.position + new Vector3(0, 0.45f, 0) - transform.position;
		go.position = new Vector3(go.position.x, go.position.y, 0);
		if (limitMovement) {
			go.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		}

		Animator[] anims = go.GetComponentsInChildren<Animator>();
		for (int i = 0; i < anims.Length; i++) {
			anims[i].SetTrigger("jump");
		}
		yield return null;
	}

	public void disable() {
		transform.GetChild(0).gameObject.SetActive(true);
		myCollider.enabled = false;
		Invoke("enable", 1);
	}

	public void enable() {
		myCollider.enabled = true;
	}

	public void Activate() {
		active = true;
	}
}
