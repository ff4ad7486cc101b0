/*
 * Moves itself along local -x at Speed units per second once the runner first comes within
 * triggerDis along x; the latch keeps it moving after that.
 */
using UnityEngine;

public class Prop_04 : MonoBehaviour {

    float translation;
    private bool _isTrigger;

    private bool move;

    [Header("触发距离")]
    [SerializeField]
    private float triggerDis = 100;

    [Header("移动速度")]
    [SerializeField]
    private int Speed = 5;

    // Use this for initialization
    void Start () {
        // The latch is cleared only in Start, not on re-enable.
        _isTrigger = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (CheckTrigger() && move == true)
        {
            // Example: Speed 5 at 60 fps moves about 0.083 units per frame, in the object's own
            // space.
            translation = Time.deltaTime * Speed;
            transform.Translate(-translation, 0, 0);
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
                move = true;
                _isTrigger = true;
            }
            else
            {
                reval = false;
            }
        }
        return reval;
    }
}
