using System;
using System.Collections.Generic;

/// <summary>
/// One TeachingConfig row: column 0 is the index.
/// </summary>
[Serializable]
public class TeachingInfo
{
    public int Index;

    public static TeachingInfo Parse(List<string> row)
    {
        return new TeachingInfo { Index = int.Parse(row[0]) };
    }
}
