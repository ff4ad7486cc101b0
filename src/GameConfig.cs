/*
 * Holds movement, jump, gravity and reward tuning values that can be edited in the inspector. They
 * are read through the static Instance, which survives scene loads and is cleared when the object
 * is destroyed.
 */
using UnityEngine;

public class GameConfig : MonoBehaviour {
    public static GameConfig Instance = null;

    public float rewardTime = 0;
    public float gravity = 140f;
    public float curMoveSpeed = 20f;
    public float moveSpeed = 25f;
    public float bodySpace = 1f;
    public float jumpHeight = 5f;
    public float maxJumpTime = 0.4f;
    public float rewardSpeed = 50f;
    public float rewardDis = 10f;

    void Awake () {
        Instance = this;
    }
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy ()
    {
        Instance = null;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
