/*
 * Awake stores the latest instance for static access, and setVolume sets zero instead of v unless
 * settings[2] or active is true.
 */
using UnityEngine;

public class Music : MonoBehaviour {

    public static Music instance;
    public AudioSource source;
    public bool active;
    // Use this for initialization
    void Awake () {
        instance = this;
    }
    
    public void setVolume(float v){
        if (GameManager.settings[2] || active) {
            source.volume = v;
        }else{
            source.volume = 0f;
        }
    }
}
