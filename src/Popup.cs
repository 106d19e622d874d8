/*
 * Spawns the win or lose popup from Resources under the scene object named Canvas and shows the
 * current score. It wires the popup's button to write a world and level to PlayerPrefs and load
 * scene 1. The listeners run in the order they were added, so both numbers are stored before the
 * scene loads and World and Level read them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class Popup : MonoBehaviour
{
	public enum PopupTypes
    {
        WinPopup,
        LosePopup
    }

    public static void Show(PopupTypes popupType)
    {
        if(popupType==PopupTypes.WinPopup)
	    {
            GameObject prefab=Resources.Load<GameObject>("Prefabs/Popups/" + "Win_Popup");
            GameObject popupInstance=Instantiate(prefab);
            // Passing false keeps the prefab's local UI layout rather than its world position.
            popupInstance.transform.SetParent(GameObject.Find("Canvas").transform, false);

            
            Text text=popupInstance.transform.Find("ScoreText").GetComponent<Text>();
            text.text=GameManager.Instance.Score.ToString();
	        
	        Button btn=popupInstance.transform.Find("NextLevelBtn").GetComponent<Button>();
	        // After level 6 the button moves on to level 1 of the next world; the lambdas read
	        // these numbers when clicked, not when shown.
	        if(GameManager.Instance._Level.LevelNumber!=6)
            {
                btn.onClick.AddListener(()=>GameManager.Instance._LevelsManager.SetWorld(GameManager.Instance._World.WorldNumber));
		        btn.onClick.AddListener(()=>GameManager.Instance._LevelsManager.SetLevel(GameManager.Instance._Level.LevelNumber+1));
		        btn.onClick.AddListener(()=>GameManager.Instance._LevelsManager.LoadScene(1));
            }
            else
            {
                btn.onClick.AddListener(()=>GameManager.Instance._LevelsManager.SetWorld(GameManager.Instance._World.WorldNumber+1));
                btn.onClick.AddListener(()=>GameManager.Instance._LevelsManager.SetLevel(1));
                btn.onClick.AddListener(()=>GameManager.Instance._LevelsManager.LoadScene(1));
            }
        }
        else if(popupType==PopupTypes.LosePopup){
            GameObject prefab=Resources.Load<GameObject>("Prefabs/Popups/" + "Lose_Popup");
            GameObject popupInstance=Instantiate(prefab);
            popupInstance.transform.SetParent(GameObject.Find("Canvas").transform, false);

            
            Text text=popupInstance.transform.Find("ScoreText").GetComponent<Text>();
            text.text=GameManager.Instance.Score.ToString();

            
            // Replay stores the same world and level, so the reload repeats the level.
            Button btn=popupInstance.transform.Find("ReplayBtn").GetComponent<Button>();
            btn.onClick.AddListener(()=>new LevelsManager().SetWorld(GameManager.Instance._World.WorldNumber));
            btn.onClick.AddListener(()=>new LevelsManager().SetLevel(GameManager.Instance._Level.LevelNumber));
            btn.onClick.AddListener(()=>new LevelsManager().LoadScene(1));
        }
    }
}
