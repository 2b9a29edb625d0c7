/*
 * Once the level start event fires, slides the object along x at horizontalSpeed, with an optional
 * small sine bob on y. When |x| passes horizontalBoundary, it either turns back toward the centre
 * or wraps to the other side.
 */
using UnityEngine;
using Anime.Easing;

public class Move : MonoBehaviour, IDelay
{
    public float horizontalBoundary;
    public float horizontalSpeed;

    public bool undulate;
    public bool reverse;

    private bool time;
    // Use this for initialization
    void Start()
    {
        GameplayManager.instance.levelStart += Begin;
    }

    // Update is called once per frame
    void Update()
    {
        if(time) {
            float f = 0;
            if(undulate) {
                // The bob is added per frame without deltaTime, at most 1/300 unit.
                f = Mathf.Sin(Time.time * 2) / 300;
            }
            transform.position += new Vector3(Time.deltaTime * horizontalSpeed, f, 0f);

        }
        // The boundary check runs even before the level starts.
        if(Mathf.Abs(transform.position.x) - horizontalBoundary > 0) {
            if(reverse) {
                // The sign comes from the position, not the current direction, so the speed always
                // points toward the centre; at x = 5.1 it becomes negative.
                horizontalSpeed = -Mathf.Sign(transform.position.x) * Mathf.Abs(horizontalSpeed);
            } else if(horizontalSpeed < 0) {
                // Wrapping shifts by twice the boundary: with a boundary of 5, x = −5.2 moving
                // left becomes 4.8.
                transform.position += new Vector3(horizontalBoundary * 2, 0, 0);
            } else {
                transform.position += new Vector3(-horizontalBoundary * 2, 0, 0);
            }
        }
    }

    public void Begin()
    {
        time = true;
    }
}
