/*
 * Lays out the high-score screen each frame from the camera: the back, switch and refresh buttons
 * share an x left of center, the submit button sits right of it, and the crown sprites are shown
 * by rank. Visibility follows MyScoreBoard.onSuccess; before it is true, refresh replaces the
 * submit and switch buttons, and the back and refresh buttons move right. Submit is enabled and
 * opaque only while a positive stored high score has isHighScoreSubmitted at 0. OnGUI draws a name
 * field of up to seven characters, saved to PlayerPrefs every GUI pass.
 */
using UnityEngine;
 
[System.Serializable]
public class HighscoreMaster: MonoBehaviour
{
    public GameObject btn_back;
    public GameObject btn_submitScore;
    public GameObject btn_HSSwitch;
    public GameObject btn_Refresh;
    public GameObject bigCrown;
    public GameObject crown;
    public GameObject textfield_background;
    private string playerName;
    /// <summary>
    /// The crown's starting y, restored whenever the crown goes back beside the big crown.
    /// </summary>
    private float crownYPos;
 
    public GUIStyle guiStyle;

	// Use this for initialization
	public virtual void  Start () {
        playerName = PlayerPrefs.GetString("playerName");
        // An empty or whitespace-only stored name is replaced by a placeholder.
        if (playerName == null || playerName.Trim().Length == 0)
            playerName = "<name>";
	    crownYPos = crown.transform.position.y;
	}
	
	// Update is called once per frame
	public virtual void  Update () {

        //back to main menu if esc is pressed
        if (Input.GetKeyDown (KeyCode.Escape)) {
            Application.LoadLevel ("game");
        }

        //handle slide and show Buttons
        float button_x = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, 0, 0)).x - 6.5f;
        Vector3 tempPosition = btn_Refresh.transform.position;
        tempPosition.x = button_x;
        btn_Refresh.transform.position = tempPosition;
        tempPosition = btn_HSSwitch.transform.position;
        tempPosition.x = button_x;
        btn_HSSwitch.transform.position = tempPosition;
        tempPosition = btn_back.transform.position;
        tempPosition.x = button_x;
        btn_back.transform.position = tempPosition;
        // Before the scoreboard loads, back moves 4 units right and refresh 9 units right of the
        // shared x.
        if (!MyScoreBoard.onSuccess)
        {
            tempPosition = btn_back.transform.position;
            tempPosition.x = btn_back.transform.position.x + 4;
            btn_back.transform.position = tempPosition;
            tempPosition = btn_Refresh.transform.position;
            tempPosition.x = btn_Refresh.transform.position.x + 9;
            btn_Refresh.transform.position = tempPosition;
        }
        float submit_x = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, 0, 0)).x + 6f;
        tempPosition = btn_submitScore.transform.position;
        tempPosition.x = submit_x;
        btn_submitScore.transform.position = tempPosition;

        //enable submitting only while a high score exists that is not submitted yet
        //check is not null or == 0
        if ((PlayerPrefs.GetInt("isHighScoreSubmitted") == null || PlayerPrefs.GetInt("isHighScoreSubmitted") == 0) && PlayerPrefs.GetInt("MyHighscore") > 0)
        {
            btn_submitScore.collider2D.enabled = true;

            Color color = ((SpriteRenderer)btn_submitScore.GetComponent(typeof(SpriteRenderer))).color;
            color.a = 1;
            ((SpriteRenderer)btn_submitScore.GetComponent(typeof(SpriteRenderer))).color = color;
        }
        else
        {
            btn_submitScore.collider2D.enabled = false;
            Color color = ((SpriteRenderer)btn_submitScore.GetComponent(typeof(SpriteRenderer))).color;
            color.a = 0.5f;
            ((SpriteRenderer)btn_submitScore.GetComponent(typeof(SpriteRenderer))).color = color;
        }
        
        //show buttons depending on whether the scoreboard was loaded
        btn_submitScore.renderer.enabled = btn_HSSwitch.renderer.enabled = btn_HSSwitch.collider2D.enabled = MyScoreBoard.onSuccess;
        // Refresh appears exactly when the scoreboard has not loaded.
        btn_Refresh.renderer.enabled = btn_Refresh.collider2D.enabled = !MyScoreBoard.onSuccess;

        //Handles display of crown or bigCrown
        //hide them before onSuccess
        float crown_x = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, 0, 0)).x - 3.8f;
        tempPosition = bigCrown.transform.position;
        tempPosition.x = crown_x;
        bigCrown.transform.position = tempPosition;
        tempPosition = crown.transform.position;
        tempPosition.x = bigCrown.transform.position.x;
        crown.transform.position = tempPosition;

        // Both crowns show after a load in the global view, or when the player's rank is 5 or
        // better.
        bigCrown.renderer.enabled = crown.renderer.enabled = (MyScoreBoard.isGlobalHS || MyScoreBoard.myRank <= 5) && MyScoreBoard.onSuccess;
        // At rank 6 in the player's own view the big crown is hidden, and the crown alone takes
        // its height.
        if (!MyScoreBoard.isGlobalHS && MyScoreBoard.myRank == 6)
        {
            //show crown below bigCrown
            crown.renderer.enabled = true;
            tempPosition = crown.transform.position;
            tempPosition.y = bigCrown.transform.position.y;
            crown.transform.position = tempPosition;
        }
        else
        {
            //show crown beside bigCrown
            tempPosition = crown.transform.position;
            tempPosition.y = crownYPos;
            crown.transform.position = tempPosition;
        }
    }

    public virtual void OnGUI()
    {

        GUI.SetNextControlName("Text1");
        float text_y = 0;
        float text_x = 0;
        if (MyScoreBoard.onSuccess)
        {
            // The field sits 0.7 units below textfield_background, converted to screen pixels.
            text_y = Camera.main.WorldToScreenPoint(new Vector3(0, textfield_background.transform.position.y - 0.7f, 0)).y;
            text_x = Camera.main.WorldToScreenPoint(new Vector3(textfield_background.transform.position.x, 0, 0)).x;
        }
        else
        {
            // Without a loaded scoreboard the field moves to (999, 999) instead of being skipped,
            // so it is still drawn and named.
            text_y = 999;
            text_x = 999;
        }
        // The field accepts at most 7 characters.
        playerName = GUI.TextField(new Rect(text_x, text_y, 200, 30), playerName, 7, guiStyle);

        PlayerPrefs.SetString("playerName", playerName);

        GUI.skin.settings.cursorColor = Color.black;
        // When nothing has focus, the field is focused again so typing goes into it.
        if (GUI.GetNameOfFocusedControl() == "")
            GUI.FocusControl("Text1");
    }
}
