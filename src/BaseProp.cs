/*
 * Empty base type for trigger props, plus the prop color enum.
 */
using UnityEngine;

public class BaseProp : MonoBehaviour
{
}


public enum ItemColor
{
    Normal,
    Blue,
    Red,
}
