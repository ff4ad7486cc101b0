/*
 * Gives access by name to an inspector-set list of sprites. Start copies the list into a
 * dictionary keyed by sprite name and keeps the object across scene loads. GetSprite reads that
 * dictionary, so call it only after Start has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteAssetInfo
{
    public int ID;
    public string name;
    public Vector2 pivot;
    public Rect rect;
    public Sprite sprite;
}

public class SpriteAsset : MonoBehaviour {

    public static SpriteAsset Instance;

    public List<Sprite> listSprite;

    public Dictionary<string, Sprite>_dic;

   

    // Use this for initialization
    void Awake () {
        Instance = this;
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        if(_dic == null)
        {
            _dic = new Dictionary<string, Sprite>();
        }
        foreach(Sprite item in listSprite)
        {
            // When two sprites share a name, the later one in the list replaces the earlier one.
            if(_dic.ContainsKey(item.name))
            {
                _dic[item.name] = item;
            }
            else
            {
                _dic.Add(item.name,item);
            }
            
        }
        DontDestroyOnLoad(gameObject);
    }

    public Sprite GetSprite(string _name)
    {
        Sprite _sprite = null;
        // An unknown name returns null rather than throwing.
        if(_dic.ContainsKey(_name))
        {
            _sprite = _dic[_name];
        }

        return _sprite;
    }
}
