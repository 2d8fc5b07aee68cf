/*
 * Turns the left player's head to face the ball tagged Ball; target stays unset until
 * FindGameObject is called.
 */
using UnityEngine;
[System.Serializable]
public class LeftPlayerHeadScript : MonoBehaviour
{

    public Transform target;

    public virtual void Start()
    {
    }

    public virtual void FindGameObject()
    {
        target = GameObject.FindGameObjectWithTag("Ball").transform;
    }

    public virtual void Update()
    {
        gameObject.transform.LookAt(target, Vector3.right);
    }

}
