using UnityEngine;
[System.Serializable]
public class PreGamePopupScript : MonoBehaviour
{

    public GameObject ball;
    public Vector3 ballSpanningLocation;
    public LeftPlayerScript leftPlayerScript;
    public LeftPlayerHeadScript leftPlayerHeadScript;

    public virtual void Start()
    {

        //find 'GameObject' which is having the script attached to it in parameter instead of 'Script' cuz
        //it would not work..it should be with 'GameObject'
        this.leftPlayerScript = (LeftPlayerScript) GameObject.Find("LeftPlayer").GetComponent(typeof(LeftPlayerScript));

        //assign a random Y cordinate
        ballSpanningLocation.y = Random.Range(2f, 3.5f);
    }

    public virtual void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            //reset to '0' to prevent kicking without going into enemy VS player mode
            leftPlayerScript.gapTime = 0;

            // Destroy takes effect at the end of the frame, so the Instantiate below still runs.
            Destroy(this.gameObject);
            Instantiate(ball, ballSpanningLocation, Quaternion.identity);
            leftPlayerHeadScript.FindGameObject();
        }
    }

}
