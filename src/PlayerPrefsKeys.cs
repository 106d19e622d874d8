/// <summary>
/// Names the PlayerPrefs keys; both formats take the world number, then the level number.
/// </summary>
public class PlayerPrefsKeys
{
    public const string WorldNumber="WorldNumber";
    public const string LevelNumber="LevelNumber";
    public const string WorldLevelScore="World{0}Level{1}Score";
    public const string WorldLevelOpen="World{0}Level{1}Open";
}
