using UnityEngine;

/// <summary>
/// The window while playing: props eaten and time played, both cleared at every restart.
/// </summary>
public class GameWindow : MonoBehaviour
{
    public int eatPropCount;

    public float curTime;

    void Awake()
    {
        GameControl.Instance.gameWindow = this;
        GameControl.Instance.reStart += reStart;
    }

    void Update()
    {
        if (GameControl.Instance.isPlaying)
            curTime += Time.deltaTime;
    }

    void reStart()
    {
        eatPropCount = 0;
        curTime = 0;
    }
}
