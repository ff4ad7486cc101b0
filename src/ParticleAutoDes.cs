/*
 * Hides its object a fixed time after each enable. A coroutine adds up frame times until maxPeriod
 * seconds have passed, calls hideCB once, and deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleAutoDes : MonoBehaviour {

    [SerializeField]
    float maxPeriod = 1f;
    public System.Action hideCB = null;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnEnable()
    {
        StartCoroutine(CheckTime());
    }

    IEnumerator CheckTime()
    {
        float curTime = 0;
        while(curTime < maxPeriod)
        {
            yield return null;
            curTime += Time.deltaTime;
        }
        if(hideCB != null)
        {
            hideCB();
            // Because the callback is cleared, it must be set again before the next enable to fire
            // again.
            hideCB = null;
        }
        gameObject.SetActive(false);
    }
}
