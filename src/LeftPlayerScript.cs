/*
 * Plays the left player's kick when MainGame starts KickAnimation, but only once more than 0.2 s
 * have built up in gapTime.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class LeftPlayerScript : MonoBehaviour
{

    public Animator anim;
    public float gapTime;

    public virtual void Start()
    {

        anim = (Animator) gameObject.GetComponent(typeof(Animator));
    }

    public virtual void Update()
    {

        gapTime += Time.deltaTime;
    }

    public virtual IEnumerator KickAnimation()
    {
        if (gapTime > 0.2f)
        {

            anim.SetBool("kick", true);
            yield return new WaitForSeconds(0.3f);
            anim.SetBool("kick", false);
            // gapTime is zeroed only after the wait, so a tap during the wait still passes the
            // check.
            gapTime = 0;
        }
    }

}
