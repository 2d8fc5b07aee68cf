using UnityEngine;

/**
 * # shurikeniPillarsScript
 * ---
 * inherits from [MonoBehaviour](https://docs.unity3d.com/ScriptReference/MonoBehaviour.html)
 * <!--
 * ## functions:
 *  - void [Start()](#start)
 *  - void [Update()](#update)
 -->
 * ## Fields
 *      - moveSpeed: float
 *      - destroyAfter: float
*/
public partial class shurikeniPillarsScript : MonoBehaviour
{
    public float moveSpeed;
    public float destroyAfter;
    public shurikeniPillarsScript()
    {
        this.moveSpeed = 10f;
        this.destroyAfter = 5f;
    }
    /**
     * Start is called before the first frame update
     */
    private void Start()
    {
        Destroy(gameObject, destroyAfter);
    }
    /**
     * Update is called once per frame
     */
    private void Update()
    {
        // Scaling by deltaTime keeps the speed frame-rate independent: 10 units per second, so
        // about 50 units travelled before the 5-second destroy.
        transform.position = new Vector3(transform.position.x - moveSpeed * Time.deltaTime, transform.position.y, 0);
    }
}
