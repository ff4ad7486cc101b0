/*
 * Gives a reward road piece's length along x, which RoadMgr uses to place pieces end to end.
 */
using UnityEngine;

public class RewardRoadClip : MonoBehaviour
{
    public float Length = 300;
}
