// The start: does the part of the host that Unity and the scene files would do. It builds the boot
// objects and the scenes in code, then reads commands from standard input and plays them at 30
// frames a second, printing one status line after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main and Command share the engine's static state, and Status reads windows, which only Boot
/// fills, so Boot must run before Status or any Command.
/// </summary>
public static class Host
{
    /// <summary>
    /// Every frame the host runs lasts 1/30 s, about 0.0333, so "frames 30" moves Time.time on by
    /// one second while timeScale is 1.
    /// </summary>
    public const float FrameTime = 1f / 30;

    static GameObject[] windows;

    /// <summary>
    /// Reading stops when ReadLine gives null at the end of input; blank lines run no frame, and
    /// each command is echoed after "&gt; " ahead of its output.
    /// </summary>
    public static void Main()
    {
        Boot();
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            Console.Write(Command(line));
        }
    }

    /// <summary>
    /// Builds the boot objects, as Unity loads the first scene, and runs until GameControl has
    /// loaded GameScene.
    /// </summary>
    public static void Boot()
    {
        // Destroys every earlier object and clears coroutines, the active scene and time, so a
        // second Boot starts from an empty engine.
        Engine.Reset();
        // The builders are registered before anything runs, because a later load of either name
        // calls its builder from LoadPending at the start of a frame.
        SceneManager.AddScene("GameScene", BuildGameScene);
        SceneManager.AddScene("RewardScene", BuildRewardScene);
        LevelConfig levels = Resources.Load<LevelConfig>("LevelConfig");

        GameObject root = new GameObject("GameControl");
        // The object stays inactive while it is filled, because AddComponent on an object that is
        // not active in the hierarchy wakes nothing; every field below is set before any Awake
        // runs at SetActive(true).
        root.SetActive(false);
        // SetActive(true) wakes root's components in the order they were added and then its
        // children, so GameWindow's Awake, which reads GameControl.Instance, runs after
        // GameControl's own Awake.
        root.AddComponent<GameControl>();
        root.AddComponent<GameConfig>();
        root.AddComponent<ConfigList>().levelConfig = levels;
        Set(root.AddComponent<SoundManager>(), "audios", new List<AudioClipInfo>
        {
            Clip(AudioId.EatCoin, 0.5f), Clip(AudioId.DieAudio, 1f), Clip(AudioId.JumpAudio, 0.3f),
        });
        // One child per WindowId name, in declaration order, so windows[(int)id] is that id's
        // window; ResultWindow and RewardWindow get no component here.
        windows = Enum.GetNames(typeof(WindowId)).Select(n => Child(n, root, 0)).ToArray();
        windows[(int)WindowId.MainWindow].AddComponent<MainWindow>().Logo = Child("Logo", windows[0], 0);
        windows[(int)WindowId.GameWindow].AddComponent<GameWindow>();
        UIMount mount = root.AddComponent<UIMount>();
        mount.MainSound = Child("MainSound", root, 0);
        Set(mount, "windows", windows.ToList());
        root.SetActive(true);

        GameObject roads = new GameObject("RoadMgr");
        roads.SetActive(false);
        RoadMgr mgr = roads.AddComponent<RoadMgr>();
        // The roads are templates outside every scene, so their components neither wake nor update
        // where they stand.
        Set(mgr, "roadList", new List<GameObject> { LevelRoad1(), LevelRoad2() });
        Set(mgr, "rewardRoadList", Enumerable.Range(0, 3).Select(RewardRoad).ToList());
        roads.SetActive(true);

        // A scene load happens only at the start of a frame, so frames run until "GameScene" has
        // been built; nothing else ends this loop.
        while (SceneManager.GetActiveScene().name != "GameScene")
            Engine.Step(FrameTime);
    }

    static void BuildGameScene()
    {
        MainCamera();
        GameObject runner = new GameObject("Runner") { tag = "Player" };
        // The runner stays inactive until every component and field is in place, so
        // RunnerControl's Awake records the start position and colour of the finished runner.
        runner.SetActive(false);
        runner.AddComponent<Rigidbody>().useGravity = false;
        runner.AddComponent<Collider>();
        GameObject dieFX = Child("DieFX", runner, 0);
        dieFX.AddComponent<ParticleAutoDes>();
        dieFX.SetActive(false);
        // The states are disabled before they are awake, so no OnDisable is sent; a state updates
        // only after the StateMachine's OnEnter enables it.
        foreach (Type state in new[] { typeof(IdleState), typeof(RunState), typeof(JumpState), typeof(FallState), typeof(DieState), typeof(RewardState) })
            ((Behaviour)runner.AddComponent(state)).enabled = false;
        Set(runner.GetComponent<DieState>(), "dieFX", dieFX);
        RunnerControl control = runner.AddComponent<RunnerControl>();
        control.Model = Child("Model", runner, 0);
        control.animator = control.Model.AddComponent<Animator>();
        control.smoke = Child("Smoke", runner, -1).AddComponent<ParticleSystem>();
        runner.SetActive(true);
    }

    static void BuildRewardScene()
    {
        MainCamera();
        // The snake is active as it is made, so each AddComponent wakes its component at once; it
        // has no Rigidbody, so no gravity acts on it.
        GameObject snake = new GameObject("SnakeHead") { tag = "Player" };
        snake.AddComponent<Collider>();
        snake.AddComponent<SnakeHead>();
    }

    static void MainCamera()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
    }

    /// <summary>
    /// One of each prop and hazard along x, the finish at 300.
    /// </summary>
    static GameObject LevelRoad1()
    {
        // Each Child starts as a scene root, and SetParent to this template removes it from the
        // roots, so the whole road stays outside every scene.
        GameObject road = GameObject.CreatePrefab("Road1");
        road.AddComponent<Road>();
        Child("BlueProp", road, 30).AddComponent<ColorProp>().color = ItemColor.Blue;
        Child("Wall", road, 50).AddComponent<WallProp>();
        Child("RedProp", road, 70).AddComponent<ColorProp>().color = ItemColor.Red;
        Child("Fan", road, 90).AddComponent<FannerProp>();
        GameObject door = Child("Door", road, 120);
        door.transform.localPosition = new Vector3(120, 0, -5);
        door.AddComponent<DoorProp>();
        Child("Hammer", road, 140).AddComponent<ObstacleHammer>();
        RoadClip lift = Child("Lift", road, 160).AddComponent<RoadClip>();
        lift.type = RoadClipType.UpDownMove;
        lift.moveSpeed = 2;
        lift.moveDis = 3;
        RoadClip slider = Child("Slider", road, 180).AddComponent<RoadClip>();
        slider.type = RoadClipType.FowardBackMove;
        slider.moveSpeed = 2;
        slider.moveDis = 3;
        GameObject dropDoor = Child("DropDoor", road, 200);
        Set(dropDoor.AddComponent<ObstacleDoor>(), "door", Child("DropDoorBody", dropDoor, 0).transform);
        GameObject doors = Child("Doors03", road, 240);
        PropDoor_03 doors03 = doors.AddComponent<PropDoor_03>();
        Set(doors03, "Door", doors.AddComponent<Animator>());
        foreach (string part in new[] { "DownDoor", "UpDoor" })
        {
            GameObject half = Child(part, doors, 0);
            half.AddComponent<Animator>();
            // The part name is also the field name, so PropDoor_03 needs fields named exactly
            // DownDoor and UpDoor.
            Set(doors03, part, half);
        }
        Child("Mover", road, 260).AddComponent<Prop_04>();
        Child("Finish", road, 300).AddComponent<PassLevelTrigger>();
        return road;
    }

    static GameObject LevelRoad2()
    {
        GameObject road = GameObject.CreatePrefab("Road2");
        road.AddComponent<Road>();
        Child("BlueProp", road, 30).AddComponent<ColorProp>().color = ItemColor.Blue;
        Child("Finish", road, 200).AddComponent<PassLevelTrigger>();
        return road;
    }

    /// <summary>
    /// Index 0 to 2 gives the names RewardRoad0 to RewardRoad2; each road holds the next-road
    /// trigger at 100, a coin at 150 and a stone at 250.
    /// </summary>
    static GameObject RewardRoad(int index)
    {
        GameObject road = GameObject.CreatePrefab("RewardRoad" + index);
        road.AddComponent<RewardRoadClip>();
        Child("NextRoad", road, 100).AddComponent<RewardNextRoadTrigger>();
        Child("Coin", road, 150).AddComponent<CoinProp>();
        Child("Stone", road, 250).AddComponent<ObstacleStone>();
        return road;
    }

    static GameObject Child(string name, GameObject parent, float x)
    {
        GameObject child = new GameObject(name);
        // SetParent keeps the world position, so the local x has to be set after it; for example,
        // a child at x 30 under a road at 100 sits at 130 in the world.
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = new Vector3(x, 0, 0);
        return child;
    }

    static AudioClipInfo Clip(AudioId id, float length)
    {
        return new AudioClipInfo { id = id, clip = new AudioClip { name = id.ToString(), length = length } };
    }

    /// <summary>
    /// Sets a serialized field, as Unity does from the scene file.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        // GetField finds the type's own fields and inherited public ones, but not private fields
        // of a base class; an unknown name gives null, and the call then throws
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Step(FrameTime);
    }

    /// <summary>
    /// Runs one command; every command but "frames" is followed by one frame.
    /// </summary>
    public static string Command(string line)
    {
        // The line is split at the first space only, so "touch Drop Door" gives the command touch
        // and the argument "Drop Door".
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
        string note = string.Empty;
        // Read before the command runs, so the saved line is printed only for the command during
        // which the runner enters RewardState, not for later ones.
        bool passed = RunnerState() is RewardState;
        switch (words[0])
        {
            case "frames":
                Frames(int.Parse(arg));
                break;
            case "start":
                GameControl.Instance.PlayGame();
                break;
            case "tap":
                Input.Press();
                break;
            case "release":
                Input.Release();
                break;
            case "touch":
                if (!Touch(arg))
                    note = "nothing named " + arg + "\n";
                break;
            case "continue":
                GameControl.Instance.ResultTimeComplete();
                break;
            case "pause":
                GameControl.Instance.Pause = true;
                break;
            case "resume":
                GameControl.Instance.Pause = false;
                break;
            default:
                return "unknown command: " + line.Trim() + "\n";
        }
        if (words[0] != "frames")
            Frames(1);
        // For example, RunState before "touch Finish" and RewardState after it gives the status
        // line plus Saved(); the next command sees passed as true and adds nothing.
        return note + Status() + "\n" + (passed || !(RunnerState() is RewardState) ? string.Empty : Saved());
    }

    /// <summary>
    /// The player, the runner or in the reward run the snake, touches the object.
    /// </summary>
    static bool Touch(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
            return false;
        // Once the reward scene's objects are destroyed, SnakeHead.Instance still refers to the
        // old snake, but UnityEngine's == treats a destroyed object as null, so the runner is
        // chosen.
        Component player = SnakeHead.Instance != null ? SnakeHead.Instance : (Component)RunnerControl.Instance;
        target.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        return true;
    }

    public static string Status()
    {
        RunnerControl runner = RunnerControl.Instance;
        GameControl game = GameControl.Instance;
        return string.Format(CultureInfo.InvariantCulture, "scene={0} window={1} state={2} colour={3} eaten={4} time={5:0.00} playing={6} paused={7}",
            SceneManager.GetActiveScene().name,
            string.Join("+", windows.Where(w => w.activeSelf).Select(w => w.name)),
            RunnerState() != null ? RunnerState().GetType().Name : "-",
            runner != null ? runner.runnerColor.ToString() : "-",
            game.gameWindow.eatPropCount, game.gameWindow.curTime, game.isPlaying, game.Pause);
    }

    static State RunnerState()
    {
        // A destroyed runner, such as one gone with its scene, compares equal to null here, so the
        // state reads as none and Status prints -.
        return RunnerControl.Instance != null ? RunnerControl.Instance.SM.CurState : null;
    }

    /// <summary>
    /// The level's LevelInfo, saved when the runner passed the finish.
    /// </summary>
    static string Saved()
    {
        LevelInfo info = ConfigList.Instance.levelConfig.GetInfo(RoadMgr.Instance.curLevel + 1);
        return string.Format(CultureInfo.InvariantCulture, "saved level {0}: pass={1} stars={2} time={3:0.00} collected={4} colours={5}\n",
            info.Index, info.Pass, info.Star, info.Time, info.CollectNum, string.Join(",", info.collectColors));
    }
}
