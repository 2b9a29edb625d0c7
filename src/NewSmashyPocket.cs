/*
 * Moves a pocket sideways under physics; once it passes move_dist from the origin on x, each frame
 * it resets to a flat quarter move_speed in its current x direction.
 */
using UnityEngine;

public class NewSmashyPocket : MonoBehaviour {

	public float move_dist;
	public float move_speed;

	private Rigidbody2D rigid;

	// Use this for initialization
	void Start () {
		rigid = gameObject.GetComponent<Rigidbody2D>();
		rigid.velocity = new Vector2(move_speed/4, 0);
		rigid.isKinematic = false;
	}

	void Update(){
		// The sign of the current x velocity is kept, so the direction is never flipped here, and
		// any vertical velocity is cleared.
		if(Mathf.Abs(gameObject.transform.position.x) > Mathf.Abs(move_dist))
			rigid.velocity = new Vector2(Mathf.Sign(rigid.velocity.x) * (move_speed/4), 0);
	}


	
}
