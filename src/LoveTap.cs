/*
 * When this object is destroyed while the level is active but not yet started, adds one to entry
 * 25.
 */
using UnityEngine;

public class LoveTap : MonoBehaviour {

	void OnDestroy () {
        if(LevelManager.instance != null && LevelManager.instance.active && !LevelManager.instance.start) {
            Achievements.addToAchievement(25, 1);
        }
	}
}
