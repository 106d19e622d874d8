/*
 * Inspector entry for one level-select slot: button, score label and stored score.
 */
using UnityEngine.UI;

[System.Serializable]
public class LevelProps
{
    public int LevelNumber;
    public bool LevelOpen;
    public int LevelScore;
    public Button LevelButton;
    public Text ScoreText;
}
