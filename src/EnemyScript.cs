/*
 * Ends the round when a ball tagged Ball or Ball2 hits this object: it spawns the death particles
 * at the ball, plays the blast sound, removes the ball and calls MainGame.GameOver 0.75 s later.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class EnemyScript : MonoBehaviour
{

    public MainGame mainGameScript;
    public GameObject blastParticles;
    /// <summary>
    /// Not looked up in Start, so it must be assigned on the component.
    /// </summary>
    public Sounds sounds;

    public virtual void Start()
    {
        //get the the script of the controller
        this.mainGameScript = (MainGame) GameObject.Find("MainGame").GetComponent(typeof(MainGame));
        this.blastParticles = (GameObject) Resources.Load("Particles_PlayerDies");
    }

    public virtual void Update()
    {
    }

    public virtual IEnumerator OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Ball" || coll.gameObject.tag == "Ball2")
        {
            Instantiate(blastParticles, coll.transform.position, Quaternion.identity);
            sounds.PlayBlastSound();
            Destroy(coll.gameObject);
            yield return new WaitForSeconds(0.75f);
            mainGameScript.GameOver();
        }
    }

}
