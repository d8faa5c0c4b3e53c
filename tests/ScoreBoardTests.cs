using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

// Screen pixels on the highscore screen: Back 172 72, the switch 172 180, Submit 1072 72, and
// Refresh 820 288 while the board is not loaded.
public class ScoreBoardTests : IDisposable
{
	HttpListener server;

	/// <summary>The stand-in score server, on the port that the scene's MyScoreBoard was given.</summary>
	void Serve()
	{
		server = ScoreServer.Start(new Uri(Scenes.serverUrl).Port);
	}

	public void Dispose()
	{
		if (server != null)
			server.Stop();
	}

	static string Scores()
	{
		return new HttpClient().GetStringAsync(Scenes.serverUrl + "scores").Result;
	}

	static void Submit(string name, int score)
	{
		var form = new Dictionary<string, string> { { "name", name }, { "score", score.ToString() } };
		new HttpClient().PostAsync(Scenes.serverUrl + "submit", new FormUrlEncodedContent(form)).Result.EnsureSuccessStatusCode();
	}

	[Fact]
	public void TheBoardLoadsWhenTheServerAnswersAndShowsTheTopTenOrThePlayersOwnPart()
	{
		Play.Start();
		PlayerPrefs.SetString("playerName", "p09");
		string shown = Play.Do("tap 1068 108", "wait 0.1", "show");
		Assert.False(MyScoreBoard.onSuccess);
		Assert.Contains("btn_refresh at 820,288", shown);
		Assert.DoesNotContain("btn_submitScore at", shown);
		Assert.DoesNotContain("btn_HSSwitch at", shown);
		Serve();
		for (int rank = 1; rank <= 14; rank++)
			Submit("p" + rank.ToString("00"), 1500 - 100 * rank);
		shown = Play.Do("tap 820 288", "wait 0.1", "show");
		Assert.True(MyScoreBoard.onSuccess);
		Assert.Equal(9, MyScoreBoard.myRank);
		Assert.Contains("text \"1. p01 1400\n", shown);
		Assert.Contains("\n10. p10 500\n\"", shown);
		Assert.Contains("bigCrown at", shown);
		Assert.DoesNotContain("btn_refresh at", shown);
		// The player's own part starts 4 ranks above theirs; crowns only for rank 5 or better.
		shown = Play.Do("tap 172 180", "wait 0.1", "show");
		Assert.Contains("text \"5. p05 1000\n", shown);
		Assert.Contains("\n14. p14 100\n\"", shown);
		Assert.DoesNotContain("crown at", shown);
		// At rank 6 the small crown alone moves beside the first row, rank 2.
		shown = Play.Do("type p06", "tap 172 72", "tap 1068 108", "wait 0.1", "show");
		Assert.Equal(6, MyScoreBoard.myRank);
		Assert.Contains("text \"2. p02 1300\n", shown);
		Assert.DoesNotContain("bigCrown at", shown);
		Assert.Contains("crown at 366,576", shown);
		Play.Do("tap 172 180", "key escape", "wait 0.1");
		Assert.True(MyScoreBoard.isGlobalHS);
		Assert.Equal("game", Application.loadedLevelName);
		Assert.False(Engine.quit);
	}

	[Fact]
	public void ATypedNameAndTheHighScoreAreSubmittedOnce()
	{
		Play.Start();
		Serve();
		Play.Do("tap 640 360", "wait 1", "tap 640 360", "tap 640 360");
		int score = GameMaster.highscore;
		string shown = Play.Do("tap 1068 108", "wait 0.1", "type Alexandra", "show");
		Assert.Contains("btn_submitScore at 1072,72 sprite btn_submitScore_up alpha 1", shown);
		shown = Play.Do("tap 1072 72", "wait 0.1", "show");
		Assert.Equal("Alexand\t" + score + "\n", Scores());
		Assert.Equal("Alexand", PlayerPrefs.GetString("playerName"));
		Assert.Contains("text \"1. Alexand " + score + "\n", shown);
		Assert.Contains("btn_submitScore at 1072,72 sprite btn_submitScore_up alpha 0.5", shown);
		// A new high score brings Submit back; a submit the server doesn't take leaves it there.
		shown = Play.Do("tap 172 72", "tap 640 360", "wait 2", "tap 640 360", "tap 640 360", "tap 1068 108", "wait 0.1", "show");
		Assert.Contains("btn_submitScore at 1072,72 sprite btn_submitScore_up alpha 1", shown);
		server.Stop();
		server = null;
		Play.Do("tap 1072 72", "wait 0.1");
		Assert.Equal(0, PlayerPrefs.GetInt("isHighScoreSubmitted"));
	}
}
