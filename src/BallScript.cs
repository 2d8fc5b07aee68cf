/*
 * Gives each kick an upward push and a point: when the ball touches an object tagged Player it
 * plays the hit sound, adds a random vertical force and has MainGame add one to the score.
 */
using UnityEngine;
[System.Serializable]
public class BallScript : MonoBehaviour
{

    public float maxY;
    public float minY;
    public MainGame mainGameScript; //for communication
    private Sounds sounds;

    public BallScript()
    {
        maxY = 220;
        minY = 40.0f;
    }

    public virtual void Start()
    {
        sounds = (Sounds) GameObject.Find("Sounds").GetComponent(typeof(Sounds));

        mainGameScript = (MainGame) GameObject.Find("MainGame").GetComponent(typeof(MainGame));

    }

    public virtual void OnCollisionEnter2D(Collision2D coll)
    {

        // Thrust is drawn from the two bounds, 220 and 40 unless other values are set on the
        // component.
        var thrust = Random.Range(this.maxY, this.minY);

        if (coll.gameObject.tag == "Player")
        {

            sounds.PlayHitSound();
            rigidbody2D.AddForce(new Vector2(0, thrust));
            mainGameScript.UpdateScoreInGame();
        }
    }

    public virtual void Destroy()
    {
        Destroy(this.gameObject);
    }

}
