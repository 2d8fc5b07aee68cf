/*
 * Plays a kick on the attached Animator when more than 0.2 seconds have passed since the last kick
 * ended, timing the gap with gapTime, which Update advances every frame.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class RightPlayerScript : MonoBehaviour
{
    public Animator anim;

    public float gapTime;

    public virtual void Start()
    {
        this.anim = (Animator) this.gameObject.GetComponent(typeof(Animator));
    }

    public virtual void Update()
    {
        this.gapTime += Time.deltaTime;
    }

    public virtual IEnumerator KickAnimation()
    {
        if (this.gapTime <= 0.2f)
        {
            yield break;
        }
        this.anim.SetBool("kick", true);
        yield return new WaitForSeconds(0.3f);
        this.anim.SetBool("kick", false);
        // The reset comes after the 0.3 second wait, so the cooldown counts from the kick's end.
        this.gapTime = 0;
    }
}
