/*
 * Idle state that can always be entered: entry triggers the Idle animation, turns gravity off,
 * stops the body and faces it at 160 degrees yaw.
 */
using UnityEngine;

public class IdleState : State
{
    public override bool CheckState(State lastState)
    {
        return true;
    }


    public override void OnEnter(object param = null)
    {
        RunnerControl.Instance.animator.SetTrigger("Idle");
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        transform.rotation = Quaternion.Euler(new Vector3(0, 160));
    }


    public override void OnExit()
    {
    }
}
