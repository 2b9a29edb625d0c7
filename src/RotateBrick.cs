/*
 * Turns the brick in half turns that alternate direction. Turning starts a turn after
 * sequenceNum/1.5 seconds, so 3 gives 2 seconds. Update then rotates by spin until 180 units of
 * spin.z are used up, waits holdingTime and reverses. Nothing rotates until Activate runs three
 * seconds after Start.
 */
using UnityEngine;

public class RotateBrick : MonoBehaviour {
    public Vector3 spin;

    public float holdingTime;

    public int sequenceNum;

    private bool active;

    private Transform me;

    private float totalRotation;

    private int direction;

    private bool turn;
	// Use this for initialization
	void Start () {
        me = GetComponent<Transform>();
        Invoke("Turning", sequenceNum/1.5f);
        turn = false;
        totalRotation = 180;
        direction = 1;
        active = false;
        Invoke("Activate", 3);
	}
	
	// Update is called once per frame
	void Update () {
        
        if (turn && active) {
            if (totalRotation > 0) {
                me.Rotate(spin * direction * Time.deltaTime * 100);
                totalRotation -= spin.z * Time.deltaTime * 100;
            } else {
                turn = false;
                Invoke("Turning", holdingTime);
                direction = -direction;
            }
        }
	}

    void Activate() {
        active = true;
    }

    void Turning() {
        turn = true;
        totalRotation = 180;
        
    }
}
