/*
 * Stores the chosen world and level in PlayerPrefs, where World and Level read them. It also loads
 * scenes by build index and sets Time.timeScale, where 0 freezes play and 1 restores it.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class LevelsManager : MonoBehaviour {

	private static LevelsManager instance;
	public static LevelsManager Instance
	{
		get {return instance;}
	}

	// Use this for initialization
	void Awake () 
	{
		instance=this;
	}

	public void SetWorld(int worldIndex)
	{
		PlayerPrefs.SetInt("WorldNumber",worldIndex);
	}

	public void SetLevel(int levelIndex)
	{
		PlayerPrefs.SetInt("LevelNumber", levelIndex);
	}

	public void LoadScene(int sceneIndex)
	{
		SceneManager.LoadScene(sceneIndex);
	}

	public void PauseAndPlay(float timeScale)
	{
		Time.timeScale = timeScale;
	}
}
