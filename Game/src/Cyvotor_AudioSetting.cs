using System;
using UnityEngine;

/// <summary>
/// A sound effect as the inspector sets it up.
/// </summary>
[Serializable]
public class Cyvotor_AudioSetting
{
    public AudioClip clip;
    public float volume = 1f;
}
