/*
 * Boost pad: on Player contact, each velocity component that points against velAdd is zeroed
 * before velAdd is added.
 */
using UnityEngine;

public class FannerProp : BaseProp
{
    public Vector3 velAdd = Vector3.up * 50;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Vector3 vel = other.GetComponent<Rigidbody>().velocity;
            // Example: vel.y = -12 against velAdd.y = 50 gives a negative product, so y becomes 0
            // + 50; vel.y = 5 keeps its value and becomes 55.
            if (vel.x * velAdd.x < 0)
            {
                vel.x = 0;
            }
            if (vel.y * velAdd.y < 0)
            {
                vel.y = 0;
            }
            if (vel.z * velAdd.z < 0)
            {
                vel.z = 0;
            }
            other.GetComponent<Rigidbody>().velocity = velAdd + vel;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // Draws the boost direction as a 5-unit line.
        Gizmos.DrawLine(transform.position, transform.position + velAdd.normalized * 5);
    }
}
