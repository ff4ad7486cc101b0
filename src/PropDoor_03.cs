/*
 * Door pair whose Animators stay disabled until the runner first comes within triggerDis along x,
 * and are then enabled once. Update polls CheckTrigger each frame, and after the latch is set the
 * check does nothing more.
 */
using UnityEngine;

public class PropDoor_03 : MonoBehaviour {

    [SerializeField]
    private Animator Door;

    private bool _isTrigger;

    [Header("触发距离")]
    [SerializeField]
    private float triggerDis = 20;

    [SerializeField]
    private GameObject DownDoor;

    [SerializeField]
    private GameObject UpDoor;

    void OnEnable()
    {
        // Resets the latch, so a re-enabled object waits for the runner again.
        _isTrigger = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (CheckTrigger())
        {
        }
    }

    /// <summary>
    /// 检测是否触发
    /// </summary>
    private bool CheckTrigger()
    {
        bool reval = true;
        if (!_isTrigger)
        {
            if (Mathf.Abs(RunnerControl.Instance.transform.position.x - transform.position.x) < triggerDis)
            {
                // Only doors active in the hierarchy are touched, and each one's own Animator is
                // used.
                if (DownDoor.activeInHierarchy)
                {
                    DownDoor.GetComponent<Animator>().enabled=true;
                }

                if (UpDoor.activeInHierarchy)
                {
                    UpDoor.GetComponent<Animator>().enabled = true;
                }
                // Latched: later calls skip the distance test and leave the animators as they are.
                _isTrigger = true;
            }
            else
            {
                // While the runner is out of range, the animators are switched off each frame,
                // which holds the doors still.
                if (DownDoor.activeInHierarchy)
                {
                    DownDoor.GetComponent<Animator>().enabled = false;
                }

                if (UpDoor.activeInHierarchy)
                {
                    UpDoor.GetComponent<Animator>().enabled = false;
                }
                reval = false;
            }
        }
        return reval;
    }
}
