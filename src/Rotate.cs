/*
 * Turns the object in fixed steps once the level starts. Each step covers rotateIntervalDegrees
 * over rotateTime seconds; the angle is then snapped to a whole multiple of the interval. After
 * waiting waitTime seconds the next step begins, with the direction reversed each time when
 * turnBack is set. Nothing moves before levelStart fires, because degreesTillStop starts at zero
 * and waiting starts true.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

    Rigidbody2D rigid;
    bool noRigid = false;

    float degreesTillStop;
    int dir;
    public float rotateIntervalDegrees = 180;
    public float rotateTime = 1;
    public float waitTime = 1;
    public bool turnBack = true;
    public bool rotateRightFirst = true;
    bool waiting = true;

    // Use this for initialization
    void Start () {
        rigid = gameObject.GetComponent<Rigidbody2D>();
        if (!rigid)
        {
            noRigid = true;
        }

        if (rotateRightFirst)
        {
            dir = 1;
        }
        else
        {
            dir = -1;
        }

        GameplayManager.instance.levelStart += startTime;
    }

    void startTime()
    {
        degreesTillStop = rotateIntervalDegrees;
        waiting = false;
    }
	
	// Update is called once per frame
	void Update () {

        if(degreesTillStop > 0)
        {
            // One interval takes rotateTime seconds. With 180 degrees and rotateTime 1, a 0.02 s
            // frame turns 3.6 degrees.
            float degreesToRotate = dir * rotateIntervalDegrees * (Time.deltaTime / rotateTime);
            Vector3 euler = new Vector3(0, 0, degreesToRotate);
            degreesTillStop -= Mathf.Abs(degreesToRotate);
            transform.Rotate(euler);
        }
        else
        {
            if (!waiting)
            {
                // Snapping removes the last frame's overshoot: with a 90-degree interval an angle
                // of 92.4 rounds to 1 × 90 = 90.
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.RoundToInt(transform.rotation.eulerAngles.z / rotateIntervalDegrees) * rotateIntervalDegrees));
                waiting = true;
                Invoke("ResetDegrees", waitTime);
            }
        }
    }

    void ResetDegrees()
    {
        waiting = false;
        degreesTillStop = rotateIntervalDegrees;
        if (turnBack)
        {
            dir = -dir;
        }
    }
}
