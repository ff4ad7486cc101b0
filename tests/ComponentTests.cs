using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The jobs of single components: configs, saved data, sound, effects, lookups and labels.
/// </summary>
public class ComponentTests
{
    public ComponentTests()
    {
        Engine.Reset();
        Fresh.Data();
    }

    /// <summary>
    /// The object is switched off while the component is added and its field written. In Unity,
    /// Awake and OnEnable on an inactive object run only once it is activated, so the value is in
    /// place before they run. The object always ends active, even if it was inactive before.
    /// </summary>
    static T Add<T>(GameObject go, string field, object value) where T : Component
    {
        go.SetActive(false);
        T c = go.AddComponent<T>();
        Host.Set(c, field, value);
        go.SetActive(true);
        return c;
    }

    [Fact]
    public void Configs_FilledFromRows_SavedOnFirstStart_LoadedLater()
    {
        // Each row is an index followed by one value. The same two rows feed all five configs, and
        // LevelConfig reads the second column as PassTime, 12.5 for index 1.
        var rows = new List<List<string>> { new List<string> { "1", "12.5" }, new List<string> { "2", "20" } };
        LevelConfig level = ScriptableObject.CreateInstance<LevelConfig>();
        RoleConfig role = ScriptableObject.CreateInstance<RoleConfig>();
        ShopItemConfig shop = ScriptableObject.CreateInstance<ShopItemConfig>();
        TeachingConfig teaching = ScriptableObject.CreateInstance<TeachingConfig>();
        TimeRewardConfig timeReward = ScriptableObject.CreateInstance<TimeRewardConfig>();
        foreach (AbstractConfig config in new AbstractConfig[] { level, role, shop, teaching, timeReward })
        {
            config.resetData(rows);
            config.OnEnable();
        }
        Assert.Equal(12.5f, level.GetInfo(1).PassTime);
        Assert.Equal(2, role.GetInfo(2).Index);
        Assert.Equal(2, shop.GetInfo(2).Index);
        Assert.Equal(2, shop.GetCount());
        Assert.Equal(2, teaching.GetInfo(2).Index);
        Assert.Equal(2, timeReward.GetInfo(2).Index);

        // Setting "first" to 0 comes before the reloads below, which expect new instances to
        // return what SetInfo and the earlier OnEnable calls stored.
        GameData.Instance.SetInt("first", 0);
        LevelInfo info = level.GetInfo(2);
        info.Star = 3;
        info.collectColors.Add(ItemColor.Red);
        level.SetInfo(2, info);
        // Index 3 was not among the rows, so this checks that SetInfo also keeps a new entry, read
        // back later as 40.
        level.SetInfo(3, new LevelInfo { Index = 3, PassTime = 40 });

        // This is a new instance, not the edited one, so Star 3 and Red must come from saved data,
        // and PassTime 20 from the second row.
        LevelInfo loaded = ScriptableObject.CreateInstance<LevelConfig>().GetInfo(2);
        Assert.Equal(3, loaded.Star);
        Assert.Equal(new[] { ItemColor.Red }, loaded.collectColors);
        Assert.Equal(20f, loaded.PassTime);
        Assert.Equal(40f, ScriptableObject.CreateInstance<LevelConfig>().GetInfo(3).PassTime);
        Assert.Equal(2, ScriptableObject.CreateInstance<RoleConfig>().GetInfo(2).Index);
        Assert.Equal(2, ScriptableObject.CreateInstance<ShopItemConfig>().GetCount());
        Assert.Equal(2, ScriptableObject.CreateInstance<TeachingConfig>().GetInfo(2).Index);
        Assert.Equal(2, ScriptableObject.CreateInstance<TimeRewardConfig>().GetInfo(2).Index);
    }

    [Fact]
    public void GameData_RecordIsEncrypted_ANewGameDataReadsItBack()
    {
        GameData.Instance.SetInt("coins", 5);
        GameData.Instance.SetString("name", "Bob");
        GameData.Instance.Save();
        // The whole record sits under the PlayerPrefs key "GameData". The field name "coins" not
        // appearing in it shows the record is not stored as plain text.
        Assert.DoesNotContain("coins", PlayerPrefs.GetString("GameData"));

        // The instance is replaced, so 5 and "Bob" can only come from the saved record.
        Fresh.NewGameData();
        Assert.Equal(5, GameData.Instance.GetInt("coins", 0));
        Assert.Equal("Bob", GameData.Instance.GetString("name", ""));
    }

    [Fact]
    public void GameData_ARecordThatCannotBeDecryptedReadsAsNothingSaved()
    {
        // The stored value is not an encrypted record, so loading should act as if nothing was
        // saved, and GetInt returns its default of 7.
        PlayerPrefs.SetString("GameData", "not a record");
        Fresh.NewGameData();
        Assert.Equal(7, GameData.Instance.GetInt("coins", 7));
        // Decrypting with a different key gives an empty string instead of throwing.
        Assert.Equal("", StringEncryption.DecryptDES(StringEncryption.EncryptDES("text", "key12345"), "other123"));
    }

    [Fact]
    public void GameData_PlayerFlagsOneToFive()
    {
        GameData.Instance.SetBoolPlayer(5);
        Fresh.NewGameData();
        Assert.True(GameData.Instance.GetBoolPlayer(5));
        Assert.False(GameData.Instance.GetBoolPlayer(4));
        // 6 is outside the player flags 1 to 5, so PlayerKey gives an empty string.
        Assert.Equal("", GameData.Instance.PlayerKey(6));
    }

    [Fact]
    public void GameData_BoolsTimeAndClear()
    {
        GameData.Instance.SetBool("music", true);
        Assert.True(GameData.Instance.GetBool("music"));
        // A key that was never set reads as false.
        Assert.False(GameData.Instance.GetBool("other"));
        GameData.Instance.SaveTime("2026-12-13");
        Assert.Equal("2026-12-13", GameData.Instance.GetTime);

        GameData.Instance.SetInt("coins", 5);
        GameData.Instance.Save();
        // ClearData empties both the saved time and the stored record string.
        GameData.Instance.ClearData();
        Assert.Equal("", GameData.Instance.GetTime);
        Assert.Equal("", PlayerPrefs.GetString("GameData"));
    }

    [Fact]
    public void Sound_PlaysReusesAddsMutesAndStops()
    {
        Host.Boot();
        SoundManager sound = SoundManager.Instance;
        // Two sounds playing at once need two AudioSource components, and the first holds the
        // first clip.
        sound.PlayAudio(AudioId.JumpAudio);
        sound.PlayAudio(AudioId.EatCoin);
        AudioSource[] sources = sound.gameObject.GetComponents<AudioSource>();
        Assert.Equal(2, sources.Length);
        Assert.Equal("JumpAudio", sources[0].clip.name);

        // After 12 frames the first source is expected to be free while the second still plays.
        // DieAudio then reuses the first source instead of adding a third.
        Host.Frames(12);
        sound.PlayAudio(AudioId.DieAudio);
        Assert.Equal(2, sound.gameObject.GetComponents<AudioSource>().Length);
        Assert.Equal("DieAudio", sources[0].clip.name);
        // Stopping a clip stops only the source that holds it.
        sound.StopAudio(AudioId.DieAudio);
        Assert.False(sources[0].isPlaying);
        Assert.True(sources[1].isPlaying);

        // With SoundSet at 1, play requests are expected to do nothing: the stopped source stays
        // silent and no source is added.
        PlayerPrefs.SetInt("SoundSet", 1);
        sound.PlayAudio(AudioId.JumpAudio);
        Assert.False(sources[0].isPlaying);
        Assert.Equal(2, sound.gameObject.GetComponents<AudioSource>().Length);
    }

    [Fact]
    public void GaussianBlur_TwoPassesAnIterationAtTheDownSampledSize()
    {
        var camera = new GameObject("Camera");
        camera.AddComponent<Camera>();
        GaussianBlur blur = camera.AddComponent<GaussianBlur>();
        blur.shader = new Shader();
        blur.iteration = 2;
        blur.BlurRadius = 3;
        Graphics.drawn.Clear();
        camera.GetComponent<Camera>().Render();

        // Two iterations give six draws. This fits one downsample, two passes per iteration and
        // one final copy.
        Assert.Equal(6, Graphics.drawn.Count);
        // The first target is 270 pixels wide, which is 1080 >> 2.
        Assert.Equal(1080 >> 2, Graphics.drawn[0].destination.width);
        // Draws 3 and 4 are the second iteration's passes. They are offset by BlurRadius 3 along
        // y, then along x.
        Assert.Equal(new Vector4(0, 3, 0, 0), Graphics.drawn[3].vectors["_offsets"]);
        Assert.Equal(new Vector4(3, 0, 0, 0), Graphics.drawn[4].vectors["_offsets"]);
        // A null destination marks the last draw as going to the screen, and no temporary texture
        // may be left unreleased.
        Assert.Null(Graphics.drawn[5].destination);
        Assert.Empty(RenderTexture.temporaries);

        Graphics.drawn.Clear();
        // The new component is set up with a shader that reports no support. The old one is
        // destroyed, and Unity defers Destroy to the end of the frame, so a frame passes before
        // rendering. Only the new component is then left, and it is expected to draw nothing.
        blur.shader.isSupported = false;
        camera.AddComponent<GaussianBlur>().shader = blur.shader;
        Object.Destroy(blur);
        Host.Frames(1);
        camera.GetComponent<Camera>().Render();
        Assert.Empty(Graphics.drawn);
    }

    [Fact]
    public void Lightness_DrawsThroughItsMaterial_WithoutOneCopiesTheSource()
    {
        var camera = new GameObject("Camera");
        camera.AddComponent<Camera>();
        Graphics.drawn.Clear();
        Material material = new Material(new Shader());
        // With _Material null, the single draw carries no material, which the test name calls
        // copying the source.
        Add<Lightness>(camera, "_Material", null);
        camera.GetComponent<Camera>().Render();
        Assert.Null(Assert.Single(Graphics.drawn).material);

        Graphics.drawn.Clear();
        Host.Set(camera.GetComponent<Lightness>(), "_Material", material);
        camera.GetComponent<Camera>().Render();
        Assert.Same(material, Assert.Single(Graphics.drawn).material);
    }

    [Fact]
    public void ExteriorMgr_ShowsOneExteriorChosenByIndex()
    {
        GameObject first = GameObject.CreatePrefab("First");
        GameObject second = GameObject.CreatePrefab("Second");
        // The third entry is null on purpose, for the index-2 case below.
        ExteriorMgr exteriors = Add<ExteriorMgr>(new GameObject("Exteriors"), "exteriors", new[] { first, second, null });
        Host.Frames(1);
        Assert.Equal("First", exteriors.transform.GetChild(0).gameObject.name);

        // Changing Index takes effect after a frame and keeps exactly one child, the newly chosen
        // exterior.
        exteriors.Index = 1;
        Host.Frames(1);
        Assert.Equal(1, exteriors.transform.childCount);
        Transform shown = exteriors.transform.GetChild(0);
        Assert.Equal("Second", shown.gameObject.name);
        // Repeating 1, then 5 (past the array) and 2 (a null entry), must leave the same Transform
        // shown and still only one child.
        exteriors.Index = 1;
        exteriors.Index = 5;
        exteriors.Index = 2;
        Host.Frames(1);
        Assert.Same(shown, exteriors.transform.GetChild(0));
        Assert.Equal(1, exteriors.transform.childCount);
    }

    [Fact]
    public void SpriteAsset_FindsSpritesByName()
    {
        Sprite coin = new Sprite { name = "coin" };
        SpriteAsset sprites = Add<SpriteAsset>(new GameObject("Sprites"), "listSprite", new List<Sprite> { coin });
        Host.Frames(1);
        Assert.Same(coin, sprites.GetSprite("coin"));
        // A name with no sprite gives null rather than throwing.
        Assert.Null(sprites.GetSprite("gem"));
    }

    [Fact]
    public void Localization_ShowsTheKeysTextOrTheKey()
    {
        GameObject label = new GameObject("Label");
        label.AddComponent<Text>();
        Localization localization = label.AddComponent<Localization>();
        // With the default key, the text comes from the localized table. With an unknown key, the
        // key itself is shown.
        localization.SetText();
        Assert.Equal("Hello, runner!", label.GetComponent<Text>().text);

        Host.Set(localization, "key", "Missing Key");
        localization.SetText();
        Assert.Equal("Missing Key", label.GetComponent<Text>().text);
    }

    [Fact]
    public void Huawei_HandsOnlyAPendingOrderToPayControl()
    {
        PayControl.Instance.order = null;
        // With no Java answer set, nothing is handed on, so order stays null.
        HuwaweiSupplement.Huawei();
        Assert.Null(PayControl.Instance.order);

        AndroidJavaClass.SetAnswer("com.unity.util.HuaweiDetailed", "HuaWaiMsg", "order-7");
        HuwaweiSupplement.Huawei();
        // The answer is cleared before the assertions, so a failing check cannot leave it set.
        AndroidJavaClass.SetAnswer("com.unity.util.HuaweiDetailed", "HuaWaiMsg", null);
        Assert.Equal("order-7", PayControl.Instance.order);
        Assert.Equal(1, PayControl.Instance.type);
    }

    [Fact]
    public void FallFx_TextureByColour_SwitchesOnOrReplays()
    {
        Material material = new Material(new Shader());
        Texture2D red = new Texture2D();
        Texture2D blue = new Texture2D();
        GameObject off = new GameObject("Off");
        off.SetActive(false);
        ParticleSystem[] fxs = { off.AddComponent<ParticleSystem>(), new GameObject("On").AddComponent<ParticleSystem>() };
        GameObject go = new GameObject("FallFx");
        FallFx fx = go.AddComponent<FallFx>();
        Host.Set(fx, "mat", material);
        Host.Set(fx, "redTex", red);
        Host.Set(fx, "blueTex", blue);
        Host.Set(fx, "fxs", fxs);

        // Red selects redTex. The effect on the inactive object is switched on but not played,
        // while the already active one is replayed.
        fx.PlayEffect(ItemColor.Red);
        Assert.Same(red, material.mainTexture);
        Assert.True(off.activeSelf);
        Assert.False(fxs[0].isPlaying);
        Assert.True(fxs[1].isPlaying);
        // Normal is expected to select blueTex.
        fx.PlayEffect(ItemColor.Normal);
        Assert.Same(blue, material.mainTexture);
    }

    [Fact]
    public void RoadConfig_SetRoadAndClear()
    {
        RoadConfig roads = ScriptableObject.CreateInstance<RoadConfig>();
        GameObject a = GameObject.CreatePrefab("A");
        GameObject b = GameObject.CreatePrefab("B");
        roads.SetRoad(a);
        roads.SetRoad(b);
        // A second prefab named "A" is ignored, so roads are matched by name and the first one
        // stays.
        roads.SetRoad(GameObject.CreatePrefab("A"));
        Assert.Equal(new[] { a, b }, roads.roads);

        // With slot 0 emptied, the next "A" fills that slot instead of being appended.
        roads.roads[0] = null;
        GameObject newA = GameObject.CreatePrefab("A");
        roads.SetRoad(newA);
        Assert.Equal(new[] { newA, b }, roads.roads);
        roads.Clear();
        Assert.Empty(roads.roads);
    }
}
