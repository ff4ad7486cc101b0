/*
 * Table of TimeRewardInfo rows looked up by Index. reset refills the list from parsed string rows.
 * On first launch (the stored "first" value is 1 or missing), OnEnable saves the serialized list;
 * on later launches it reloads the list from the stored JSON and rebuilds the dictionary. GetInfo
 * builds the dictionary lazily if it is still null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TimeRewardConfig : AbstractConfig
{
	private Dictionary<int, TimeRewardInfo> _dict;

	[SerializeField]
	private List<TimeRewardInfo> _TimeRewardConfig;

	private string key = "TimeRewardConfig";

	public override void reset(List<List<string>> data)
	{
		if (this._TimeRewardConfig == null)
		{
			this._TimeRewardConfig = new List<TimeRewardInfo>();
		}
		else
		{
			this._TimeRewardConfig.Clear();
		}
		foreach (List<string> row in data)
		{
			this._TimeRewardConfig.Add(TimeRewardInfo.Parse(row));
		}
	}

	public override void OnEnable()
	{
		if (GameData.Instance.GetInt("first", 1) != 1)
		{
			if (this._TimeRewardConfig != null)
			{
				this._TimeRewardConfig.Clear();
			}
			string str = GameData.Instance.GetString(this.key, string.Empty);
			// Only the list is taken from a temporary object built from the JSON; this object
			// keeps its own key and dictionary.
			this._TimeRewardConfig = JsonUtility.FromJson<TimeRewardConfig>(str)._TimeRewardConfig;
			this.initDict();
		}
		else
		{
			this.SaveData();
		}
	}

	protected override void generalList()
	{
	}

	public void SaveData()
	{
		// Serializes this object; JsonUtility includes the [SerializeField] list but not the
		// dictionary or the plain private key.
		GameData.Instance.SetString(this.key, JsonUtility.ToJson(this));
		GameData.Instance.Save();
	}

	protected override void initDict()
	{
		if (this._dict == null)
		{
			this._dict = new Dictionary<int, TimeRewardInfo>();
		}
		else
		{
			this._dict.Clear();
		}
		foreach (TimeRewardInfo value in this._TimeRewardConfig)
		{
			// If two rows share an Index, the later row overwrites the earlier one.
			this._dict[value.Index] = value;
		}
	}

	public TimeRewardInfo GetInfo(int index)
	{
		if (this._dict == null)
		{
			this.initDict();
		}
		// An index not in the table throws KeyNotFoundException.
		return this._dict[index];
	}
}
