/*
 * Keeps shop item entries in a serialized list, with ShopItemInfo.Parse turning each table row
 * into one entry, and serves them by Index through a dictionary built on demand. OnEnable saves
 * the asset's list into GameData on the first run. On later runs it replaces the list with the
 * JSON copy saved there and rebuilds the dictionary.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class ShopItemConfig : AbstractConfig
{
    private Dictionary<int, ShopItemInfo> _dict = null;
    [SerializeField]
    private List<ShopItemInfo> _ShopItemConfig = null;
    private string key = "ShopItemConfig";

    override
    public void reset( List<List<string>> data )
    {
        if(_ShopItemConfig == null)
        {
            _ShopItemConfig = new List<ShopItemInfo>();
        }
        else
        {
            _ShopItemConfig.Clear();
        }

        foreach(List<string> row in data)
        {
            _ShopItemConfig.Add( ShopItemInfo.Parse( row ) );
        }
    }
    public override void OnEnable()
    {
        // GetInt defaults to 1, so with no stored first value the asset saves its own list instead
        // of loading.
        bool boolFirst = GameData.Instance.GetInt("first", 1) == 1;
        if(!boolFirst)
        {
            if(_ShopItemConfig != null)
            {
                _ShopItemConfig.Clear();
            }
            string value = GameData.Instance.GetString(key, string.Empty);
            // Only the list field of the parsed JSON is kept, and the dictionary is rebuilt from
            // it next.
            _ShopItemConfig = JsonUtility.FromJson<ShopItemConfig>(value)._ShopItemConfig;
            initDict();
        }
        else
        {
            SaveData();
        }
    }

    public ShopItemInfo GetInfo(int index)
    {
        if(_dict == null)
        {
            initDict();
        }
        // Throws KeyNotFoundException for an index that no entry has.
        return _dict[index];
    }

    public int GetCount()
    {
        if(_dict == null)
        {
            initDict();
        }

        // The count comes from the list, so entries with a duplicated Index are all counted even
        // though the dictionary holds only one of them.
        return _ShopItemConfig.Count;
    }


    override
    protected void initDict()
    {
        if(_dict == null)
        {
            _dict = new Dictionary<int, ShopItemInfo>();
        }
        else
        {
            _dict.Clear();
        }

        foreach(ShopItemInfo item in _ShopItemConfig)
        {
            // When two entries share an Index, the later one in the list wins.
            _dict[item.Index] = item;
        }
    }

    public void SaveData()
    {
        // Setting the JSON string marks GameData as changed, and Save then encrypts and stores it.
        GameData.Instance.SetString(key, JsonUtility.ToJson(this));
        GameData.Instance.Save();
    }

    override
    protected void generalList()
    {
    }
}
