using UnityEngine;

public class SmashyBunny : MonoBehaviour {
	// Earned on 1-25 while no egg is lost.
	public static bool achievement;
}
