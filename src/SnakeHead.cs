using UnityEngine;

/// <summary>
/// The player of the reward run, tagged "Player": runs along +x at rewardSpeed until the run ends.
/// </summary>
public class SnakeHead : MonoBehaviour
{
    public static SnakeHead Instance;

    public bool isRewardEnd;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (!isRewardEnd)
            transform.position += Vector3.right * GameConfig.Instance.rewardSpeed * Time.deltaTime;
    }
}
