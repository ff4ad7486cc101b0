using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The runner, tagged "Player", with its Rigidbody, Collider and states. Eaten props trail behind
/// it, bodySpace apart.
/// </summary>
public class RunnerControl : MonoBehaviour
{
    public static RunnerControl Instance;

    public StateMachine SM;

    public ItemColor runnerColor = ItemColor.Blue;

    public GameObject Model;

    public Animator animator;

    public ParticleSystem smoke;

    public List<GameObject> listProps = new List<GameObject>();

    private Vector3 startPos;
    private Quaternion startRot;
    private ItemColor startColor;

    void Awake()
    {
        Instance = this;
        SM = new StateMachine(gameObject);
        startPos = transform.position;
        startRot = transform.rotation;
        startColor = runnerColor;
    }

    void Start()
    {
        GameControl.Instance.reStart += reStart;
    }

    void OnDestroy()
    {
        if (GameControl.Instance != null)
            GameControl.Instance.reStart -= reStart;
    }

    /// <summary>
    /// Back to the start, eaten props gone, running again.
    /// </summary>
    public void reStart()
    {
        transform.position = startPos;
        transform.rotation = startRot;
        Model.SetActive(true);
        foreach (GameObject prop in listProps)
            Destroy(prop);
        listProps.Clear();
        runnerColor = startColor;
        SM.ChangeState<RunState>();
        GameControl.Instance.LevelStart();
    }

    public void EatProp(ColorProp prop)
    {
        listProps.Add(prop.gameObject);
        prop.transform.SetParent(transform);
        prop.transform.localPosition = Vector3.left * GameConfig.Instance.bodySpace * listProps.Count;
        GameControl.Instance.gameWindow.eatPropCount++;
    }

    public void Die()
    {
        SM.ChangeState<DieState>();
    }

    public void ChangeColor()
    {
        runnerColor = runnerColor == ItemColor.Blue ? ItemColor.Red : ItemColor.Blue;
    }

    public void HideModel()
    {
        Model.SetActive(false);
    }

    /// <summary>
    /// Shown and idle in front of the main window.
    /// </summary>
    public void myMainWindow()
    {
        Model.SetActive(true);
        SM.ChangeState<IdleState>();
    }

    /// <summary>
    /// Landing.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        SM.ChangeState<RunState>();
    }
}
