/*
 * Obstacle that kills the Player when it enters the hammer's trigger.
 */
using UnityEngine;

public class ObstacleHammer : Obstacle
{
    void Start()
    {

    }

    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            other.GetComponent<RunnerControl>().Die();
        }
    }
}
