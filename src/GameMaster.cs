/*
 * Runs the game: every frame it fits four walls and a screen collider to the camera view, then
 * either advances a running round (score ticks, difficulty ramps, one spike, tap-to-quit) or,
 * while the game is over, clears tagged objects and waits for a tap to start a new round. Round
 * and difficulty state sit in public static fields so the static entry points playerHit,
 * increaseCrownCount and handleTimer can change it. handleTimer cannot start a coroutine itself,
 * so it sends handleTimerReset to the "_Game Master" object, which later undoes a speed boost or
 * drag. Pausing the application zeroes gameSpeed, and resuming restores it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UntitledProject;
 
[System.Serializable]
public class GameMaster: MonoBehaviour
{
    /// <summary>
    /// The four walls are resized and moved in boundary() every frame so they stay just outside the
    /// visible area.
    /// </summary>
    public BoxCollider2D topWall;
    public BoxCollider2D bottomWall;
    public BoxCollider2D leftWall;
    public BoxCollider2D rightWall;
    /// <summary>
    /// Sized from camera conversions in boundary() and always centered on the world origin.
    /// </summary>
    public BoxCollider2D screen;
    /// <summary>
    /// Looked up by the name "_Obstacle Master" in Start; its ObstacleMaster component spawns
    /// obstacles at the right wall's inner face.
    /// </summary>
    private GameObject obstacleMaster;
    public GameObject background;
    public GameObject spike;
    public GameObject lives;
    public GameObject btn_resetHS;
    public GameObject btn_globalHS;
    public GameObject addedScore;
    /// <summary>
    /// Points per collectable type, filled in Start and read by spawnAddedScore.
    /// </summary>
    private Hashtable scoreMap = new Hashtable();
    /// <summary>
    /// Holds gameSpeed while the application is paused, so it can be put back on resume.
    /// </summary>
    private float gameSpeed_forPause;
 
    [System.NonSerialized]
    public static float badStateCheckInterval_start = 1.0f;
    [System.NonSerialized]
    public static float badStateCheckInterval = badStateCheckInterval_start;
 
    [System.NonSerialized]
    public static bool gameOver = true;
    [System.NonSerialized]
    public static float obstacleSpread_start = 8.0f;
    [System.NonSerialized]
    public static float obstacleSpread_decrement = 1.0f;
    [System.NonSerialized]
    public static float obstacleSpread_min = 4.0f;
    [System.NonSerialized]
    public static float obstacleSpread = obstacleSpread_start;
    [System.NonSerialized]
    public static float spreadInterval_start = 20.0f;
    [System.NonSerialized]
    public static float spreadInterval = spreadInterval_start;
    /// <summary>
    /// Speed values are negative and step by -0.25 every 5 seconds; Mathf.Max caps them at -25,
    /// which takes (−25 − −7) / −0.25 = 72 steps, 360 seconds.
    /// </summary>
    [System.NonSerialized]
    public static float gameSpeed_start = -7f;
    [System.NonSerialized]
    public static float gameSpeed_increment = -0.25f;
    [System.NonSerialized]
    public static float gameSpeed_max = -25f;
    [System.NonSerialized]
    public static float gameSpeed = gameSpeed_start;
    [System.NonSerialized]
    public static float speedInterval_start = 5.0f;
    [System.NonSerialized]
    public static float speedInterval = speedInterval_start;
    /// <summary>
    /// The spike comes 15 seconds into a round; Update then parks the timer at -1000 so it fires
    /// only once per round.
    /// </summary>
    [System.NonSerialized]
    public static float spikeInterval_start = 15.0f;
    [System.NonSerialized]
    public static float spikeInterval = spikeInterval_start;
    [System.NonSerialized]
    public static int playerLives_start = 3;
    [System.NonSerialized]
    public static int playerLives = playerLives_start;
    /// <summary>
    /// Gains one point per 0.04-second tick, at most one per frame, so at most 25 points per
    /// second, plus collectable points from spawnAddedScore.
    /// </summary>
    [System.NonSerialized]
    public static int score;
    [System.NonSerialized]
    public static int highscore;
    [System.NonSerialized]
    public static float scoreInterval;
    private GameObject score_GameObject;
    private GameObject highScore_GameObject;
    private GameObject tiltArrows_GameObject;
    private GameObject tiltText_GameObject;
    private GameObject newRecord_GameObject;
    private GameObject restartX2Text_GameObject;
    private GameObject restartX1Text_GameObject;
    /// <summary>
    /// Taps still needed to quit a running round, counted down by KillYourself.
    /// </summary>
    private int restartCount = 2;
    [System.NonSerialized]
    public static int crownCount = 0;

    [System.NonSerialized]
    public static bool isTimerBoostFinished = true;
    /// <summary>
    /// Timer Up adds -10 to gameSpeed and Timer Down adds +5; the counts track overlapping pickups,
    /// so each effect is applied once and removed once.
    /// </summary>
    [System.NonSerialized]
    public static int timerUp_boost = -10;
    [System.NonSerialized]
    public static int timerDown_drag = 5;
    [System.NonSerialized]
    public static int timerUp_count = 0;
    [System.NonSerialized]
    public static int timerDown_count = 0;
 
    // Use this for initialization
    public virtual void  Start()
    {
        // Keys must match the collectable type strings that spawnAddedScore receives.
        scoreMap["Crown"] = 100;
        scoreMap["Big Crown"] = 500;
        scoreMap["Timer Up"] = 500;
        scoreMap["Timer Down"] = 250;
        // GameObject.Find returns null when no object has that name, and later member access on
        // these fields would then throw.
        score_GameObject = GameObject.Find("Score");
        highScore_GameObject = GameObject.Find("HighScore");
        tiltArrows_GameObject = GameObject.Find("TiltArrows");
        tiltText_GameObject = GameObject.Find("TiltText");
        newRecord_GameObject = GameObject.Find("NewRecord");
        restartX2Text_GameObject = GameObject.Find("TouchToRestart_x2");
        restartX1Text_GameObject = GameObject.Find("TouchToRestart_x1");
        // PlayerPrefs.GetInt returns 0 when the key has never been stored, so a first run starts
        // with a high score of 0.
        highscore = PlayerPrefs.GetInt("MyHighscore");
        if (highscore == null)
            highscore = 0;
        //spawn background system for scrolling
        int numOfBackgrounds = (int) (Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x * 2 / background.renderer.bounds.size.x + 1);
        // Tiling starts at the negated right-edge x, the left edge for a camera centered on x = 0.
        float bg_NextSpawnPointX = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x * -1;
        for (int i = 0; i < numOfBackgrounds; i++)
        {
            // Each clone sits at the negated world y of the screen top.
            GameObject bg_clone = (GameObject)Instantiate(background, new Vector2(bg_NextSpawnPointX, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y*-1), Quaternion.identity);
            bg_clone.name = background.name;
            // The next tile starts where this one's width ends, so the tiles meet without gaps.
            bg_NextSpawnPointX = bg_clone.transform.position.x + bg_clone.renderer.bounds.size.x;
        }
        boundary();
        obstacleMaster = GameObject.Find("_Obstacle Master");
    }
 
    // Update is called once per frame
    public virtual void  Update()
    {
        // Refitting every frame keeps the walls and UI on the edges after a resolution or
        // orientation change.
        boundary();
        //quit if esc is pressed while no game is running
        if (Input.GetKeyDown(KeyCode.Escape) && gameOver)
            Application.Quit();
        //keep HighScore display updated and fresh
        //sync high score among sessions
        highScore_GameObject.guiText.text = highscore + "";
        // Written every frame, so the stored value follows highscore as soon as it rises.
        PlayerPrefs.SetInt("MyHighscore", highscore);
        if(!gameOver) {
            //game is running
            scoreInterval -= Time.deltaTime;
            // The interval is reset to 0.04 rather than carried over, so a long frame still scores
            // only one point.
            if (scoreInterval <= 0)
            {
                scoreInterval = 0.04f;
                score++;
            }
 
                score_GameObject.guiText.text = score + "";
                // Shrinks the flash size of 65 set by spawnAddedScore; the int cast truncates, so
                // at 60 fps 65 − 0.05 = 64.95 becomes 64, about one point per frame until 50.
                if (score_GameObject.guiText.fontSize > 50)
                    score_GameObject.guiText.fontSize = (int) (score_GameObject.guiText.fontSize - (Time.deltaTime * 3));
                else
                    score_GameObject.guiText.fontSize = 50;
                // A new record sets isHighScoreSubmitted to 0, which lets HighscoreMaster enable
                // its submit button.
                if (score > highscore)
                {
                    //new high score found!
                    highscore = score;
                    //player has new high score, so mark HS not submitted yet and able to submit
                    PlayerPrefs.SetInt("isHighScoreSubmitted", 0);
                }
            //during a game, don't show tilt instruction
            ((SpriteRenderer)tiltArrows_GameObject.GetComponent(typeof(SpriteRenderer))).enabled = false;
            ((SpriteRenderer)tiltText_GameObject.GetComponent(typeof(SpriteRenderer))).enabled = false;
            //keep track of Intervals, decrease spread,gameSpeed,spikeSpawn over time
            spreadInterval -= Time.deltaTime;
            // Every 20 seconds of play the spread narrows by one step.
            if (spreadInterval <= 0)
            {
                spreadInterval = spreadInterval_start;
                obstacleSpread = Mathf.Max(obstacleSpread_min, obstacleSpread - obstacleSpread_decrement);
            }
            speedInterval -= Time.deltaTime;
            if (speedInterval <= 0)
            {
                speedInterval = speedInterval_start;
                // Mathf.Max works as a cap because speeds are negative; while Timer Up is active
                // the cap becomes −25 + −10 = −35, while Timer Down is active it becomes −25 + 5 =
                // −20.
                gameSpeed = Mathf.Max(gameSpeed_max + (timerUp_count > 0 ? timerUp_boost : 0) + (timerDown_count > 0 ? timerDown_drag : 0), gameSpeed + gameSpeed_increment);
            }
            spikeInterval -= Time.deltaTime;
            // The > -999 test skips the -1000 parking value, so the spike spawns once, at the
            // right wall's inner face and the screen top; startGame restores the 15-second timer.
            if (spikeInterval <= 0 && spikeInterval > -999)
            {
                ((GameObject)Instantiate(spike, new Vector2(rightWall.center.x - rightWall.size.x / 2, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y), Quaternion.identity)).name = spike.name;
                // Raises ObstacleMaster.obstacleCount from the 2 set by startGame to 3.
                ObstacleMaster.obstacleCount = 3;
                spikeInterval = -1000;
            }
            //during a game doesn't show anything
            newRecord_GameObject.guiText.text = "";
            // During a round every began tap counts toward quitting.
            KillYourself();
        }
        else
        {
            //game over
            score_GameObject.guiText.text = score + "";
            // Drops any leftover flash size when the round ends.
            score_GameObject.guiText.fontSize = 50;
            //after a game, show tiltString Hint again
            ((SpriteRenderer)tiltArrows_GameObject.GetComponent(typeof(SpriteRenderer))).enabled = true;
            ((SpriteRenderer)tiltText_GameObject.GetComponent(typeof(SpriteRenderer))).enabled = true;
            ((SpriteRenderer)restartX2Text_GameObject.GetComponent(typeof(SpriteRenderer))).enabled = false;
            ((SpriteRenderer)restartX1Text_GameObject.GetComponent(typeof(SpriteRenderer))).enabled = false;
            //find remaining obstacles and destroy them
            GameObject[] remainingObstacles = GameObject.FindGameObjectsWithTag("Obstacle");
            // Runs on every game-over frame, so anything tagged Obstacle, Collectable or Spike is
            // removed as soon as it appears.
            foreach (GameObject remainingObstacle in remainingObstacles)
                Destroy(remainingObstacle);
            GameObject[] remainingCrowns = GameObject.FindGameObjectsWithTag("Collectable");
            foreach (GameObject remainingCrown in remainingCrowns)
                Destroy(remainingCrown);
            GameObject[] remainingSpikes = GameObject.FindGameObjectsWithTag("Spike");
            foreach (GameObject remainingSpike in remainingSpikes)
                Destroy(remainingSpike);
            //reset gameSpeed for next game
            gameSpeed = gameSpeed_start;
            //show something if new high score found
            if (highscore == score && highscore > 0)
                newRecord_GameObject.guiText.text = "New Record!";
            else
                newRecord_GameObject.guiText.text = "";
            // Polled on every game-over frame to catch the starting tap.
            startGame();
        }
        // The high-score buttons are shown and clickable only while no round is running.
        btn_resetHS.renderer.enabled = gameOver;
        btn_resetHS.collider2D.enabled = gameOver;
        btn_globalHS.renderer.enabled = gameOver;
        btn_globalHS.collider2D.enabled = gameOver;

        // Runs whether or not a round is running: once per second, if no object is tagged
        // Obstacle, one is spawned at the right wall's inner face.
        badStateCheckInterval -= Time.deltaTime;
        if (badStateCheckInterval <= 0)
        {
            badStateCheckInterval = badStateCheckInterval_start;
            //if there's no obstacle, then spawn an Obstacle
            GameObject[] remainingObstacles = GameObject.FindGameObjectsWithTag("Obstacle");
            if (remainingObstacles.Length == 0)
            {
                ((ObstacleMaster)obstacleMaster.GetComponent(typeof(ObstacleMaster))).SpawnObstacle(0, rightWall.center.x - rightWall.size.x / 2);
            }
        }
    }

    /// <summary>
    /// Starts a round on a tap that began this frame, unless the tap lies on either high-score
    /// button or a timer effect is still pending; it then resets round state, spawns the first
    /// obstacle, refills lives and shows the two-tap quit hint.
    /// </summary>
    public virtual void  startGame()
    {
        //Touch (Detect tap input)
        if (Input.touchCount > 0)
        {
            // Only the first touch in its Began phase counts, so a held finger does not restart
            // again on later frames.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                //"touch" began
                //convert touch input to vector in unity2d world coordinates
                Vector3 tapPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                Vector2 tapPoint2d = new Vector2(tapPoint.x, tapPoint.y);
                // Every collider under the tap is checked, so a button counts even when other
                // colliders overlap it.
                Collider2D[] colliders = Physics2D.OverlapPointAll(tapPoint2d);
                bool didTouchStart = true;
                foreach (Collider2D collider2d in colliders)
                    if (collider2d.gameObject == btn_resetHS || collider2d.gameObject == btn_globalHS)
                    {
                        didTouchStart = false;
                        break;
                    }
                if (didTouchStart && isTimerBoostFinished)
                {
                    gameOver = false;
                    score = 0;
                    obstacleSpread = obstacleSpread_start;
                    ObstacleMaster.mountainType = 1; //fix all mountainType from 2 to 1 to stop mountain type progression
                    ObstacleMaster.obstacleCount = 2;
                    spikeInterval = spikeInterval_start;
                    playerLives = playerLives_start;
                    // Reset here too, because a round that ended by losing lives may have left the
                    // count at 1.
                    restartCount = 2;
                    ((ObstacleMaster)obstacleMaster.GetComponent(typeof(ObstacleMaster))).SpawnObstacle(0, rightWall.center.x - rightWall.size.x / 2);
                    LivesUI.refill();
                    ((SpriteRenderer)restartX2Text_GameObject.GetComponent(typeof(SpriteRenderer))).enabled = true;
                    // Exceptions from the banner call are caught and ignored, so the round has
                    // already started when hiding fails.
                    try
                    {
                        AdMobPlugin.HideBannerView();
                    }
                    catch (System.Exception e)
                    {
                    }
                }
            }
        }
    }
 
    /// <summary>
    /// Ends the run after the second tap. It shows "x1" after the first tap, then resets the
    /// counter to 2 for the next run. startGame also resets it, for a run that ended another way.
    /// </summary>
    public virtual void  KillYourself()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // Each began tap lowers the count: 2 becomes 1 and swaps the hint to x1; 1 becomes
                // 0 and ends the round.
                restartCount--;
                if (restartCount == 1)
                {
                    ((SpriteRenderer)restartX2Text_GameObject.GetComponent(typeof(SpriteRenderer))).enabled = false;
                    ((SpriteRenderer)restartX1Text_GameObject.GetComponent(typeof(SpriteRenderer))).enabled = true;
                }
                if (restartCount == 0)
                {
                    ((SpriteRenderer)restartX2Text_GameObject.GetComponent(typeof(SpriteRenderer))).enabled = false;
                    ((SpriteRenderer)restartX1Text_GameObject.GetComponent(typeof(SpriteRenderer))).enabled = false;
                    restartCount = 2;
                    // The next Update runs the game-over branch, which clears objects and shows
                    // the buttons.
                    gameOver = true;
                    try
                    {
                        AdMobPlugin.ShowBannerView();
                    }
                    catch (System.Exception e)
                    {
                    }
                }
            }
        }
    }
 
    //keep game border updated to the current screen size
    public virtual void  boundary()
    {
        // Each wall is 2 units thick and centered 1 unit beyond its screen edge, so its inner face
        // lies on that edge; e.g. top y 5 gives center 6 and a face at 5.
        topWall.size = new Vector2(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 2, 0, 0)).x, 2);
        topWall.center = new Vector2(0, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y + 1);
 
        bottomWall.size = new Vector2(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 2, 0, 0)).x, 2);
        bottomWall.center = new Vector2(0, Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y - 1);
 
        leftWall.size = new Vector2(2, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height * 3, 0)).y);
        leftWall.center = new Vector2(Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x - 1, 0);
 
        rightWall.size = new Vector2(2, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height * 3, 0)).y);
        rightWall.center = new Vector2(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 1, 0);
 
        screen.size = new Vector2(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 2, 0, 0)).x, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height * 2, 0)).y);
        screen.center = new Vector2(0, 0);
 
        //move ui around
        handleLivesUI();
        handleLeftButtons();
        handleRightButtons();
    }
    /// <summary>
    /// Called statically on a hit; hits are ignored with no lives left or while the player is
    /// already hit or flashing. LivesUI.die gets the count before the decrement: with 3 lives it
    /// receives 3 and lives become 2. Reaching 0 ends the game and shows the banner.
    /// </summary>
    public static void playerHit()
    {
        if (playerLives > 0 && PlayerBehaviour.isHit == false && PlayerBehaviour.isFlashing == false)
        {
            PlayerBehaviour.isHit = true;
            PlayerBehaviour.flashInterval = 0;
            LivesUI.die(playerLives);
            playerLives--;
            if (playerLives == 0)
            {
                gameOver = true;
                try
                {
                    AdMobPlugin.ShowBannerView();
                }
                catch (System.Exception e)
                {
                }
            }
        }
    }
 
    //handle player lives UI display
    public virtual void  handleLivesUI()
    {
        Vector3 tempPosition = lives.transform.position;
        // The lives display is anchored 1.7 units right of and 0.7 units below the top-left
        // corner.
        tempPosition.x = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, -1)).x + 1.7f;
        lives.transform.position = tempPosition;
 
        tempPosition = lives.transform.position;
        tempPosition.y = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, -1)).y - 0.7f;
        lives.transform.position = tempPosition;
    }
 
    public virtual void  handleLeftButtons()
    {

        // Averages the left edge and the screen center and shifts by −1.5, since the half-width
        // terms cancel; e.g. edge −10 and center 0 give −6.5.
        float btn_cameraPos = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, -1)).x + (btn_resetHS.renderer.bounds.size.x / 2) + Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height, -1)).x - (btn_resetHS.renderer.bounds.size.x / 2) - 3;
        btn_cameraPos *= 0.5f;
        Vector3 btnPos = btn_resetHS.transform.position;
        btnPos.x = btn_cameraPos;
        btn_resetHS.transform.position = btnPos;
    }

    public virtual void  handleRightButtons()
    {

        // Mirror of the left button: the average of the right edge and the center plus 1.5, e.g.
        // 10 and 0 give 6.5; the half-widths cancel here too.
        float btn_cameraPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, -1)).x -(btn_resetHS.renderer.bounds.size.x / 2) + Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height, -1)).x + (btn_resetHS.renderer.bounds.size.x / 2) + 3;
        btn_cameraPos *= 0.5f;
        Vector3 btnPos = btn_globalHS.transform.position;
        btnPos.x = btn_cameraPos;
        btn_globalHS.transform.position = btnPos;
    }
 
    /// <summary>
    /// Any other type string leaves the count unchanged.
    /// </summary>
    public static void increaseCrownCount(string crownType)
    {
        if (crownType == "Crown")
            crownCount++;
        else if (crownType == "Big Crown")
            crownCount += 5;
    }

    /// <summary>
    /// Only the first of overlapping pickups of one type changes gameSpeed; later ones just raise
    /// the count. Every call schedules one reset, which removes the effect only when its count
    /// returns to 0. Two Timer Ups in a second add −10 once, and the second reset takes it away.
    /// </summary>
    public static void handleTimer(string timerType)
    {
        isTimerBoostFinished = false;
        if (timerType == "Timer Up")
        {
            if (timerUp_count == 0)
                gameSpeed += timerUp_boost;
            timerUp_count++;
        }
        else if (timerType == "Timer Down")
        {
            if (timerDown_count == 0)
                gameSpeed += timerDown_drag;
            timerDown_count++;
        }
        //remember that Invoke and StartCoroutine can only be called directly within a MonoBehaviour
        //I need to use a dummy object that has a MonoBehaviour so I can Invoke/ StartCoroutine  from static methods
        GameObject gameMaster = GameObject.Find("_Game Master");
        gameMaster.SendMessage("handleTimerReset", timerType); //have to do this so can call dummy object's coroutine to handle timer reset
    }

    /// <summary>
    /// Timer Up ends 1 second after pickup and Timer Down 2 seconds after; when a count reaches 0
    /// its shift is taken back, and isTimerBoostFinished turns true only if the other count is also
    /// 0.
    /// </summary>
    public virtual IEnumerator handleTimerReset(string timerType)
    {
        if (timerType == "Timer Up")
        {
            yield return new WaitForSeconds(1);
            timerUp_count--;
            if (timerUp_count == 0)
            {
                gameSpeed -= timerUp_boost;
                isTimerBoostFinished = timerDown_count == 0;
            }
        }
        if (timerType == "Timer Down")
        {
            yield return new WaitForSeconds(2);
            timerDown_count--;
            if (timerDown_count == 0)
            {
                gameSpeed -= timerDown_drag;
                isTimerBoostFinished = timerUp_count == 0;
            }
        }
    }
 
    /// <summary>
    /// Always spawns a popup 2 units inside the top-right corner at z −5, but only during a round
    /// does it add points, set the "+N" text, shift up to 1.1 units left at random and flash the
    /// score size.
    /// </summary>
    public virtual void  spawnAddedScore(string collectableType)
    {
        float spawnX = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - 2f;
        Vector3 spawnPos = new Vector3(spawnX, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y - 2f, -5);
        GameObject temporaryAddedScore = (GameObject) Instantiate(addedScore, spawnPos, Quaternion.identity);
        if (!gameOver) {
            // A type missing from scoreMap unboxes null to int, which throws a
            // NullReferenceException.
            int scoreToBeAddedBy = (int) scoreMap[collectableType];
            score += scoreToBeAddedBy;
            ((TextMesh) temporaryAddedScore.GetComponent(typeof(TextMesh))).text = "+" + scoreToBeAddedBy;
            Vector3 tempPosition = temporaryAddedScore.transform.position;
            tempPosition.x += Random.Range(0f, -1.1f);
            temporaryAddedScore.transform.position = tempPosition;
            //flash score
            score_GameObject.guiText.fontSize = 65;
        }
    }

    /// <summary>
    /// Unity calls this with true on pause and false on resume; the saved speed is put back on
    /// resume.
    /// </summary>
    public virtual void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            gameSpeed_forPause = gameSpeed;
            gameSpeed = 0;
        }
        else
        {
            gameSpeed = gameSpeed_forPause;
        }
    }

    public virtual void OnApplicationFocus(bool focus)
    {
    }
}
