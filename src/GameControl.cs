/*
 * Central game-flow singleton kept across scene loads. Start loads GameScene and mounts the main
 * window. PlayGame mounts the game window and fires reStart, and RoadMgr subscribes to reStart to
 * rebuild the level. While isPlaying is set, mouse input drives the jump states. PassLevel puts
 * the runner into RewardState, saves the results and waits for ResultTimeComplete; EnterReward
 * then loads RewardScene. RewardEnd reloads GameScene and then calls rewardEndFunc.
 */
using UnityEngine;
using System.Collections;

using System;

public class GameControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; the most recently awakened instance wins.
    /// </summary>
    public static GameControl Instance;

    /// <summary>
    /// Multicast restart hook; RoadMgr adds its reStart here, so firing it rebuilds the current
    /// level road.
    /// </summary>
    public System.Action reStart;

    [HideInInspector]
    public GameWindow gameWindow;

    public bool isPlaying;

    private bool resultTimeComplete;

    public System.Action rewardEndFunc;

    void Awake()
    {
        Instance = this;
    }


	void Start()
    {
        // Persisting matters because LoadScene runs as a coroutine on this object; if the object
        // were destroyed by the scene load, the callback would never run.
        DontDestroyOnLoad(gameObject);

        StartCoroutine(LoadScene("GameScene", ()=>
        {
            // JumpState's takeoff formula uses the same GameConfig gravity, so jump heights match
            // the physics.
            Physics.gravity = Vector3.down * GameConfig.Instance.gravity;
            UIMount.Instance.MountWindow(WindowId.MainWindow);
            UIMount.Instance.MainSound.SetActive(true);

            if(RunnerControl.Instance != null)
            {
                RunnerControl.Instance.myMainWindow();
            }
        }));
            

    }

	void Update ()
    {
        UpdateInput();
	}

    void OnDestroy()
    {
        Instance = null;
    }

    public void PlayGame()
    {
        MainWindow.Instance.Logo.gameObject.SetActive(false);
        RunnerControl.Instance.gameObject.SetActive(true);

        UIMount.Instance.MountWindow(WindowId.GameWindow);
        UIMount.Instance.MainSound.SetActive(false);

        if(RunnerControl.Instance != null)
        {
            var posX = RunnerControl.Instance.Model.transform.localPosition.x;
            var posZ = RunnerControl.Instance.Model.transform.localPosition.z;
            RunnerControl.Instance.Model.transform.localPosition = new Vector3(posX, 0, posZ);
        }
        

        if (reStart != null)
            reStart();

        // Setting Pause to false restores timeScale to 1.
        Pause = false;
    }

    public void PassFail()
    {
        isPlaying = false;
    }

    public void LevelStart()
    {
        isPlaying = true;
    }

    public void PassLevel()
    {
        isPlaying = false;
        resultTimeComplete = false;
        // The runner enters RewardState before its gravity is turned off and its velocity is
        // zeroed.
        RunnerControl.Instance.SM.ChangeState<RewardState>();

        RunnerControl.Instance.GetComponent<Rigidbody>().useGravity = false;
        RunnerControl.Instance.GetComponent<Rigidbody>().velocity = Vector3.zero;

        SaveLevelInfo();
        UIMount.Instance.MountWindow(WindowId.ResultWindow, gameWindow);   
        UIMount.Instance.MainSound.SetActive(true);
        StartCoroutine(EnterReward());
    }

    /// <summary>
    /// The result window's button: the reward run may begin.
    /// </summary>
    public void ResultTimeComplete()
    {
        resultTimeComplete = true;
    }


    IEnumerator EnterReward()
    {
        // The reward starts at least one second after the level is passed, even if the result
        // button was pressed earlier.
        yield return new WaitForSeconds(1);

        // Polls once per frame until ResultTimeComplete sets the flag.
        while (!resultTimeComplete)
            yield return null;
        RoadMgr.Instance.HideRoad();
        RoadMgr.Instance.EnterReward();
        UIMount.Instance.MountWindow(WindowId.RewardWindow, gameWindow);
        StartCoroutine(LoadScene("RewardScene"));
    }

    public void RewardEnd()
    {
        SnakeHead.Instance.isRewardEnd = true;
        StartCoroutine(LoadScene("GameScene", rewardEndFunc));
    }

    IEnumerator LoadScene(string scene_name, System.Action cb = null)
    {
        // Yields until the async load finishes, so cb runs with the new scene loaded.
        yield return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scene_name);
        if (cb != null)
        {
            cb();
        }
    }

    private void SaveLevelInfo()
    {
        // Level info is keyed by curLevel + 1, while RoadMgr.roadList is indexed by curLevel.
        LevelInfo info = ConfigList.Instance.levelConfig.GetInfo(RoadMgr.Instance.curLevel + 1);
        info.Pass = true;
        // Stars range from 1 to 3: one for passing, one if eatPropCount reaches the road's
        // CollectCount, and one if curTime is within PassTime. Example: 8 of 10 props collected at
        // 40 s against a 45 s target gives 2 stars.
        int star = 1;

        if (gameWindow.eatPropCount >= RoadMgr.Instance.curRoad.GetComponent<Road>().CollectCount)
        {
            star += 1;
        }
        if (gameWindow.curTime <= info.PassTime)
        {
            star += 1;
        }
        info.Time = gameWindow.curTime;
        info.Star = star;
        info.CollectNum = gameWindow.eatPropCount;

        if (RunnerControl.Instance != null && RunnerControl.Instance.listProps != null)
        {
            if (info.collectColors == null)
                info.collectColors = new System.Collections.Generic.List<ItemColor>();

            // The color list is rebuilt on each pass from the ColorProp found on or under each
            // collected item; items with none are skipped.
            info.collectColors.Clear();
            foreach (var item in RunnerControl.Instance.listProps)
            {
                var p = item.GetComponentInChildren<ColorProp>();
                if (p != null)
                {
                    info.collectColors.Add(p.color);
                }
            }
        }

        ConfigList.Instance.levelConfig.SetInfo(RoadMgr.Instance.curLevel + 1, info);
    }

    public bool Pause
    {
        get
        {
            // Reads as paused when timeScale is below 0.5, which matches the 0 and 1 values the
            // setter writes.
            return Time.timeScale < 0.5f;
        }
        set
        {
            Time.timeScale = value == true ? 0 : 1;
        }
    }

    private void UpdateInput()
    {
        if (isPlaying)
        {
            // A press asks for JumpState, and the state machine's CheckState may refuse it; a
            // release calls JumpEnd to stop the held-jump lift.
            if (Input.GetMouseButtonDown(0))
                RunnerControl.Instance.SM.ChangeState<JumpState>();
            if (Input.GetMouseButtonUp(0))
                RunnerControl.Instance.GetComponent<JumpState>().JumpEnd();
        }
    }
}
