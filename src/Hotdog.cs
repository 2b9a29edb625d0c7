using UnityEngine;

public class Hotdog : MonoBehaviour
{
    Vector3 rot;
    // Use this for initialization
    void Start()
    {
		// Exists only once smashy 12 is unlocked; otherwise it removes itself at start.
		if(!GameManager.unlockedsmashies[12]) {
			Destroy(gameObject);
		}

        // Random spin per frame, each axis between -0.5 and 0.5 degrees.
        rot = new Vector3(Random.value - 0.5f, Random.value - 0.5f, Random.value - 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(rot);
    }
}
