/*
 * Empty base type shared by obstacle components such as the door and hammer.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
}
