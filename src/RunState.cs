using UnityEngine;

/// <summary>
/// Running on the ground at moveSpeed; entering it makes jumping possible again.
/// </summary>
public class RunState : State
{
    public override bool CheckState(State lastState)
    {
        return lastState != this;
    }

    public override void OnEnter(object param = null)
    {
        enabled = true;
        JumpState.jumpCount = 0;
        GetComponent<Rigidbody>().useGravity = true;
    }

    public override void OnExit()
    {
        enabled = false;
    }

    void Update()
    {
        Vector3 vel = GetComponent<Rigidbody>().velocity;
        vel.x = GameConfig.Instance.moveSpeed;
        GetComponent<Rigidbody>().velocity = vel;
    }
}
