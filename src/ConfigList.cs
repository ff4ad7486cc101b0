using UnityEngine;

/// <summary>
/// Scene holder for the config assets, reached through Instance.
/// </summary>
public class ConfigList : MonoBehaviour {
    public static ConfigList Instance;

    public LevelConfig levelConfig;

    public RoadConfig RoadConfig;

    public RoleConfig RoleConfig;

    public ShopItemConfig ShopItemConfig;

    public TeachingConfig TeachingConfig;

    public TimeRewardConfig TimeRewardConfig;

    void Awake()
    {
        Instance = this;
        // The configs load what was saved from the next start on.
        GameData.Instance.SetInt("first", 0);
        GameData.Instance.Save();
    }

    void OnDisable()
    {
    }

}
