/*
 * Reads the current level number from PlayerPrefs, defaulting to 1.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
    public int LevelNumber
    {
        get {return PlayerPrefs.GetInt("LevelNumber",1);}
    }
}
