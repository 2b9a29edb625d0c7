/*
 * Combines this object's child meshes for static batching when the level starts, or after 3
 * seconds when no GameplayManager exists.
 */
using UnityEngine;

public class StaticBatch : MonoBehaviour {

	// Use this for initialization
	void Start () {
	if (GameplayManager.instance != null)
        {
            GameplayManager.instance.levelStart += batch;
        }
        else
        {
            Invoke("batch", 3);
        }
	}

    void batch()
    {
        StaticBatchingUtility.Combine(gameObject);
    }
}
