using UnityEngine;
using System.Collections;

/// <summary>
/// Loads the global scoreboard from the score server, shows it, and submits the player's high
/// score. Players are told apart by the name kept in PlayerPrefs "playerName".
/// </summary>
[System.Serializable]
public class MyScoreBoard: MonoBehaviour
{
	public string serverUrl = "http://localhost:8080/";
	public GUIText board;
	//which board shows: the global top 10, or the player's own part of it
	[System.NonSerialized]
	public static bool isGlobalHS = true;
	//the last load from the score server worked
	[System.NonSerialized]
	public static bool onSuccess;
	//the player's rank on the global board, 0 while the name is not on it
	[System.NonSerialized]
	public static int myRank;
	private string[] names = new string[0];
	private string[] scores = new string[0];

	public virtual void Start()
	{
		refresh();
	}

	public virtual void Update()
	{
		// The player's own board starts 4 ranks above myRank, so ranks 1 and 2 sit beside the
		// crowns while myRank is 5 or better.
		int firstRank = isGlobalHS ? 1 : (int) Mathf.Max(1, myRank - 4);
		string rows = "";
		for (int rank = firstRank; rank < firstRank + 10 && rank <= names.Length; rank++)
			rows += rank + ". " + names[rank - 1] + " " + scores[rank - 1] + "\n";
		board.text = rows;
	}

	public virtual void refresh()
	{
		StartCoroutine(loadBoard());
	}

	public virtual void submitScore()
	{
		StartCoroutine(sendScore());
	}

	//the server answers a line "name<tab>score" for every name, best first
	private IEnumerator loadBoard()
	{
		WWW www = new WWW(serverUrl + "scores");
		yield return www;
		onSuccess = www.error == null;
		if (!onSuccess)
			yield break;
		string[] lines = www.text.Split(new char[] {'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
		names = new string[lines.Length];
		scores = new string[lines.Length];
		string playerName = PlayerPrefs.GetString("playerName");
		myRank = 0;
		for (int i = 0; i < lines.Length; i++)
		{
			string[] row = lines[i].Split('\t');
			names[i] = row[0];
			scores[i] = row[1];
			if (myRank == 0 && names[i] == playerName)
				myRank = i + 1;
		}
	}

	private IEnumerator sendScore()
	{
		WWWForm form = new WWWForm();
		form.AddField("name", PlayerPrefs.GetString("playerName"));
		form.AddField("score", PlayerPrefs.GetInt("MyHighscore"));
		WWW www = new WWW(serverUrl + "submit", form);
		yield return www;
		if (www.error == null)
		{
			//HighscoreMaster greys Submit out until there is a new high score
			PlayerPrefs.SetInt("isHighScoreSubmitted", 1);
			refresh();
		}
	}
}
