/*
 * Shows the average frames per second, refreshed every updateInterval seconds of scaled game time.
 * The object survives scene loads, so one counter serves the whole run.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFPS : MonoBehaviour {
	public float updateInterval = 0.5F;
	private Text text;
	private float accum   = 0; 
	private int   frames  = 0; 
	private float timeleft; 
	 
	void Start()
	{
		DontDestroyOnLoad(gameObject);
		text = GetComponentInChildren<Text>();
		timeleft = updateInterval;
	}
	 
	void Update()
	{
		timeleft -= Time.deltaTime;
		// Real frames per second, whatever the time scale, paused too.
		accum += 1/Time.unscaledDeltaTime;
		++frames;

		if( timeleft <= 0.0 ) {
			// The shown value is the mean of per-frame rates: frames at 50 and 100 show 75.00 FPS.
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			text.text = format;
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
