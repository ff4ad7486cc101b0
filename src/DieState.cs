/*
 * Death state: entry plays the die sound and effect, hides the runner model, stops its body, turns
 * gravity off and ends play.
 */
using UnityEngine;

public class DieState : State
{
    [SerializeField]
    GameObject dieFX;
    public override bool CheckState(State lastState)
    {
        // Returns false only when lastState is this state itself.
        if (lastState == this)
            return false;
        return true;
    }


    public override void OnEnter(object param = null)
    {
        enabled = true;
        SoundManager.Instance.PlayAudio(AudioId.DieAudio);
        dieFX.SetActive(true);
        RunnerControl.Instance.HideModel();
        RunnerControl.Instance.GetComponent<Rigidbody>().velocity = Vector3.zero;
        RunnerControl.Instance.GetComponent<Rigidbody>().useGravity = false;

        GameControl.Instance.PassFail();
        // The restart runs from the effect's hideCB, not here; reStart is null-checked because the
        // delegate may have no subscribers.
        dieFX.GetComponent<ParticleAutoDes>().hideCB = () =>
        {
            if (GameControl.Instance.reStart != null)
                GameControl.Instance.reStart();
        };
    }


    public override void OnExit()
    {
        enabled = false;
    }
}
