/*
 * Slides the object back and forth along x once a three second delay ends. Update moves it, and
 * when its right edge passes 0 or its left edge passes -boundary it stops and schedules Move,
 * which resumes motion in the opposite direction after waitTime.
 */
using UnityEngine;

public class ChainMove : MonoBehaviour {
	private int moveDirection;
	private float moveSpeed;

	private bool moving;

	private float waitTime;

	private float boundary;

	private float leftSide;
	private float rightSide;

    private bool active;

	// Use this for initialization
	void Start () {
		moveDirection = 1;
		moveSpeed = 1;
		waitTime = 3;
		moving = true;
		boundary = 3.76f;
        Invoke("Activate", 3);
        active = false;

	}
	
	// Update is called once per frame
	void Update () {
		if (moving & active) {
			transform.position += new Vector3(moveDirection*moveSpeed*Time.deltaTime, 0, 0);

			// Half the width is childCount*0.72/2, so four children put the edges 1.44 either side
			// of the center.
			leftSide = transform.position.x - (transform.childCount*0.72f)/2;
			rightSide = transform.position.x + (transform.childCount * 0.72f) / 2;

			if (rightSide > 0 && moveDirection == 1 || leftSide < -boundary && moveDirection == -1) {
				moving = false;
				Invoke("Move", waitTime);
			}
		}
	}

	void Move() {
		moving = true;
		moveDirection *= -1;
	}

    void Activate() {
        active = true;
    }
}
