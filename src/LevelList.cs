/*
 * Holds a static list of LevelData, which is replaced with an empty list each time an instance
 * starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelList : MonoBehaviour
{
    public static List<LevelData> levelList;
    // Use this for initialization
    void Start()
    {
        levelList = new List<LevelData>();
    }


}
