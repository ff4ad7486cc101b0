/*
 * Keeps int and string settings in two dictionaries and stores them as one DES-encrypted
 * PlayerPrefs string. The lazily created instance loads and decrypts that string once, in its
 * constructor. SetInt and SetString change only memory and mark the data as changed, and Save
 * writes everything back in one go. Bool values live in a separate static dictionary, and the
 * last-time string goes straight to PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameData
{
    static GameData s_Instance = null;
    Dictionary<string, int> _dictIntData;
    Dictionary<string, string> _dictStrData;

    string _encryptKey;

    bool _needSave;

    const string _key = "GameData";
    const string _bigDelimiter = "|*|";
    const string _smallDelimiter = "|#|";


    String myTime = "myTime";

    static Dictionary<string, string> dictData = null;

    public static GameData Instance
    {
        get
        {
            if(s_Instance == null)
            {
                s_Instance = new GameData();
            }
            return s_Instance;
        }
    }

    GameData()
    {
        // The DES key is the first 8 characters of the device identifier, so the stored string is
        // tied to this device's identifier prefix.
        _encryptKey = SystemInfo.deviceUniqueIdentifier.Substring(0, 8);
        string data = StringEncryption.DecryptDES(PlayerPrefs.GetString(_key, null), _encryptKey);
        _dictIntData = new Dictionary<string, int>();
        _dictStrData = new Dictionary<string, string>();
        dictData = new Dictionary<string, string>();
        if(!string.IsNullOrEmpty(data))
        {
            // In the stored format, entries are joined by |*| and each entry is
            // type|#|key|#|value, where type 1 is an int and type 2 a string. For example,
            // SetInt("first", 0) gives 1|#|first|#|0.
            string[] array = data.Split(new string[]{_bigDelimiter}, StringSplitOptions.RemoveEmptyEntries);
            foreach(string d in array)
            {
                string[] splitArray = d.Split(new string[] { _smallDelimiter }, StringSplitOptions.RemoveEmptyEntries);
                // The split drops empty parts, so an entry with an empty string value yields only
                // two parts and is skipped.
                if(splitArray.Length != 3)
                {
                    continue;
                }
                if(splitArray[0] == "1")
                {
                    _dictIntData.Add(splitArray[1], int.Parse(splitArray[2]));
                }
                else if(splitArray[0] == "2")
                {
                    _dictStrData.Add(splitArray[1], splitArray[2]);
                }
            }
        }
    }
    public void Save()
    {
        // Nothing is written until a SetInt or SetString call has marked the data as changed.
        if(!_needSave)
        {
            return;
        }
        string data = string.Empty;
        if(_dictIntData != null)
        {
            foreach(KeyValuePair<string, int> d in _dictIntData)
            {
                // The big delimiter goes only between entries, never before the first one.
                if(!string.IsNullOrEmpty(data))
                {
                    data += _bigDelimiter;
                }
                data += "1" + _smallDelimiter + d.Key + _smallDelimiter + d.Value;
            }
        }
        if(_dictStrData != null)
        {
            foreach (KeyValuePair<string, string> d in _dictStrData)
            {
                if (!string.IsNullOrEmpty(data))
                {
                    data += _bigDelimiter;
                }
                data += "2" + _smallDelimiter + d.Key + _smallDelimiter + d.Value;
            }
        }
        // The whole joined string is encrypted once and stored under the single GameData key.
        data = StringEncryption.EncryptDES(data, _encryptKey);
        PlayerPrefs.SetString(_key, data);
    }
    public void SetInt(string key, int value)
    {
        if(_dictIntData.ContainsKey(key))
        {
            _dictIntData[key] = value;
        }
        else
        {
            _dictIntData.Add(key, value);
        }
        _needSave = true;
    }
    /// <summary>
    /// Returns defaultValue when the key was never set or loaded.
    /// </summary>
    public int GetInt(string key, int defaultValue)
    {
        int value = defaultValue;
        if(_dictIntData.ContainsKey(key))
        {
            value = _dictIntData[key];
        }
        return value;
    }
    public void SetString(string key, string value)
    {
        if (_dictStrData.ContainsKey(key))
        {
            _dictStrData[key] = value;
        }
        else
        {
            _dictStrData.Add(key, value);
        }
        _needSave = true;
    }
    public string GetString(string key, string defaultValue)
    {
        string value = defaultValue;
        if (_dictStrData.ContainsKey(key))
        {
            value = _dictStrData[key];
        }
        return value;
    }

    public void ClearData()
    {
        // Removes every PlayerPrefs key, including the encrypted data and the saved time, but the
        // in-memory dictionaries keep their values.
        PlayerPrefs.DeleteAll();
    }


    /// <summary>
    /// IDs 1 to 5 map to Player01 through Player05, and any other ID gives an empty key.
    /// </summary>
    public string PlayerKey(int ID)
    {
        string _key = string.Empty;
        if (ID == 1)
        {
            _key = "Player01";
        }
        if (ID == 2)
        {
            _key = "Player02";
        }
        if(ID == 3)
        {
            _key = "Player03";
        }
        if (ID == 4)
        {
            _key = "Player04";
        }
        if (ID == 5)
        {
            _key = "Player05";
        }
        return _key;
    }

    /// <summary>
    /// Returns true only when the stored int is exactly 1, and an unset key reads as 0.
    /// </summary>
    public bool GetBoolPlayer(int ID)
    {
        bool isSet = false;
        int playerValue = GetInt(PlayerKey(ID),0);
        if (playerValue == 1)
        {
            isSet = true;
        }
        else
        {
            isSet = false;
        }

        return isSet;
    }
    public void SetBoolPlayer(int ID)
    {
        // Unlike a plain SetInt, this persists at once by calling Save.
        SetInt(PlayerKey(ID), 1);
        Save();
    }


    // 保存bool值
    public void SetBool (string key, bool value)
    {
        // dictData is static and lives only in memory: Save never writes it, and each GameData
        // construction replaces it with an empty dictionary.
        dictData[key] = value.ToString ();
    }

    // 获取bool值
    public bool GetBool (string key, bool defaultValue = false)
    {
        return GetBool2 (key, defaultValue);
    }

    // 这一步判断其实可以省去,为了最大转换兼容,还是加上了
    public bool GetBool2 (string key, bool defaultValue = false)
    {
        string value = null;
        if (dictData.TryGetValue (key, out value)) {
            // Values are stored with bool.ToString as True or False, which bool.Parse reads back.
            return bool.Parse (value);
        } else {
            return defaultValue;
        }
    }

    //存储上一次时间
    public void SaveTime(string _myTime)
    {
        // Kept as its own plain PlayerPrefs entry, outside the encrypted data and the changed
        // flag.
        PlayerPrefs.SetString(myTime,_myTime);
    }
    public string GetTime
    {
        get
        {
            // Returns an empty string when no time has been saved.
            return PlayerPrefs.GetString(myTime);
        }
    }
}
