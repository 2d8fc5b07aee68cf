/*
 * Scores a point on player contact: spawns the loaded sound prefab at this position, calls
 * MainGame to update the score, then destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class ScoreScript : MonoBehaviour
{
    public MainGame mainGameScript;
    private GameObject scoreSound;

    public void Start()
    {
        scoreSound = (GameObject)Resources.Load("ScoreSoundPrefab");
        mainGameScript = (MainGame)GameObject.Find("MainGame").GetComponent("MainGame");
    }

    public void Update()
    {

    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag == "Player")
        {
            Instantiate(scoreSound, transform.position, Quaternion.identity);
            mainGameScript.UpdateScoreInGame();
            // Removing the object stops a later contact from scoring again.
            Destroy(this.gameObject);
        }
    }
}
