/*
 * Runner jump state, entered on mouse press. Each entry increments jumpCount, sets the upward
 * speed that reaches jumpHeight, and starts a coroutine that cancels gravity for up to
 * maxJumpTime; JumpEnd stops that coroutine early. CheckState allows two jumps, or three when the
 * stored Tgdbx value is 1. Update steers x speed toward moveSpeed and switches to FallState once
 * the vertical speed turns negative.
 */
using UnityEngine;
using System.Collections;

public class JumpState : State
{
    private Coroutine jumpCoroutine;

    /// <summary>
    /// Static, so it is shared by all instances; it grows on every entry, and nothing in this class
    /// resets it.
    /// </summary>
    public static int jumpCount = 0;

    public override void OnEnter(object param = null)
    {
        // On an inactive object entry returns before jumpCount is incremented and before the state
        // is enabled.
        if (!gameObject.activeSelf)
        {
            return;
        }
        enabled = true;

        jumpCount++;

        Vector3 vel = RunnerControl.Instance.GetComponent<Rigidbody>().velocity;
        // Uses v = sqrt(2·g·h): with g 30 and h 3, v is about 13.4, which rises h when
        // Physics.gravity has magnitude g, as GameControl sets it.
        vel.y = Mathf.Sqrt(2f * GameConfig.Instance.gravity * GameConfig.Instance.jumpHeight);

        // Jump 1 triggers Jump1, jumps 2 and 3 trigger Jump2, and higher counts trigger no
        // animation.
        if (jumpCount == 1)
        {
            RunnerControl.Instance.animator.SetTrigger("Jump1");
        }
        else if (jumpCount == 2 || jumpCount == 3)
        {
            RunnerControl.Instance.animator.SetTrigger("Jump2");
        }
        RunnerControl.Instance.GetComponent<Rigidbody>().velocity = vel;
        jumpCoroutine = StartCoroutine(DurationTime());

        ParticleSystem.MainModule mm = RunnerControl.Instance.smoke.main;

        // Smoke particles are smaller while jumping; OnExit sets them back to 2 to 8.
        mm.startSize = new ParticleSystem.MinMaxCurve(2, 4);

        SoundManager.Instance.PlayAudio(AudioId.JumpAudio, false);
    }


    public override void OnExit()
    {
        if (jumpCoroutine != null)
        {
            StopCoroutine(jumpCoroutine);
            jumpCoroutine = null;
        }
        ParticleSystem.MainModule mm = RunnerControl.Instance.smoke.main;

        mm.startSize = new ParticleSystem.MinMaxCurve(2, 8);

        enabled = false;
    }

    public void JumpEnd()
    {
        if (jumpCoroutine != null)
        {
            StopCoroutine(jumpCoroutine);
            jumpCoroutine = null;
        }
    }

    public override bool CheckState(State lastState)
    {
        var max = 2;
        if (GameData.Instance.GetInt("Tgdbx", 0) == 1)
        {
            max = 3;
        }

        // Example: with max 2, a count of 2 refuses the jump; with Tgdbx set to 1, the third jump
        // is allowed.
        if (jumpCount >= max)
        {
            return false;
        }
        return true;
    }

    IEnumerator DurationTime()
    {
        float curTime = 0;
        while (curTime <= GameConfig.Instance.maxJumpTime)
        {
            curTime += Time.deltaTime;
            Vector3 vel = RunnerControl.Instance.GetComponent<Rigidbody>().velocity;
            // Adding |g|·dt each frame cancels gravity, so the upward speed holds for as long as
            // the coroutine runs.
            vel.y += Mathf.Abs(Physics.gravity.y) * Time.deltaTime;
            RunnerControl.Instance.GetComponent<Rigidbody>().velocity = vel;
            yield return null;
        }
    }

    void Update()
    {
        Vector3 vel = RunnerControl.Instance.GetComponent<Rigidbody>().velocity;

        // Negative x is clamped to 0, then x speeds up by 20 per second up to moveSpeed, or slows
        // by 10 per second when above it.
        if (vel.x < 0)
        {
            vel.x = 0;
        }
        if (vel.x < GameConfig.Instance.moveSpeed)
        {
            vel.x += 20 * Time.deltaTime;
        }
        else if (vel.x > GameConfig.Instance.moveSpeed)
        {
            vel.x -= 10 * Time.deltaTime;
        }

        // Falling hands over to FallState; its OnEnter sees JumpState as the last state and stays
        // in the fall.
        if(vel.y < 0)
        {
            RunnerControl.Instance.SM.ChangeState<FallState>();
        }

        RunnerControl.Instance.GetComponent<Rigidbody>().velocity = vel;

    }
}
