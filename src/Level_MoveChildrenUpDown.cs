/*
 * Contains an empty component class and LD_Shake. Every 1/frequency seconds, LD_Shake moves its
 * object to a random point within magnitude of its starting position on x and y, keeping the
 * current z.
 */
using UnityEngine;

public class Level_MoveChildrenUpDown : MonoBehaviour {

    public Level_MoveChildrenUpDown() {
    }

}

public class LD_Shake : MonoBehaviour {

    public float magnitude;
    public float frequency;

    private float time;

    private Vector3 originalPos;

    void Start() {
        // A frequency of 0 gives an infinite float interval, so the object never moves.
        time = 1 / frequency;
        originalPos = transform.position;
    }

    void Update() {
        time = time - Time.deltaTime;

        if(time <= 0)
        {
            // Offsets are measured from the start position, so repeated shakes never drift; a
            // magnitude of 0.1 keeps x within 0.1 of where it began.
            float x = originalPos.x + Random.Range(-magnitude, magnitude);
            float y = originalPos.y + Random.Range(-magnitude, magnitude);

            Vector3 newpos = new Vector3(x, y, transform.position.z);

            transform.position = newpos;

            time = 1 / frequency;
        }
    }
}
