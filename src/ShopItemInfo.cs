using System;
using System.Collections.Generic;

/// <summary>
/// One ShopItemConfig row: column 0 is the index.
/// </summary>
[Serializable]
public class ShopItemInfo
{
    public int Index;

    public static ShopItemInfo Parse(List<string> row)
    {
        return new ShopItemInfo { Index = int.Parse(row[0]) };
    }
}
