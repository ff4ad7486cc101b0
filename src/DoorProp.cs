/*
 * Deadly door that starts closing once the runner is within triggerDis and kills the Player on
 * contact. Update measures the distance each frame, and the trigger flag makes sure the Move
 * coroutine starts only once.
 */
using UnityEngine;
using System.Collections;

public class DoorProp : BaseProp
{
    bool trigger = false;

    [Header("触发距离")]
    [SerializeField]
    private float triggerDis = 10;

    [Header("关闭时间")]
    [SerializeField]
    private float durTime = 1;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            other.GetComponent<RunnerControl>().Die();
        }
    }

    void Update()
    {
        if (Vector3.Distance(RunnerControl.Instance.transform.position, transform.position) < triggerDis && !trigger)
        {
            trigger = true;
            StartCoroutine(Move());
        }
    }

    IEnumerator Move()
    {
        // The speed is chosen so local z reaches about 0 after durTime. For example, z = 5 with
        // durTime 1 gives -5 per second.
        float speed = -transform.localPosition.z / durTime;
        float curTime = 0;
        while (curTime < durTime)
        {
            curTime += Time.deltaTime;
            transform.localPosition += speed * Vector3.forward * Time.deltaTime;
            yield return null;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // The gizmo shows triggerDis as a box reaching to the left of the door, but the real check
        // is a 3D distance.
        Gizmos.DrawWireCube(transform.position + Vector3.left * triggerDis / 2, new Vector3(triggerDis, 1, 2));
    }
}
