/*
 * Inspector entry for one world: its number and level entries in order.
 */
using System.Collections.Generic;

[System.Serializable]
public class WorldProps
{
    public int WorldNumber;
    public List<LevelProps> Levels;
}
