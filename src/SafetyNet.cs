using UnityEngine;
 
 public class SafetyNet : MonoBehaviour {
	 
	 // Use this for initialization
	 void Start() {
		 
	 }
	 
	 // Update is called once per frame
	 void Update() {
		 
	 }
	 
	 void OnCollisionEnter2D(Collision2D other) {
		 GameObject obj = other.gameObject;
		 if(obj.CompareTag("circle")) {
			 // Removes itself one second after a ball tagged "circle" hits it.
			 Invoke("Destroy", 1f);
			 Debug.Log("Destroying " + gameObject);
		 }
	 }
	 
	 void Destroy() {
		 Destroy(gameObject);
	 }
 }
