/*
 * Wall that switches the color of a Player passing through it by calling
 * RunnerControl.ChangeColor.
 */
using UnityEngine;

public class WallProp : BaseProp
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            other.GetComponent<RunnerControl>().ChangeColor();
        }
    }
}
