/*
 * Holds level entries parsed from table rows in a serialized list and looks them up by their Index
 * through a dictionary built from that list. The list is mirrored as JSON in GameData. On the
 * first run OnEnable saves the asset's own data, and after that it replaces the list with the
 * saved copy, so changes made through SetInfo persist.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class LevelConfig : AbstractConfig
{
    private Dictionary<int, LevelInfo> _dict = null;
    [SerializeField]
    private List<LevelInfo> _listLevelInfo = null;
    private string key = "LevelConfig";

    override
    public void reset( List<List<string>> data )
    {
        if(_listLevelInfo == null)
        {
            _listLevelInfo = new List<LevelInfo>();
        }
        else
        {
            _listLevelInfo.Clear();
        }

        foreach(List<string> row in data)
        {
            _listLevelInfo.Add( LevelInfo.Parse( row ) );
        }
    }

    override
    protected void generalList()
    {
    }

    override
    protected void initDict()
    {
        if(_dict == null)
        {
            _dict = new Dictionary<int, LevelInfo>();
        }
        else
        {
            _dict.Clear();
        }

        foreach(LevelInfo item in _listLevelInfo)
        {
            // Entries that share an Index overwrite each other, and the last one in the list wins.
            _dict[item.Index] = item;
        }
    }

    public LevelInfo GetInfo( int index )
    {
        if(_dict == null)
        {
            initDict();
        }
        // Throws KeyNotFoundException when no entry has this index.
        return _dict[index];
    }
    /// <summary>
    /// The dictionary is not serialized, so a new or replaced entry also goes into the list that
    /// SaveData writes.
    /// </summary>
    public void SetInfo(int index,LevelInfo info)
    {
        if(_dict == null)
        {
            initDict();
        }
        if(_dict.ContainsKey(index))
        {
            // The old entry is found in the list by IndexOf on the object the dictionary held,
            // which keeps the list and the dictionary in step.
            _listLevelInfo[_listLevelInfo.IndexOf(_dict[index])] = info;
            _dict[index] = info;
        }
        else
        {
            _dict.Add(index,info);
            _listLevelInfo.Add(info);
        }
        SaveData();
    }

    public override void OnEnable()
    {
         // GetInt defaults to 1, so a device with no stored first value takes the first-run
         // branch; ConfigList.Awake sets the value to 0 afterwards.
         bool boolFirst = GameData.Instance.GetInt("first", 1) == 1;
        if(!boolFirst)
        {
             if(_listLevelInfo != null)
            {
                _listLevelInfo.Clear();
            }
            string value = GameData.Instance.GetString(key, string.Empty);
            _listLevelInfo = JsonUtility.FromJson<LevelConfig>(value)._listLevelInfo;
            initDict();
        }
        else
        {
            // On the first run, the asset's current list is stored as the starting saved copy.
            SaveData();
        }

    }

    public void SaveData()
    {
        // ToJson writes this asset's serialized fields, so the level list is saved and the
        // dictionary is not.
        GameData.Instance.SetString(key, JsonUtility.ToJson(this));
        GameData.Instance.Save();
    }
}
