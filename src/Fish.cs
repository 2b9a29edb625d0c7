/*
 * Moves the object along +x at a speed that ramps up or down. speedAdjustment grows by
 * acceleration, or shrinks by deceleration, each frame, and is folded into currentSpeed scaled by
 * deltaTime. Only the speed actually used for movement is clamped to the range minSpeed to
 * maxSpeed.
 */
using UnityEngine;

public class Fish : MonoBehaviour {

    public float maxSpeed = 2f;
    public float minSpeed = 0.5f;
    public bool accelerating = true;
    public float acceleration = 0.0001f;
    public float deceleration = 0.00005f;

    private float currentSpeed;
    private float speedAdjustment;

    // Use this for initialization
    void Start () {
        currentSpeed = 0;
        speedAdjustment = 0;
	}
	
	// Update is called once per frame
	void Update () {
	    if(accelerating) {
            speedAdjustment += acceleration;
        }
        else {
            speedAdjustment -= deceleration;
        }
        // The clamp applies to amt only, so currentSpeed can rise past maxSpeed while movement
        // stays capped; for example, a currentSpeed of 3 still moves at 2.
        float amt = currentSpeed + speedAdjustment;
        amt = Mathf.Min(maxSpeed, amt);
        amt = Mathf.Max(minSpeed, amt);
        transform.position = transform.position + new Vector3(amt * Time.deltaTime, 0, 0);
        currentSpeed += speedAdjustment * Time.deltaTime;
        Debug.Log(currentSpeed + " " + amt);
	}

    public void switchAcceleration() {
        accelerating = !accelerating;
        // Resetting the adjustment restarts the ramp from zero in the new direction and leaves
        // currentSpeed as it was.
        speedAdjustment = 0;
        Debug.Log("Switched");
    }
}
