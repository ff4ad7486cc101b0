/*
 * Door obstacle: once the runner is within triggerDis along x, the door is lerped from height 18
 * down to 7 and stretched from y scale 1 to 20 over _triggerTime seconds. OnEnable resets the
 * progress and the latch, so a re-enabled object plays again.
 */
using UnityEngine;

public class ObstacleDoor : Obstacle
{
    [SerializeField]
    private Transform door;


    bool _isTrigger;

    [Header("触发距离")]
    [SerializeField]
    private float triggerDis = 40;

    float _curTime;
    float _triggerTime;

    void Update()
    {
        if (_triggerTime <= 0)
        {
          // Worked out once moveSpeed is available: triggerDis 40 with moveSpeed 10 gives
          // 40/10·10/6, about 6.67 s.
          _triggerTime = triggerDis / GameConfig.Instance.moveSpeed * 10f / 6f;
        }
        if (CheckTrigger())
        {
            _curTime += Time.deltaTime;
            // Lerp clamps t at 1, so once _triggerTime has passed the door holds its final pose
            // even though _curTime keeps growing.
            door.localPosition = Vector3.Lerp(new Vector3(0, 18,-1), new Vector3(0, 7,-1), _curTime / _triggerTime);
            door.localScale = Vector3.Lerp(new Vector3(0.73f,1, 4.34f), new Vector3(0.73f, 20, 4.34f), _curTime / _triggerTime);
        }
    }

    /// <summary>
    /// 检测是否触发
    /// </summary>
    private bool CheckTrigger()
    {
        bool reval = true;
        // Once triggered, this always returns true.
        if (!_isTrigger)
        {
            if (Mathf.Abs(RunnerControl.Instance.transform.position.x - transform.position.x) < triggerDis)
            {
                _isTrigger = true;
            }
            else
            {
                reval = false;
            }
        }
        return reval;
    }

    void OnEnable()
    {
        _curTime = 0;
        _isTrigger = false;
    }

}
