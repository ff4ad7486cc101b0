/*
 * Keeps the latest awoken MainWindow in Instance, together with its Logo.
 */
using UnityEngine;

public class MainWindow : MonoBehaviour
{
    public static MainWindow Instance;

    public GameObject Logo;

    void Awake()
    {
        Instance = this;
    }
}
