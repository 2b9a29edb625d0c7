/*
 * Once the level start event fires, spins the object around z by rotateSpeed × 10 degrees per
 * second; a rotateSpeed of 9 gives 90° per second.
 */
using UnityEngine;

public class RotateSimple : MonoBehaviour
{

    public bool rotateLeft;
    public float rotateSpeed;

    private bool active;
    // Use this for initialization
    void Start()
    {
        active = false;
        GameplayManager.instance.levelStart += Activate;
    }

    void Activate()
    {
        active = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(active) {
            Vector3 rot = new Vector3(0, 0, rotateSpeed * Time.deltaTime * 10);
            transform.Rotate(rot);
        }
    }

}
