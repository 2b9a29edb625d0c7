using UnityEngine;

/// <summary>
/// Spins the object once levelStart fires. Without a Rigidbody2D, all three axes turn through the
/// transform at 100 times spin per second. With one, z becomes angular velocity, and x and y turn
/// only when spin.y is nonzero.
/// </summary>
public class Spin : MonoBehaviour {
    Rigidbody2D rigid;
    public Vector3 spin;

    public bool active;

	// Use this for initialization
	void Start () {
        rigid = GetComponent<Rigidbody2D>();
        if(GameplayManager.instance != null)
             GameplayManager.instance.levelStart += activate;
	}
	
    void activate()
    {
        active = true;
        if (rigid != null)
        {
            rigid.angularVelocity = spin.z * 100;
        }
    }
	// Update is called once per frame
	void Update () {
        if (active)
            if (rigid == null || spin.y != 0)
                gameObject.transform.Rotate(new Vector3(spin.x, spin.y, rigid == null ? spin.z : 0) * Time.deltaTime * 100);
	}
}
