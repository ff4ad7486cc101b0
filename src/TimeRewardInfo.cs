using System;
using System.Collections.Generic;

/// <summary>
/// One TimeRewardConfig row: column 0 is the index.
/// </summary>
[Serializable]
public class TimeRewardInfo
{
    public int Index;

    public static TimeRewardInfo Parse(List<string> row)
    {
        return new TimeRewardInfo { Index = int.Parse(row[0]) };
    }
}
