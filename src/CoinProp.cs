/*
 * Coin that spins about its local z axis forever, scales itself by its screen height at start, and
 * plays the coin sound and destroys itself on any trigger contact.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class CoinProp : BaseProp
{
    // Use this for initialization
    void Start()
    {
        Vector3 p = Camera.main.WorldToScreenPoint(transform.position);
        // The scale shrinks toward the top of the screen: a coin at a quarter of the screen height
        // keeps 0.75 of its scale.
        Vector3 s = transform.localScale * (1 - p.y / Screen.height);
        transform.localScale = s;
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(pos.x, s.z, pos.z);
        float durTime = UnityEngine.Random.Range(1f, 3f);

        transform.DORotate(new Vector3(0, 0, 360), durTime, RotateMode.LocalAxisAdd).SetLoops(-1);
    }

    /// <summary>
    /// There is no tag check here, so any collider entering the trigger collects the coin.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {

        SoundManager.Instance.PlayAudio(AudioId.EatCoin);
        Destroy(gameObject);

    }
}
