/// <summary>
/// String constants labelled for worlds one to three.
/// </summary>
public class PlayerPrefsValues
{
    public const string World_1="World_1";
    public const string World_2="World_2";
    public const string World_3="World_3";
}
