using UnityEngine;

public class MoveSteelBrick : MonoBehaviour {
	
	private bool time = false;
	
	public float direction;
	
	public int speed = 2;
	
	public float boundary = 4.75f;
	
	// Use this for initialization
	void Start () {
        GameplayManager.instance.levelStart += startTime;
		direction = 1;
	}
	
	// Update is called once per frame
	void Update () {
		if(time) {
			transform.position += new Vector3(Time.deltaTime * speed * direction, 0, 0);
			
			// Bounces between -boundary and boundary; a "metal" trigger also reverses it.
			if(transform.position.x > boundary) {
				direction = -Mathf.Abs(direction);
			}
			if(transform.position.x < -boundary) {
				direction = Mathf.Abs(direction);
			}
		}
	}
	
	/// <summary>
	/// A metal hit reverses the brick.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.CompareTag("metal")) {
			direction = -direction;
			Debug.Log("it worked");
		}
	}
	
	void startTime() {
		time = true;
	}
}
