/*
 * Reads the world number from PlayerPrefs, defaulting to 1, and in Awake applies the skybox at
 * that index, so world 2 uses skyBoxes[2].
 */
using UnityEngine;

public class World : MonoBehaviour
{
    public BlocksForm blockForm;

    public enum BlocksForm
    {
        Rows,
        Diamond,
        Circle
    }

    public Material[] skyBoxes;

    public Material WorldSkybox
    {
        get {return skyBoxes[PlayerPrefs.GetInt("WorldNumber",1)];}
    }

    public int WorldNumber
    {
        get {return PlayerPrefs.GetInt("WorldNumber",1);}
    }

    void Awake()
    {
        RenderSettings.skybox=WorldSkybox;
    }
}
