/*
 * Extends the reward road once: Player contact spawns the next piece through RoadMgr and destroys
 * this trigger.
 */
using UnityEngine;

public class RewardNextRoadTrigger : MonoBehaviour {
	
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            RoadMgr.Instance.GenerateNextRoad();
            Destroy(gameObject);
        }
    }
}
