using System;
using System.Collections.Generic;

/// <summary>
/// One RoleConfig row: column 0 is the index.
/// </summary>
[Serializable]
public class RoleInfo
{
    public int Index;

    public static RoleInfo Parse(List<string> row)
    {
        return new RoleInfo { Index = int.Parse(row[0]) };
    }
}
