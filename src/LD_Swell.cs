using UnityEngine;
using System.Collections.Generic;

public class LD_Swell : MonoBehaviour {

	static List<LD_Swell> solidBricks;
	// Use this for initialization
	void Start () {
	    if(solidBricks == null) {
			solidBricks = new List<LD_Swell>();
		}
		solidBricks.Add(this);
	}
	
	void OnDestroy () {
		solidBricks.Remove(this);
	}

	// Update is called once per frame
	void Update () {
	    
	}
}
