/*
 * Road piece that can move back and forth: Update moves it up and down, or along world x, at
 * moveSpeed, and reverses each time it has gone moveDis from its last turning point. SetRotate
 * stops this motion and gives the piece a Rigidbody that can only spin about z. SetUpDownMode
 * freezes an existing body completely.
 */
using UnityEngine;

public class RoadClip : MonoBehaviour {

    public RoadType roadType;

    public RoadClipType type;

    [HideInInspector]
    public bool moveEnable = true; 

    /// <summary>
    /// float.MinValue marks a value as unset; Move does nothing until both moveSpeed and moveDis
    /// are set above it.
    /// </summary>
    [HideInInspector]
    public float moveSpeed = float.MinValue;

    [HideInInspector]
    public float moveDis = float.MinValue;

    private int moveDir = 1;

    private Vector3 startPos;

	// Use this for initialization
	void Start () {
        startPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        if (moveEnable)
            Move();
	}

    void Move()
    {
        if (moveSpeed > float.MinValue && moveDis > float.MinValue)
        {
            // Example: moveDis 4 at speed 2 reverses after about 2 s; startPos then moves to the
            // current point, so each leg is measured from the last turn and can overrun by one
            // frame's step.
            if (Vector3.Distance(startPos, transform.position) >= moveDis)
            {
                moveDir *= -1;
                startPos = transform.position;
            }
            if (type == RoadClipType.UpDownMove)
            {
                transform.position += Vector3.up * moveDir * moveSpeed * Time.deltaTime;
            }
            else if (type == RoadClipType.FowardBackMove)
            {
                transform.position += Vector3.right * moveDir * moveSpeed * Time.deltaTime;
            }
        }
    }

    public void SetRotate()
    {
        moveEnable = false;
        var rig = GetComponent<Rigidbody>();
        if (rig == null)
            rig = gameObject.AddComponent<Rigidbody>();
        rig.angularDrag = 15;
        // Position and x and y rotation are frozen, so the piece can only spin about z, and
        // angularDrag 15 damps that spin.
        rig.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
    }

    public void SetUpDownMode()
    {
        var rig = GetComponent<Rigidbody>();
        // Only changes a body that already exists; it never adds one.
        if (rig != null)
        {
            rig.angularDrag = 10;
            rig.constraints = RigidbodyConstraints.FreezeAll;
        }
    }
}
