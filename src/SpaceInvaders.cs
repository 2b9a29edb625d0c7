/*
 * After playerStart fires, moves the object every 0.8 seconds, 0.17 units sideways per step. On
 * passing x 1.5 going right or x 0 going left, it drops 0.17 units instead and reverses.
 */
using UnityEngine;

public class SpaceInvaders : MonoBehaviour {
    float x;
    int dir = 1;

	// Use this for initialization
	void Start () {
        GameplayManager.instance.playerStart += Begin; 
	}

    void move()
    {
        if (transform.position.x > 1.5f && dir > 0) {
            transform.position -= new Vector3(0, 0.17f, 0);
            dir = -1;
        }
        else if (transform.position.x < 0 && dir < 0)
        {
            transform.position -= new Vector3(0, 0.17f, 0);
            dir = 1;
        }
        else
        {
            transform.position += new Vector3(0.17f * dir, 0, 0);
        }
    }
    void Begin()
    {
        InvokeRepeating("move", 0, 0.8f);
    }
}
