/// <summary>
/// The runner's state after the finish line.
/// </summary>
public class RewardState : State
{
    public override bool CheckState(State lastState)
    {
        return lastState != this;
    }

    public override void OnEnter(object param = null)
    {
        enabled = true;
    }

    public override void OnExit()
    {
        enabled = false;
    }
}
