/*
 * Sets the body spinning once at start, at rotSpeed times 20 degrees per second.
 */
using UnityEngine;

public class PachinkoSpin : MonoBehaviour {

	public float rotSpeed;

	private Rigidbody2D rigid;

	// Use this for initialization
	void Start () {
		rigid = GetComponent<Rigidbody2D>();
		rigid.angularVelocity = rotSpeed * 20;
	}
}
