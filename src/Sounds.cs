/*
 * Plays the blast or the hit effect through two AudioSource components assigned separately.
 */
using System;
using UnityEngine;

[Serializable]
public class Sounds : MonoBehaviour
{
    public AudioSource blastSound;

    public AudioSource hitSound;

    public virtual void PlayBlastSound()
    {
        this.blastSound.Play();
    }

    public virtual void PlayHitSound()
    {
        this.hitSound.Play();
    }
}
