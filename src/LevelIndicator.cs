/*
 * Unlocks buttons on the level-select screen. World 1 level 1 is opened first, then each level
 * whose Open key is 1 gets an enabled button and shows its saved score.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelIndicator : MonoBehaviour
{
    public List<WorldProps> worlds;

    void Awake()
    {
        int levelCounter=1;
        int worldCounter=1;
        
        PlayerPrefs.SetInt(string.Format("World{0}Level{1}Open",1, 1), 1);

        foreach (WorldProps world in worlds)
        {
            foreach (LevelProps level in world.Levels)
            {
                // Counters follow list order, not the WorldNumber field, so the second level of
                // the first world reads World1Level2Open.
                int isLevelOpen=PlayerPrefs.GetInt(string.Format("World{0}Level{1}Open",worldCounter,levelCounter),0);
                if (isLevelOpen == 1)
                {
                    level.LevelButton.interactable=true;

                    level.LevelScore=PlayerPrefs.GetInt(string.Format("World{0}Level{1}Score",worldCounter,levelCounter));
                    print(level.LevelScore);
                    level.ScoreText.text=level.LevelScore.ToString();
                }
                levelCounter++;
            }
            levelCounter=1;
            worldCounter++;
        }
    }
}
