using UnityEngine;

/// <summary>
/// The runner's current state. A change happens only when the target's CheckState allows it;
/// LastState is set before the target's OnEnter runs.
/// </summary>
public class StateMachine
{
    private GameObject owner;

    public State CurState;

    public State LastState;

    public StateMachine(GameObject owner)
    {
        this.owner = owner;
    }

    public void ChangeState<T>() where T : State
    {
        ChangeState(owner.GetComponent<T>());
    }

    public void ChangeState(State state)
    {
        if (!state.CheckState(CurState))
            return;
        LastState = CurState;
        if (CurState != null)
            CurState.OnExit();
        CurState = state;
        state.OnEnter();
    }
}
