/*
 * A pressure switch that a Ball turns on by entering its trigger. The first press calls
 * SwitchPressed on the ISwitch found on switchReceiverObject and turns the button green. Each
 * press restarts the SwitchTimer coroutine. In the last quarter of unlockTime, the timer flips red
 * and green every 0.1 s and calls SwitchWarning on each flip. At the end SwitchInactive calls
 * SwitchDone and resets the button to red and inactive.
 */
using UnityEngine;
using System.Collections;

public class PressSwitch : MonoBehaviour {

	//set switch return object in inspector
	public GameObject switchReceiverObject;
	public float unlockTime;
	public Material buttonGreen;
	private MeshRenderer meshRenderer;
	private Material buttonRed;
	private ISwitch switchReceiverInterface;
	//if blockSwitchSignalIfAlreadyOn, switch will not send a signal to switchReceiverObject if it has already sent one
	public bool blockSwitchSignalIfAlreadyOn = true;

	private bool switchActive = false;

	// Use this for initialization
	void Start () {
		meshRenderer = transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
		// The starting material is kept as the red state for SwitchColor and SwitchInactive.
		buttonRed = transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().material;
		switchReceiverInterface = (ISwitch) switchReceiverObject.GetComponent(typeof(ISwitch));
	}

	public void SwitchInactive(){
		switchReceiverInterface.SwitchDone ();
		GetComponent<Animation>().Play("switchactive");
		meshRenderer.material = buttonRed;
		switchActive = false;
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.GetComponent<Ball>()){

			// With blocking on, a press while active only restarts the timer, so SwitchPressed is
			// sent once per activation.
			if(!(switchActive && blockSwitchSignalIfAlreadyOn)){
				switchReceiverInterface.SwitchPressed ();
				switchActive = true;
			}

			Debug.Log("Switch pressed!");
			GetComponent<Animation>().Play("pressswitch");

			// The coroutine was started by name, so stopping it by name cancels the old countdown
			// before a new full one begins.
			StopCoroutine("SwitchTimer");
			StartCoroutine("SwitchTimer", unlockTime);

			meshRenderer.material = buttonGreen;
		}
	}

	IEnumerator SwitchTimer(float time){
		bool repeat = true;
		float timer = 0;

		float flashFrequency = 0.1f; //low(frequent) -- medium -- high(infrequent)
		float timeSinceLastFlash = flashFrequency;

		while(repeat){

			timer += Time.deltaTime;
			timeSinceLastFlash += Time.deltaTime;

			// With unlockTime 4, flashing runs from 3 s to 4 s, about ten flips. Each flip also
			// sends a warning.
			if(timer > time/4*3 && timeSinceLastFlash >= flashFrequency){
				timeSinceLastFlash = 0;
				//coroutine: change color
				SwitchColor();
				switchReceiverInterface.SwitchWarning ();
			}

			if(timer > time){
				repeat = false;
			}
			yield return null;
		}

		//coroutine: change color
		SwitchInactive();
	}

	void SwitchColor(){
		if(meshRenderer.material == buttonRed){
			meshRenderer.material = buttonGreen;
		}
		else{
			meshRenderer.material = buttonRed;
		}
	}
}
