/*
 * Once the level start event fires, moves the object diagonally in world space and reverses each
 * axis when it passes the boundary on that axis, either side of zero.
 */
using UnityEngine;

public class MoveSwitch : MonoBehaviour
{
    private bool time = false;

    public float horizontalBoundary;
    public float verticalBoundary;
    public float horizontalSpeed;
    public float verticalSpeed;

    // Use this for initialization
    void Start()
    {
        GameplayManager.instance.levelStart += startTime;
    }

    // Update is called once per frame
    void Update()
    {
        if(time) {
            // The checks come before the move, so the object steps once past a boundary before
            // heading back.
            if(transform.position.x > horizontalBoundary) {
                horizontalSpeed = -horizontalSpeed;
            }
            if(transform.position.x < -horizontalBoundary) {
                horizontalSpeed = -horizontalSpeed;
            }
            if(transform.position.y > verticalBoundary) {
                verticalSpeed = -verticalSpeed;
            }
            if(transform.position.y < -verticalBoundary) {
                verticalSpeed = -verticalSpeed;
            }
            transform.position += new Vector3(Time.deltaTime * horizontalSpeed, Time.deltaTime * verticalSpeed, 0);
        }
    }

    void startTime()
    {
        time = true;
    }
}
