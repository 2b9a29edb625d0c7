/*
 * Per-level values that LevelManager.Awake copies into its trampoline count, star thresholds and
 * brick multiplier.
 */
using UnityEngine;

public class LevelData : MonoBehaviour {

    public int trampolines;
    public int three;
    public int two;
    public float multiplier;
}
