/*
 * Keeps teaching entries, parsed one per table row, in a serialized list and serves them by Index
 * through a lazily built dictionary. OnEnable stores the asset's list into GameData on the first
 * run. On later runs it replaces the list with the JSON copy saved there and rebuilds the
 * dictionary.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class TeachingConfig : AbstractConfig
{
    private Dictionary<int, TeachingInfo> _dict = null;
    [SerializeField]
    private List<TeachingInfo> _TeachingConfig = null;
    private string key = "TeachingConfig";

    override
    public void reset( List<List<string>> data )
    {
        if(_TeachingConfig == null)
        {
            _TeachingConfig = new List<TeachingInfo>();
        }
        else
        {
            _TeachingConfig.Clear();
        }

        foreach(List<string> row in data)
        {
            _TeachingConfig.Add( TeachingInfo.Parse( row ) );
        }
    }

    public override void OnEnable()
    {
        // With no stored first value, GetInt returns 1 and the first-run branch saves instead of
        // loading.
        bool boolFirst = GameData.Instance.GetInt("first", 1) == 1;
        if(!boolFirst)
        {
            if(_TeachingConfig != null)
            {
                _TeachingConfig.Clear();
            }
            string value = GameData.Instance.GetString(key, string.Empty);
            // The JSON stored under TeachingConfig supplies the list, and the dictionary is
            // rebuilt from it on the next line.
            _TeachingConfig = JsonUtility.FromJson<TeachingConfig>(value)._TeachingConfig;
            initDict();
        }
        else
        {
            // On the first run, the asset's own list becomes the saved copy that later runs load.
            SaveData();
        }
    }

    override
    protected void generalList()
    {
    }

    public void SaveData()
    {
        // ToJson writes only serialized fields, so the list is saved and the dictionary is not.
        GameData.Instance.SetString(key, JsonUtility.ToJson(this));
        GameData.Instance.Save();
    }

    override
    protected void initDict()
    {
        if(_dict == null)
        {
            _dict = new Dictionary<int, TeachingInfo>();
        }
        else
        {
            _dict.Clear();
        }

        foreach(TeachingInfo item in _TeachingConfig)
        {
            // Entries that share an Index overwrite each other, and the last one in the list wins.
            _dict[item.Index] = item;
        }
    }

    public TeachingInfo GetInfo(int index)
    {
        if(_dict == null)
        {
            initDict();
        }
        // Throws KeyNotFoundException when no entry has this index.
        return _dict[index];
    }
}
