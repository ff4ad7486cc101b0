/*
 * Falling state. On entry it hides the smoke and, unless the previous state was JumpState,
 * switches straight back to that previous state. While enabled, Update eases negative x velocity
 * toward zero, and exit shows the smoke again.
 */
using UnityEngine;

public class FallState : State
{
	public override void OnEnter(object param = null)
    {
        enabled = true;
        if (!(RunnerControl.Instance.SM.LastState is JumpState))
        {
            RunnerControl.Instance.SM.ChangeState(RunnerControl.Instance.SM.LastState);
        }
        RunnerControl.Instance.smoke.gameObject.SetActive(false);
    }


    public override void OnExit()
    {
        enabled = false;
        RunnerControl.Instance.smoke.gameObject.SetActive(true);
    }

    private Coroutine fallCoroutine;

    public override bool CheckState(State lastState)
    {
        if (lastState == this)
            return false;
        return true;
    }
    // Update is called once per frame
    void Update ()
    {
        Vector3 vel = RunnerControl.Instance.GetComponent<Rigidbody>().velocity;
        if (vel.x < 0)
        {
            // Example: vel.x = -2 at 60 fps gains about 0.67 per frame and reaches zero in about
            // three frames, with a small overshoot above zero. Positive x is left as it is.
            vel.x += 40 * Time.deltaTime;
        }

        RunnerControl.Instance.GetComponent<Rigidbody>().velocity = vel;

    }
}
