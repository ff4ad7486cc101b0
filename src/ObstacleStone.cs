using UnityEngine;

/// <summary>
/// Stone that is scaled down the higher it sits on screen and ends the reward run on contact.
/// </summary>
public class ObstacleStone : Obstacle
{
    void Start()
    {
        Vector3 p = Camera.main.WorldToScreenPoint(transform.position);
        // Example: a stone at 25% of screen height keeps 75% of its x/z size; at the top of the
        // screen it reaches about 0.
        Vector3 s = transform.localScale * (1 - p.y / Screen.height);
        transform.localScale = new Vector3(s.x, transform.localScale.y, s.z);
        Vector3 pos = transform.localPosition;
        // The y scale is kept, so the stone's base goes to y=0 when the mesh is one unit tall.
        transform.localPosition = new Vector3(pos.x, transform.localScale.y / 2, pos.z);
    }

    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        // Ends the reward run whatever collider enters, not just the player.
        GameControl.Instance.RewardEnd();
    }
}
