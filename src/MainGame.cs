/*
 * Runs a round of the game. It turns taps on the left and right tap boxes into kick animations,
 * handles the post-game buttons and Escape, and keeps the score text current. It adds a second
 * ball once the score reaches 8. On GameOver it saves misses and best score to PlayerPrefs, shows
 * an ad and the popup, and freezes time. BallScript calls UpdateScoreInGame on each kick and
 * EnemyScript calls GameOver, so the score and the frozen timeScale are the state these files
 * share.
 */
using UnityEngine;
[System.Serializable]
public class MainGame : MonoBehaviour
{

    private Ray ray;
    private RaycastHit rayCastHit;
    public GameObject tapDetectionBoxes;
    public int scoreInGame;
    public TextMesh scoreInGame3DText;
    public TextMesh bestScore3DText;
    public GameObject PostGamePopUp;
    public TextMesh misses3DText;
    public TextMesh bestScoreGUI3DText;
    public LeftPlayerScript leftPlayerScript;
    public RightPlayerScript rightPlayerScript;
    public GameObject ball;
    public Vector3 ballSpanningLocation;
    public bool secondBallInstantiated;

    public virtual void Awake()
    {
        // GameOver sets timeScale to 0, and timeScale is global, so reloading this scene through
        // playAgainButton keeps it at 0 unless it is put back to 1 here.
        Time.timeScale = 1;
        this.tapDetectionBoxes = GameObject.Find("TapDetectionBoxes");

        //find 'GameObject' which is having the script attached to it in parameter instead of 'Script' cuz
        //it would not work..it should be with 'GameObject'
        this.leftPlayerScript = (LeftPlayerScript) GameObject.Find("LeftPlayer").GetComponent(typeof(LeftPlayerScript));
        this.rightPlayerScript = (RightPlayerScript) GameObject.Find("RightPlayer").GetComponent(typeof(RightPlayerScript));
    }

    public virtual void Start()
    {
        PostGamePopUp.SetActive(false);

        // Misses comes from PlayerPrefs and is zeroed by MainMenu.Awake, so it counts deaths since
        // the main menu was last loaded.
        misses3DText.text = "Misses\n" + PlayerPrefs.GetInt("numberOfTimesDied");
        scoreInGame3DText.text = "Score\n" + scoreInGame;
        bestScoreGUI3DText.text = "Best\n" + PlayerPrefs.GetInt("bestScore");
    }

    public virtual void Update()
    {

        //for multi-touch
        for (int i = 0; i < Input.touchCount; i++)
        {

            // Physics.Raycast is the 3D version, so the tap boxes need 3D colliders to be hit.
            ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);

            if (Physics.Raycast(ray, out rayCastHit))
            {
                // Only the Began phase counts, so a held finger kicks once rather than on every
                // frame.
                if (rayCastHit.transform.name == "LeftTapDetectionBox" && Input.GetTouch(i).phase == TouchPhase.Began)
                {


                    StartCoroutine(leftPlayerScript.KickAnimation());
                    Debug.Log("leftTapDetectionBox");

                }

                else if (rayCastHit.transform.name == "RightTapDetectionBox" && Input.GetTouch(i).phase == TouchPhase.Began)
                {

                    StartCoroutine(rightPlayerScript.KickAnimation());
                    Debug.Log("rightTapDetectionBox");
                }

            }
        }

        //for single press
        if (Input.GetMouseButtonDown(0))
        {

            ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out rayCastHit))
            {


            }
        }

        // Button clicks still work after GameOver because Update keeps running when timeScale is
        // 0.
        if (Input.GetMouseButtonDown(0))
        {

            ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out rayCastHit))
            {

                // Buttons are matched by collider name, so renaming a button object in the scene
                // disconnects it.
                if (rayCastHit.collider.name == "playAgainButton")
                {

                    Application.LoadLevel("acc_mainGameScene");

                }

                else if (rayCastHit.collider.name == "moreGamesButton")
                {


                    OpenMoreGames();

                }

                else if (rayCastHit.collider.name == "leaderboardsButton")
                {

                    Showleaderboards();

                }

                else if (rayCastHit.collider.name == "rateGameButton")
                {

                    ShowRateGameLink();

                }

                else if (rayCastHit.collider.name == "mainMenuButton")
                {

                    Application.LoadLevel("acc_mainMenuScene");

                }




            }
        }

        //touch escape on those platforms where back key functions comes as 'escape'
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            Application.LoadLevel("acc_mainMenuScene");
        }

        // The score rises one at a time, so it passes 8 exactly; secondBallInstantiated stops the
        // check from spawning again on later frames while the score stays 8.
        if (scoreInGame == 8 && secondBallInstantiated == false)
        {

            CreateSecondBall();
        }


    }

    public virtual void CreateSecondBall()
    {
        //assign a random Y cordinate
        ballSpanningLocation.y = Random.Range(2f, 3.5f);
        Instantiate(ball, ballSpanningLocation, Quaternion.identity);
        // BroadcastMessage calls FindGameObject on every component of the RightPlayer object and
        // its children. It runs after Instantiate so that a tag search in FindGameObject already
        // sees the new ball. By default it logs an error if no component has the method.
        rightPlayerScript.gameObject.BroadcastMessage("FindGameObject");
        secondBallInstantiated = true;
    }

    public virtual void UpdateScoreInGame()
    {
        this.scoreInGame = this.scoreInGame + 1;
        scoreInGame3DText.text = "Score\n" + scoreInGame;
    }

    //function to call chartboost
    public virtual void ShowChartBoostAd()
    {
        // The lookup by name returns null when no such object is in the scene, and the ad is then
        // skipped.
        GameObject chartboostPersistentObject = GameObject.Find("ChartboostPersistentObject");
        if (chartboostPersistentObject != null)
        {
            //send message to any chartboost object in the scene
            chartboostPersistentObject.BroadcastMessage("ShowChartboostAd_invoked");
        }


    }

    public virtual void GameOver()
    {
        int misses = PlayerPrefs.GetInt("numberOfTimesDied");
        misses += 1;
        PlayerPrefs.SetInt("numberOfTimesDied", misses);

        // A new best is only stored when strictly higher: a score of 12 over a best of 10 saves
        // 12, while a tie leaves the best as it is.
        if (scoreInGame > PlayerPrefs.GetInt("bestScore"))
        {
            PlayerPrefs.SetInt("bestScore", scoreInGame);
        }

        bestScoreGUI3DText.text = "Best\n" + PlayerPrefs.GetInt("bestScore");

        ShowChartBoostAd();

        misses3DText.text = "Misses\n" + PlayerPrefs.GetInt("numberOfTimesDied");
        PostGamePopUp.SetActive(true);
        // Freezes physics and scaled waits until a new scene is loaded; Awake in this scene or in
        // MainMenu then restores it.
        Time.timeScale = 0;
    }

    public virtual void OpenMoreGames()
    {

        // With an "appstore" value that matches none of these branches, no page opens; the same
        // holds in ShowRateGameLink.
        if (PlayerPrefs.GetString("appstore") == "google")
        {
            Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_googlePlay"));

        }
        else if (PlayerPrefs.GetString("appstore") == "amazon")
        {

            Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_amazon"));

        }
        else if (PlayerPrefs.GetString("appstore") == "ios")
        {

            Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_ios"));
        }
        else if (PlayerPrefs.GetString("appstore") == "slideme")
        {

            Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_slideme"));
        }
        else if (PlayerPrefs.GetString("appstore") == "opera")
        {

            Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_opera"));
        }
        else if (PlayerPrefs.GetString("appstore") == "samsung")
        {

            Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_samsung"));
        }
        else if (PlayerPrefs.GetString("appstore") == "mobango")
        {

            Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_mobango"));
        }
    }

    public virtual void Showleaderboards()
    {
        Social.ShowLeaderboardUI();
    }

    public virtual void ShowRateGameLink()
    {

        if (PlayerPrefs.GetString("appstore") == "google")
        {
            Application.OpenURL(PlayerPrefs.GetString("rateGameLink_googlePlay"));

        }
        else if (PlayerPrefs.GetString("appstore") == "amazon")
        {

            Application.OpenURL(PlayerPrefs.GetString("rateGameLink_amazon"));

        }
        else if (PlayerPrefs.GetString("appstore") == "ios")
        {

            Application.OpenURL(PlayerPrefs.GetString("rateGameLink_ios"));
        }
        else if (PlayerPrefs.GetString("appstore") == "slideme")
        {

            Application.OpenURL(PlayerPrefs.GetString("rateGameLink_slideme"));
        }
        else if (PlayerPrefs.GetString("appstore") == "opera")
        {

            Application.OpenURL(PlayerPrefs.GetString("rateGameLink_opera"));
        }
        else if (PlayerPrefs.GetString("appstore") == "samsung")
        {

            Application.OpenURL(PlayerPrefs.GetString("rateGameLink_samsung"));
        }
        else if (PlayerPrefs.GetString("appstore") == "mobango")
        {

            Application.OpenURL(PlayerPrefs.GetString("rateGameLink_mobango"));
        }
    }

}
