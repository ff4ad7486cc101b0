using System;
using UnityEngine;

/// <summary>
/// The clip that SoundManager plays for an id.
/// </summary>
[Serializable]
public class AudioClipInfo
{
    public AudioId id;
    public AudioClip clip;
}
