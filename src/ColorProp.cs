/*
 * Color-matched pickup: a Player whose runnerColor equals color collects it through EatProp, and
 * any other Player dies.
 */
using UnityEngine;

public class ColorProp : BaseProp
{
    public ItemColor color;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (color == other.GetComponent<RunnerControl>().runnerColor)
            {
                other.GetComponent<RunnerControl>().EatProp(this);
            }
            else
            {
                other.GetComponent<RunnerControl>().Die();
            }
        }
    }
}
