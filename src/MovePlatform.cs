/*
 * Once the player start event fires, moves the platform in local space between its position at
 * that moment and moveDist below it, starting downward at speed.
 */
using UnityEngine;

public class MovePlatform : MonoBehaviour {
	
	public float speed;
	public float moveDist;
	public float waitDelay;
	
	private Vector3 startPos;
	
	private bool time = false;
	
	private float direction;
	
	// Use this for initialization
	void Start () {
		// −1 makes the first movement go down.
		direction = -1;
        GameplayManager.instance.playerStart += begin;
	}

    // Update is called once per frame
    void Update () {
		if(time) {
			transform.localPosition += new Vector3(0, Time.deltaTime * speed * direction, 0);

			// Direction flips whenever the platform passes either limit, keeping it between
			// startPos.y − moveDist and startPos.y.
			if(transform.localPosition.y < startPos.y - moveDist) {
				direction = -direction;
			}
			if(transform.localPosition.y > startPos.y) {
				direction = -direction;
			}
		}
	}

    void begin()
    {
        time = true;
        // The top position is taken when movement begins, not in Start.
        startPos = transform.localPosition;
    }
}
