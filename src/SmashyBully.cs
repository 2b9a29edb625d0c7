using UnityEngine;

public class SmashyBully : MonoBehaviour {
	// Earned on 2-5 while Bully never charges.
	public static bool achievement;
}
