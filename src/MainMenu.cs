/*
 * Shows the main menu: any click or tap starts the game scene, and Escape shows an interstitial
 * and quits two seconds later.
 */
using UnityEngine;
[System.Serializable]
public class MainMenu : MonoBehaviour
{

    private Ray ray;
    private RaycastHit rayCastHit;
    public GameObject exitGameButton;

    public virtual void Awake()
    {

        // Zeroing this makes the Misses count in MainGame restart each time the menu loads.
        PlayerPrefs.SetInt("numberOfTimesDied", 0);
        // GameOver leaves timeScale at 0; without this the exit's waits never end.
        Time.timeScale = 1;
    }

    public virtual void Update()
    {

        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            Application.LoadLevel("acc_mainGameScene");
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {

            DoExitGame();
        }
    }

    public virtual void DoExitGame()
    {

        Debug.Log("exit game tapped");
        GameObject chartboostPersistentObject = GameObject.Find("ChartboostPersistentObject");
        if (chartboostPersistentObject != null)
        {
            chartboostPersistentObject.BroadcastMessage("ShowChartboostAd_invoked");
        }
        // Invoke looks the method up by this name, so ExitGameNow must keep that name for the quit
        // to happen.
        Invoke("ExitGameNow", 2f);
    }

    public virtual void ExitGameNow()
    {

        Application.Quit();
    }

}
