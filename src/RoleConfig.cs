/*
 * Loads role entries from table rows into a serialized list and indexes them by Index in a
 * dictionary. A JSON copy of the list is kept in GameData under RoleConfig. OnEnable saves that
 * copy on the first run and loads it back afterwards.
 */
using System.Collections.Generic;

using UnityEngine;

public class RoleConfig : AbstractConfig {
	private Dictionary<int,RoleInfo> _dict = null;
	[SerializeField]
	private List<RoleInfo> _RoleConfigInfo = null;
    private string key = "RoleConfig";

	override
	public void reset(List<List<string>> data)
	{
		if(_RoleConfigInfo == null)
		{
			_RoleConfigInfo = new List<RoleInfo>();
		}
		else
		{
			_RoleConfigInfo.Clear();
		}
		
		foreach(List<string> row in data)
		{
			_RoleConfigInfo.Add(RoleInfo.Parse(row));
		}
	}

	public override void OnEnable()
    {
        // An absent first value counts as a first run, which saves instead of loading.
        bool boolFirst = GameData.Instance.GetInt("first", 1) == 1;
        if(!boolFirst)
        {
            if(_RoleConfigInfo != null)
            {
                _RoleConfigInfo.Clear();
            }
            string value = GameData.Instance.GetString(key, string.Empty);
            _RoleConfigInfo = JsonUtility.FromJson<RoleConfig>(value)._RoleConfigInfo;
            initDict();
        }
        else
        {
            SaveData();
        }

    }

    public RoleInfo GetInfo(int index)
	{
		if(_dict == null)
		{
			initDict();
		}
		// The dictionary is built lazily on the first lookup, and an unknown index throws.
		return _dict[index];
	}

	override
	protected void initDict()
	{
		if(_dict == null)
		{
			_dict = new Dictionary<int, RoleInfo>();
		}
		else
		{
			_dict.Clear();
		}
		
		foreach(RoleInfo item in _RoleConfigInfo)
		{
			// A later entry with the same Index replaces an earlier one.
			_dict[item.Index] = item;
		}
	}

    public void SaveData()
    {
        GameData.Instance.SetString(key, JsonUtility.ToJson(this));
        GameData.Instance.Save();
    }

    override
	protected void generalList()
	{
	}
}
