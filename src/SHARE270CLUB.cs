/*
 * Share screen: when enabled, it starts an Everyplay recording and raises the music pitch to 1.17,
 * and it stops the recording after about five seconds. It shows the sharing modal once the button
 * has been pressed and that time has passed. exit brings back the main UI and resets the pitch to
 * 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SHARE270CLUB : MonoBehaviour
{

    public GameObject everything;
    public GameObject sharebutton;
    public Text text;
    private float starttimer;

    private bool loading;
    private bool ready;

    void Start()
    {
        // The share button is hidden where Everyplay is unsupported, except in the editor.
        if(!Everyplay.IsSupported() && !Application.isEditor) {
            sharebutton.SetActive(false);
        }
    }

    void OnEnable()
    {
        // Resetting here gives each opening of the screen its own five-second recording window.
        starttimer = 0;
        ready = false;
        if(Everyplay.IsSupported()) {
            Everyplay.StartRecording();
        }
        if(Music.instance != null) {
            Music.instance.source.pitch = 1.17f;
        }
    }

    public void PressButton()
    {
        // A press only sets a flag, so a press made before the window ends is acted on once it
        // does.
        loading = true;
    }

    public void exit()
    {
        everything.SetActive(true);
        gameObject.SetActive(false);
        if(Music.instance != null) {
            Music.instance.source.pitch = 1f;
        }
    }

    void Update()
    {
        if(starttimer <= 5) {
            starttimer += Time.deltaTime;
        } else {
            // The ready flag makes StopRecording run only on the first frame past five seconds.
            if(!ready) {
                Everyplay.StopRecording();
            }
            ready = true;
        }
        print(starttimer);
        if(ready && loading) {
            loading = false;
            print("SUCCESS");
            if(Everyplay.IsSupported()) {
                Everyplay.ShowSharingModal();
            }
        }
    }

    void OnDisable()
    {
        // Stops the recording if the screen closes before the window ends.
        if(Everyplay.IsSupported()) {
            Everyplay.StopRecording();
        }
    }
}
