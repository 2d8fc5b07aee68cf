using UnityEngine;

/**
 * # shurikenSpannerScript
 * ---
 * inherits from [MonoBehaviour](https://docs.unity3d.com/ScriptReference/MonoBehaviour.html)
 * <!--
 * ## functions:
 *  - void [Start()](#start)
 *  - void [Update()](#update)
 *  - void [SpanningPillars()](#spanningpillars)
 -->
 * ## Fields
 *      - firstSpawnAfter: float
 *      - spawnEvery: float
 *      - maxUp: float
 *      - maxDown: float
*/
public partial class shurikenSpannerScript : MonoBehaviour
{
    public float firstSpawnAfter;
    public float spawnEvery;
    public float maxUp;
    public float maxDown;
    public GameObject gameObjectToBeInstantiated;
    public shurikenSpannerScript()
    {
        this.firstSpawnAfter = 2f;
        this.spawnEvery = 1f;
        this.maxUp = 2f;
        this.maxDown = -2f;
    }
    /**
     * Start is called before the first frame update
     */
    private void Start()
    {
        // Called by name, so renaming SpanningPillars stops spawning without a compile error. With
        // the defaults, the first obstacle appears after 2 seconds, then one each second.
        InvokeRepeating("SpanningPillars", firstSpawnAfter, spawnEvery);
    }
    /**
     * Update is called once per frame
     */
    void Update()
    {
        
    }
    /*
        SpanningPillars()
        ### Parameters
        * none

        ### Returns
        * none
    */
    void SpanningPillars() {
        // Z is always 0, whatever the spawner's depth.
        Instantiate(gameObjectToBeInstantiated, new Vector3(transform.position.x, Random.Range(maxUp, maxDown), 0), Quaternion.identity);
    }
}
