/*
 * Turns the right player's head toward the ball tagged Ball2, once the broadcast from MainGame
 * calls FindGameObject after the second ball spawns.
 */
using UnityEngine;
[System.Serializable]
public class RightPlayerHeadScript : MonoBehaviour
{

    public Transform target;
    private Transform myTransform;

    public virtual void Start()
    {
        myTransform = this.transform;
    }

    public virtual void FindGameObject()
    {
        target = GameObject.FindGameObjectWithTag("Ball2").transform;
    }

    public virtual void Update()
    {
        myTransform.LookAt(target, Vector3.right);
    }

}
