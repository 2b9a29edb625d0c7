/*
 * Loads saved state and opens the "title" scene, after two seconds on iPhone and immediately
 * elsewhere. On other platforms, a device model containing "nexus" also sets and saves
 * GameManager.fucked.
 */
using UnityEngine;
using Anime.Easing;

public class Pretitle : MonoBehaviour
{
    private float iOSWAITTIME = 2f;
    // Use this for initialization
    void Start()
    {
        GameManager.Load();
        if(Application.platform == RuntimePlatform.IPhonePlayer) {

            Invoke("loadIOS", iOSWAITTIME);
        } else {
            // ToLower makes the match ignore case.
            if(SystemInfo.deviceModel.ToLower().Contains("nexus")) {
                print("TESTER " + SystemInfo.deviceModel);
                GameManager.fucked = true;
                GameManager.Save();
            }
            Application.LoadLevel("title");
        }
    }

    private void loadIOS()
    {
        Application.LoadLevel("title");
    }
}
