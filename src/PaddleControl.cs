/*
 * Moves a paddle sideways to follow the first touch and bounces the ball tagged circle. While the
 * level is active, the first touch inside the lower centre area (x between -2 and 2, y below 0)
 * launches the ball. The launch sends it downward with low gravity and calls LineSpawn.start;
 * later touches only steer. A hit by the ball or its collider plays the paddle animation and a
 * sound. It also counts a combo, activates the ball and triples its velocity.
 */
using UnityEngine;

public class PaddleControl : MonoBehaviour {
    Vector3 v3;
    bool start;

    Rigidbody2D ball;
    Ball b;

    Animation anim;
    Rigidbody2D rigid;

	// Use this for initialization
	void Start () {
        ball = GameObject.FindGameObjectWithTag("circle").GetComponent<Rigidbody2D>();
        b = ball.GetComponent<Ball>();
        anim = GetComponent<Animation>();
        rigid = GetComponent<Rigidbody2D>();
        transform.position = new Vector3(0, -5.25f, 0);
    }
	
	// Update is called once per frame
	void Update () {
        if (LevelManager.instance.active)
        {
            if (Input.touchCount > 0 && !GUIManager.smashymenu)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    v3 = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 12));
                    if (!start && v3.x > -2f && v3.x < 2f && v3.y < 0)
                    {
                        start = true;
                        LineSpawn.instance.start();
                        ball.gravityScale = 0.1f;
                        ball.velocity = new Vector2(0, -10);
                    }
                }
                v3 = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 12));

            }
        }

        // v3 keeps its value between frames, so with no touch the paddle stays at the last touched
        // x, and touches in the upper half leave it where it is.
        if (v3.y < 0)
        {
            transform.position = new Vector3(v3.x, transform.position.y, 0);
        }
        
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("circle") || other.gameObject.CompareTag("ballcollider"))
        {
            anim.Play();
            AudioManager.instance.playSound(21);
            GameplayManager.instance.combo(b);
            b.activate();
            b.rigid.velocity *= 3;
        }
        
    }
}
