/*
 * Drives the game end to end the way a player would, through text commands such as start, tap,
 * release, touch, continue, pause and resume, stepping frames with Host.Frames and checking the
 * Host.Status line or the game's singletons directly. Each test runs against a fresh boot, so
 * every check starts at the main menu with nothing saved. The tests share static singletons such
 * as RunnerControl, GameControl and RoadMgr, and the assembly turns off parallel test runs, so
 * they execute one after another. Private helpers find the runner's state, step frames until a
 * state is reached, and count reward road pieces.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The game's flow, built and played by the example's own code.
/// </summary>
public class GameFlowTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this wipes PlayerPrefs, makes GameData reload
    /// on next use, and boots to the main menu before each test body.
    /// </summary>
    public GameFlowTests()
    {
        Fresh.Game();
    }

    /// <summary>
    /// These are properties rather than cached fields, so they read through the singleton each time
    /// and still work after a death restart or a scene load.
    /// </summary>
    static RunnerControl Runner => RunnerControl.Instance;

    static Rigidbody Body => Runner.GetComponent<Rigidbody>();

    static State Current => Runner.SM.CurState;

    static GameWindow Window => GameControl.Instance.gameWindow;

    /// <summary>
    /// Steps one frame at a time, stopping as soon as the current state is T, for at most 300
    /// frames. If FallState appears after 12 frames, the loop stops there. If T never appears, the
    /// assert fails the test.
    /// </summary>
    static void FramesUntil<T>() where T : State
    {
        for (int i = 0; i < 300 && !(Current is T); i++)
            Host.Frames(1);
        Assert.IsType<T>(Current);
    }

    [Fact]
    public void Boot_LoadsGameSceneWithMainWindowMusicAndIdleRunner()
    {
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        // Expects (0, -140, 0), which the game sets at boot in place of Unity's default gravity.
        Assert.Equal(Vector3.down * 140, Physics.gravity);
        Assert.True(UIMount.Instance.MainSound.activeSelf);
        // Uses StartsWith because the status line goes on past eaten=0.
        Assert.StartsWith("scene=GameScene window=MainWindow state=IdleState colour=Blue eaten=0", Host.Status());
    }

    [Fact]
    public void Start_HidesLogoBuildsRoadAndRuns()
    {
        Host.Command("start");

        Assert.False(MainWindow.Instance.Logo.activeSelf);
        Assert.False(UIMount.Instance.MainSound.activeSelf);
        // The whole line is compared, so this also requires time to read 0.03 straight after the
        // start command.
        Assert.Equal("scene=GameScene window=GameWindow state=RunState colour=Blue eaten=0 time=0.03 playing=True paused=False", Host.Status());
        Assert.Equal("Road1", RoadMgr.Instance.curRoad.name);
        Host.Frames(30);
        Assert.InRange(Runner.transform.position.x, 20, 30);
    }

    [Fact]
    public void Jump_TwiceNotThrice_ReleaseEndsLift_FallThenLandingAllowsJumping()
    {
        Host.Command("start");
        Host.Command("tap");
        Host.Command("tap");
        // Records the upward speed after the second tap. The third tap must not count as a jump or
        // change this speed, which is compared to 2 decimal places.
        float lift = Body.velocity.y;
        Host.Command("tap");
        Assert.Equal(2, JumpState.jumpCount);
        Assert.Equal("Jump2", Runner.animator.lastTrigger);
        Assert.Equal(lift, Body.velocity.y, 2);

        Host.Command("release");
        Host.Frames(2);
        // Letting go must take more than 5 units off the upward speed within two frames.
        Assert.True(Body.velocity.y < lift - 5);

        // Falling must come after the jump, then landing must put the runner back in RunState at
        // exactly y = 0. The final tap checks that landing allows jumping again.
        FramesUntil<FallState>();
        Assert.IsType<JumpState>(Runner.SM.LastState);
        FramesUntil<RunState>();
        Assert.Equal(0, Runner.transform.position.y);
        Host.Command("tap");
        Assert.IsType<JumpState>(Current);
    }

    [Fact]
    public void Jump_ThirdAllowedWithTgdbx()
    {
        // Setting Tgdbx to 1 before start lets three of the four taps count.
        GameData.Instance.SetInt("Tgdbx", 1);
        Host.Command("start");
        Host.Command("tap");
        Host.Command("tap");
        Host.Command("tap");
        Host.Command("tap");
        Assert.Equal(3, JumpState.jumpCount);
    }

    [Fact]
    public void OwnColourEatenAndTrailing_WallSwapsColour()
    {
        Host.Command("start");
        // The runner starts Blue, so BlueProp is eaten. The wall turns it Red, which makes RedProp
        // edible rather than deadly.
        Host.Command("touch BlueProp");
        Host.Command("touch Wall");
        Assert.Equal(ItemColor.Red, Runner.runnerColor);
        Host.Command("touch RedProp");

        Assert.Equal(2, Window.eatPropCount);
        Assert.Equal(new[] { "BlueProp", "RedProp" }, Runner.listProps.Select(p => p.name));
        // Eaten props trail behind. The second one sits 2 units behind the runner in x, checked to
        // 3 decimal places.
        Assert.Equal(Runner.transform.position.x - 2, Runner.listProps[1].transform.position.x, 3);
        Host.Command("touch Wall");
        Assert.Equal(ItemColor.Blue, Runner.runnerColor);
    }

    [Fact]
    public void OtherColourKills()
    {
        Host.Command("start");
        // Without a wall first, the runner is still Blue, so RedProp kills it: nothing is counted
        // and play stops.
        Host.Command("touch RedProp");
        Assert.IsType<DieState>(Current);
        Assert.Equal(0, Window.eatPropCount);
        Assert.False(GameControl.Instance.isPlaying);
    }

    [Theory]
    [InlineData("Door")]
    [InlineData("Hammer")]
    public void Hazard_KillsOnTouch(string hazard)
    {
        Host.Command("start");
        Host.Command("touch " + hazard);
        Assert.IsType<DieState>(Current);
    }

    [Fact]
    public void MovingParts_HoldUntilTheRunnerIsNear()
    {
        Host.Command("start");
        Transform door = GameObject.Find("Door").transform;
        Transform dropDoor = GameObject.Find("DropDoorBody").transform;
        Transform mover = GameObject.Find("Mover").transform;
        Animator downDoor = GameObject.Find("DownDoor").GetComponent<Animator>();
        // After 5 frames with the runner far away, each part is still at its resting value.
        Host.Frames(5);
        Assert.Equal(-5, door.localPosition.z);
        Assert.Equal(0, dropDoor.localPosition.y);
        Assert.Equal(260, mover.position.x);
        Assert.False(downDoor.enabled);

        // Moving the runner to x = 116 must start the door. Moving it to x = 230 must start the
        // drop door, the mover and the DownDoor animator.
        Runner.transform.position = new Vector3(116, 0, 0);
        Host.Frames(10);
        Assert.InRange(door.localPosition.z, -4.5f, -1);
        Runner.transform.position = new Vector3(230, 0, 0);
        Host.Frames(10);
        Assert.InRange(dropDoor.localPosition.y, 7, 17);
        Assert.True(dropDoor.localScale.y > 1);
        Assert.True(mover.position.x < 259);
        Assert.True(downDoor.enabled);
    }

    [Fact]
    public void Fan_LaunchesTheRunner()
    {
        Host.Command("start");
        Host.Command("touch Fan");
        // The fan sets the upward speed to between 40 and 50 at once, and within 5 frames the
        // runner is above y = 5.
        Assert.InRange(Body.velocity.y, 40, 50);
        Host.Frames(5);
        Assert.True(Runner.transform.position.y > 5);
    }

    [Fact]
    public void RoadClip_MovesTurnsBackAndStopsOnSetRotate()
    {
        Host.Command("start");
        Transform lift = GameObject.Find("Lift").transform;
        // The lift is near y = 2 after 30 frames and going down again after 60. After SetRotate it
        // must not move at all.
        Host.Frames(30);
        Assert.InRange(lift.position.y, 1.5f, 2.5f);
        Host.Frames(30);
        float high = lift.position.y;
        Host.Frames(5);
        Assert.True(lift.position.y < high);

        lift.GetComponent<RoadClip>().SetRotate();
        float stopped = lift.position.y;
        Host.Frames(5);
        Assert.Equal(stopped, lift.position.y);
    }

    [Fact]
    public void Death_AfterTheEffectRestartsOnANewRoad()
    {
        Host.Command("start");
        Host.Command("touch BlueProp");
        Host.Command("touch Wall");
        Host.Frames(30);
        GameObject road = RoadMgr.Instance.curRoad;
        Host.Command("touch Hammer");
        // Dying hides the model and zeroes the velocity. After 35 frames the run restarts, with
        // props, count, time and colour reset.
        Assert.False(Runner.Model.activeSelf);
        Assert.Equal(Vector3.zero, Body.velocity);

        Host.Frames(35);
        Assert.IsType<RunState>(Current);
        Assert.True(Runner.Model.activeSelf);
        // Uses == rather than Assert.Null because Unity's overloaded == reports a destroyed object
        // as null.
        Assert.True(road == null);
        Assert.NotNull(RoadMgr.Instance.curRoad);
        Assert.Empty(Runner.listProps);
        Assert.Equal(0, Window.eatPropCount);
        Assert.InRange(Window.curTime, 0, 0.5f);
        Assert.Equal(ItemColor.Blue, Runner.runnerColor);
        Assert.True(GameControl.Instance.isPlaying);
    }

    [Theory]
    [InlineData(true, 1, 3)]
    [InlineData(true, 100, 2)]
    [InlineData(false, 100, 1)]
    public void Pass_StarsSavedAndReadBack(bool collectAll, float time, int stars)
    {
        Host.Command("start");
        if (collectAll)
        {
            Host.Command("touch BlueProp");
            Host.Command("touch Wall");
            Host.Command("touch RedProp");
        }
        // Sets the clock directly so the star count depends on the chosen time, not on frames
        // played.
        Window.curTime = time;
        string printed = Host.Command("touch Finish");

        Assert.IsType<RewardState>(Current);
        Assert.Contains("window=GameWindow+ResultWindow", printed);
        Assert.Contains("saved level 1: pass=True stars=" + stars, printed);
        // Reads the stars back through LevelConfig, which shows the result was stored, not only
        // printed.
        Assert.Equal(stars, Resources.Load<LevelConfig>("LevelConfig").GetInfo(1).Star);
    }

    [Fact]
    public void RewardRun_NextRoadsCoinAndStoneBackToGameScene()
    {
        Host.Command("start");
        Host.Command("touch Finish");
        Host.Command("continue");
        // The scene is still GameScene after 20 frames and RewardScene after 10 more, so the
        // switch is delayed.
        Host.Frames(20);
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Host.Frames(10);
        Assert.Equal("RewardScene", SceneManager.GetActiveScene().name);
        Assert.Contains("window=GameWindow+RewardWindow", Host.Status());
        Assert.Equal(-500, RoadMgr.Instance.curRoad.transform.position.y);
        Assert.Equal(2, RewardPieces());
        Transform stone = RoadMgr.Instance.gameObject.GetComponentInChildren<ObstacleStone>().transform;
        // The stone rests on its road: its local y is half its height, so its base is at local y =
        // 0.
        Assert.Equal(stone.localScale.y / 2, stone.localPosition.y);

        Host.Command("touch NextRoad");
        Host.Command("touch NextRoad");
        Host.Command("touch NextRoad");
        Assert.Equal(4, RewardPieces());

        Host.Command("touch Coin");
        AudioSource sound = SoundManager.Instance.GetComponent<AudioSource>();
        Assert.Equal("EatCoin", sound.clip.name);
        Assert.True(sound.isPlaying);

        SnakeHead snake = SnakeHead.Instance;
        float x = snake.transform.position.x;
        Host.Frames(3);
        // The snake moves 5 units in x over three frames.
        Assert.Equal(x + 5, snake.transform.position.x, 3);
        Host.Command("touch Stone");
        // Touching the stone ends the reward run and returns to GameScene within the same command.
        Assert.True(snake.isRewardEnd);
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RewardRoads_EveryPrefabButTheFirstCanFollow()
    {
        // Runs without start. Forty generated roads give both prefab names room to appear. The set
        // of names must be exactly these two, sorted before comparing.
        Transform roads = RoadMgr.Instance.transform;
        RoadMgr.Instance.EnterReward();
        var names = new HashSet<string>();
        for (int i = 0; i < 40; i++)
        {
            RoadMgr.Instance.GenerateNextRoad();
            names.Add(roads.GetChild(roads.childCount - 1).gameObject.name);
        }
        Assert.Equal(new[] { "RewardRoad1", "RewardRoad2" }, names.OrderBy(n => n));
    }

    static int RewardPieces()
    {
        Transform roads = RoadMgr.Instance.transform;
        // Counts only direct children of RoadMgr that carry a RewardRoadClip, because GetChild
        // does not reach deeper levels.
        return Enumerable.Range(0, roads.childCount).Count(i => roads.GetChild(i).GetComponent<RewardRoadClip>() != null);
    }

    [Fact]
    public void Pause_StopsTimeAndPlay_ResumeGoesOn()
    {
        Host.Command("start");
        // While paused, neither position nor time may change over 10 frames. After resume, both
        // must increase.
        Host.Command("pause");
        float x = Runner.transform.position.x;
        float time = Window.curTime;
        Host.Frames(10);
        Assert.Equal(x, Runner.transform.position.x);
        Assert.Equal(time, Window.curTime);
        Assert.EndsWith("paused=True", Host.Status());

        Host.Command("resume");
        Host.Frames(5);
        Assert.True(Runner.transform.position.x > x);
        Assert.True(Window.curTime > time);
    }
}
