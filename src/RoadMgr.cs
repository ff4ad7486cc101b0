/*
 * Persistent manager for level roads and the reward road. Its reStart, subscribed to
 * GameControl.reStart, replaces curRoad with a fresh copy of roadList[curLevel] and removes all
 * reward pieces. EnterReward resets rewardIndex and spawns two pieces, and each
 * RewardNextRoadTrigger contact adds one more. Pieces are placed end to end along x, and the queue
 * keeps at most four.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class RoadMgr : MonoBehaviour
{

    [SerializeField]
    private List<GameObject> roadList;

    [SerializeField]
    private List<GameObject> rewardRoadList;

    [HideInInspector]
    public GameObject curRoad;

    public static RoadMgr Instance;

    private int rewardIndex = 0;

    private Queue<GameObject> rewardRoads;

    [HideInInspector]
    public int curLevel = 0;

    void Awake()
    {
        Instance = this;
    }

    public int RoadCount
    {
        get { return roadList.Count; }
    }

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        // Relies on GameControl.Instance having been set in its Awake before this Start runs.
        GameControl.Instance.reStart += reStart;
    }

    public void EnterReward()
    {
        rewardIndex = 0;
        GenerateNextRoad();
        GenerateNextRoad();
    }

    public void HideRoad()
    {
        // The level road is moved 500 units down instead of being destroyed; reStart destroys it
        // later.
        curRoad.transform.position = Vector3.down * 500;
    }

    public void GenerateNextRoad()
    {
        GameObject road = null;
        // Index 0 always makes the first prefab at its own position. Later pieces pick from
        // indices 1 to Count-1; Random.Range's int upper bound is excluded.
        if (rewardIndex == 0)
        {
            road = Instantiate(rewardRoadList[rewardIndex]);
            road.transform.SetParent(transform);
        }
        else
        {
            road = Instantiate(rewardRoadList[Random.Range(1, rewardRoadList.Count)]);
            road.transform.SetParent(transform);
            var pos = road.transform.localPosition;
            // The queue's last element is the newest piece, which the new piece is attached to.
            var lastRoad = rewardRoads.ElementAt(rewardRoads.Count - 1);
            // Example: the last piece at x 100 with Length 300 and a new piece with Length 200
            // give 100 + 150 + 100 = 350. y and z come from the local position but are written as
            // the world position.
            pos.x = lastRoad.transform.position.x + lastRoad.GetComponent<RewardRoadClip>().Length / 2 + road.GetComponent<RewardRoadClip>().Length / 2;
            road.transform.position = pos;
        }
        // The queue is created lazily; the index-0 branch above does not read it.
        if (rewardRoads == null)
            rewardRoads = new Queue<GameObject>();
        rewardRoads.Enqueue(road);
        rewardIndex++;
        // Adding a fifth piece destroys the oldest, so at most four stay alive.
        if (rewardRoads.Count > 4)
        {
            Destroy(rewardRoads.Dequeue());
        }
    }

    public void reStart()
    {
        if (curRoad != null)
        {
            GameObject.Destroy(curRoad);
        }
        // curLevel must be within roadList; the Instantiate call does not check it.
        curRoad = Instantiate(roadList[curLevel]);
        curRoad.transform.parent = transform;
        curRoad.transform.position = Vector3.zero;
        curRoad.SetActive(true);
        while (rewardRoads != null && rewardRoads.Count > 0)
        {
            Destroy(rewardRoads.Dequeue());
        }
    }

}
