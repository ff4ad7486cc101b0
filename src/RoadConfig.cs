/*
 * Stores road prefabs in a serialized list with a dictionary keyed by name beside it. SetRoad adds
 * a road, or replaces one by its object name, and Clear empties both collections.
 */
using System.Collections.Generic;

using UnityEngine;

public class RoadConfig : ScriptableObject
{
    public List<GameObject> roads;
    /// <summary>
    /// Not serialized, so it exists only after SetRoad has run in the current session.
    /// </summary>
    private Dictionary<string,GameObject> dicRoads;

    public void Clear()
    {
        if(roads != null)
        {
            roads.Clear();
        }
        if(dicRoads != null)
        {
            dicRoads.Clear();
        }
    }

    public void SetRoad(GameObject road)
    {
        if(roads == null)
        {
            roads = new List<GameObject>();
        }
        if(dicRoads == null)
        {
            dicRoads = new Dictionary<string, GameObject>();
        }

        // For a known name, the dictionary entry is replaced and the road fills the first null
        // slot in the list; if no slot is null, the list is left as is.
        if(dicRoads.ContainsKey(road.name))
        {
            dicRoads[road.name] = road;
            for (int i=0;i < roads.Count;i++)
            {
                if(roads[i] == null)
                {
                    roads[i] = road;
                    break;
                }
            }
        }
        else
        {
            dicRoads.Add(road.name,road);
            roads.Add(road);
        }
    }
}
