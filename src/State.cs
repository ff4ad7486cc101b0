using UnityEngine;

/// <summary>
/// A state of the runner: a component on it that the StateMachine enters and leaves.
/// </summary>
public abstract class State : MonoBehaviour
{
    /// <summary>
    /// Whether this state may follow lastState.
    /// </summary>
    public abstract bool CheckState(State lastState);

    public abstract void OnEnter(object param = null);

    public abstract void OnExit();
}
