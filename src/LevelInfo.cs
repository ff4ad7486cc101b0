using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One level row: column 0 is the index, column 1 the pass time in seconds. The rest is the
/// progress that the game saves when the level is passed.
/// </summary>
[Serializable]
public class LevelInfo
{
    public int Index;
    public float PassTime;
    public bool Pass;
    public float Time;
    public int Star;
    public int CollectNum;
    public List<ItemColor> collectColors = new List<ItemColor>();

    public static LevelInfo Parse(List<string> row)
    {
        LevelInfo info = new LevelInfo();
        info.Index = int.Parse(row[0]);
        info.PassTime = float.Parse(row[1], CultureInfo.InvariantCulture);
        return info;
    }
}
