/*
 * A touch-drawn trampoline. A touch that begins below the dotted line moves it to the finger, if
 * trampolines remain and the level is active. Dragging records the finger's distance and angle
 * from that point and widens the object until its x scale reaches ceiling. On release, the first
 * circle Ball inside the trigger is launched once. The direction is the angle from the centre to
 * the ball plus a drag-based tilt, and the speed is strength minus the ball's distance.
 * ReleaseTime then clears the released state and resets the scale, either on that hit or 0.1 s
 * later.
 */
using UnityEngine;

public class TouchForceManager : MonoBehaviour {
	public float touchForce, strength;
	public Transform dottedline;
	float maxForce;
	bool active;
	Vector3 v3;
	float currentForce;
	bool released;
	float increment;

	Vector2 startPos;
	float fingerPow = 0;
	float fingerAngle = 0;
	float ceiling = 5;

	
	void Start () {
		active = false;
		currentForce = 0;
		// maxForce is a hundred times touchForce and only scales the per-move growth step below.
		maxForce = touchForce * 100;
		released = false;
		increment = 0;
		startPos = gameObject.transform.position;
		fingerPow = 0;
		fingerAngle = 0;
	}
	
	void Update () {
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Began && GameplayManager.instance.trampolinesLeft > 0 && LevelManager.instance.active) {
				v3 = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,12));
				// Only touches at or below the dotted line place the trampoline.
				if (v3.y <= dottedline.position.y) {
					touchDown();
				}
			}
			if (Input.GetTouch(0).phase == TouchPhase.Moved) {
				v3 = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,12));
				touchOn();
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Ended) {
				touchUp();
			}
		}
	}

	void touchDown() {
		active = true;
		transform.position = new Vector3(v3.x, v3.y, transform.position.z);
		startPos = gameObject.transform.position;
	}

	void touchOn() {
		
		Vector2 fingerPos = new Vector2(v3.x, v3.y);
		fingerPow = Vector2.Distance(startPos, fingerPos);
		Vector2 fingerVector = fingerPos - startPos;
		fingerAngle = Vector2.Angle(fingerVector, new Vector2(1, 0));

		// The growth stops once the x scale reaches ceiling 5; y is left alone, so only width and
		// depth change.
		if (transform.localScale.x < ceiling) {
			currentForce += 0 * (maxForce - currentForce);
			increment = touchForce - (currentForce / maxForce);
			transform.localScale += new Vector3(increment, 0, increment);
		}
	}

	void touchUp() {
		active = false;
		currentForce = 0;
		released = true;
		// If no ball is inside within 0.1 s, the launch window closes and the scale resets.
		Invoke("ReleaseTime",.1f);
	}

	
	
	void OnTriggerStay2D(Collider2D other) {
		if (other.gameObject.CompareTag("circle") && released) {
			Ball b = other.gameObject.GetComponent<Ball>();
			float dist = Vector2.Distance(b.transform.position, transform.position);
			Vector2 v = (Vector2)b.transform.position - (Vector2)gameObject.transform.position;
			float deg = Vector2.Angle(v, new Vector2(1, 0));

			// The speed falls off with distance: strength 10 and distance 1 give 9.
			float xDist = strength - dist;
			if (fingerPow > ceiling) {
				fingerPow = ceiling;
			}
			Debug.Log(fingerPow, gameObject);
			Debug.Log(ceiling, gameObject);
			Debug.Log(deg, gameObject);
			// The drag length, capped at 5, tilts the launch by up to 25 degrees. A ball straight
			// above (90°) with drag 2 is launched at 100°.
			deg += fingerPow * ceiling;
			Debug.Log(deg, gameObject);
			deg *= Mathf.Deg2Rad;
			// Vector2.Angle is unsigned, and the absolute sine keeps the y speed upward. At 100°
			// with speed 9 the velocity is about (-1.56, 8.86).
			Vector2 newV = new Vector2(Mathf.Cos(deg) * xDist, Mathf.Abs(Mathf.Sin(deg) * xDist));
			b.rigid.velocity = newV;
			
			
			// Resetting right away means a release launches only one ball, not one per physics
			// step while it stays inside.
			ReleaseTime();
		}
	}

	void ReleaseTime() {
		if (released) {
			released = false;
			transform.localScale = new Vector3(1,-.1f,1);
		}
	}
}
