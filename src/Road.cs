/*
 * Counts the ColorProp components on this object and all of its descendants during Awake;
 * GameControl awards a star when the collected count reaches CollectCount.
 */
using UnityEngine;

public class Road : MonoBehaviour
{
	public int CollectCount = 0;

    private void Awake() 
    {
        GetCollectPropCount(transform);
    }
	
	void GetCollectPropCount (Transform trans) 
    {
        // Recursion visits every level of the hierarchy, and each ColorProp found adds one.
        if (trans.GetComponent<ColorProp>() != null)
            CollectCount++;
        for (int i = 0; i < trans.childCount; i++)
        {
            GetCollectPropCount(trans.GetChild(i));
        }
	}
}
