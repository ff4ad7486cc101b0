using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one window per WindowId, in that order, and the menu music.
/// </summary>
public class UIMount : MonoBehaviour
{
    public static UIMount Instance;

    public GameObject MainSound;

    [SerializeField]
    List<GameObject> windows;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows window id and hides every other window but parent's.
    /// </summary>
    public void MountWindow(WindowId id, Component parent = null)
    {
        for (int i = 0; i < windows.Count; i++)
        {
            windows[i].SetActive(i == (int)id || (parent != null && windows[i] == parent.gameObject));
        }
    }
}
