/*
 * Shows one exterior prefab at a time as a child of this object, picked by index from an inspector
 * array. Setting Index rebuilds only when the value changes, and Start shows the initial index,
 * which is 0 unless Index was set earlier.
 */
using UnityEngine;

public class ExteriorMgr : MonoBehaviour {

    [SerializeField]
    GameObject[] exteriors;

    GameObject curExterior;
    public static ExteriorMgr Instance;

    int _index;
    public int Index
    {
        set
        {
            if(value != _index)
            {
                _index = value;
                ShowExterior(_index);
            }
        }
    }

    void Awake()
    {
        Instance = this;
    }

    // Update is called once per frame
    void Update () {
		
	}

    // Use this for initialization
    void Start () {
        ShowExterior(_index);
    }

    void ShowExterior(int index)
    {
        // An index past the end of the array, or a null slot, leaves the current exterior in
        // place.
        if(exteriors != null && index < exteriors.Length && exteriors[index] != null)
        {
            //销毁前一个
            if(curExterior != null)
            {
                GameObject.Destroy(curExterior);
            }
            curExterior = Instantiate(exteriors[index]);
            curExterior.transform.SetParent(transform);
        }
    }
}
