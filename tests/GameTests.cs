/*
 * Plays the game end to end through Play: each test boots the program with its static fields reset
 * and the random seed fixed, then types commands such as tap, hold, tilt, wait, key, pause and
 * show. The tests check game statics, tagged or named objects and the text that "show" prints,
 * where positions are screen pixels. Because all of this state is global, the tests run one after
 * another. Timings are traced from the moment Play.Start hands over the game scene, about 2.1 s
 * after boot.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UntitledProject;
using Xunit;

// Screen pixels of the 1280x720 screen: 640 360 is its middle, away from the buttons; 212 108 is
// the reset button and 1068 108 the global high score button.
public class GameTests
{
	[Fact]
	public void TheSplashGoesToTheGameScene()
	{
		Play.Boot();
		// The scene change falls between 1.9 s and 2.1 s after boot, so each wait sits on one side
		// of it.
		Play.Do("wait 1.9");
		Assert.Equal("splash", Application.loadedLevelName);
		Play.Do("wait 0.2");
		Assert.Equal("game", Application.loadedLevelName);
	}

	[Fact]
	public void ATapAwayFromTheButtonsStartsARun()
	{
		Play.Start();
		LivesUI.die(1);
		AdMobPlugin.ShowBannerView();
		// Lost life and shown banner are left over on purpose; the tap on the reset button must
		// not start a run, so gameOver stays true.
		Play.Do("tap 212 108");
		Assert.True(GameMaster.gameOver);
		string shown = Play.Do("tap 640 360", "wait 1", "show");
		Assert.False(GameMaster.gameOver);
		// One second of running is expected to score about 20, with 5 either way for frame timing.
		Assert.InRange(GameMaster.score, 15, 25);
		Assert.NotEmpty(Play.Tagged("Obstacle"));
		Assert.Contains("Life 1 at 122,670 sprite life alpha 1", shown);
		Assert.Contains("TouchToRestart_x2 at", shown);
		Assert.Contains("ad banner hidden", shown);
	}

	[Fact]
	public void TiltMovesThePlayerAndOffScreenItComesBack()
	{
		Play.Start();
		Transform player = Play.Find("Player").transform;
		Play.Do("tilt 0.2 -0.5", "wait 0.5");
		// Half a second at tilt 0.2 should move the player about 2 units right; the range gives
		// 0.2 either way.
		Assert.InRange(player.position.x, 1.8f, 2.2f);
		Play.Do("tilt 0 -1", "wait 0.5");
		Assert.InRange(player.position.y, -2.2f, -1.8f);
		// At 6 a second it leaves the screen after about 1.2 s, and starts again from the origin.
		Play.Do("tilt 1 -0.5", "wait 2");
		Assert.InRange(player.position.x, 0, 8);
	}

	[Fact]
	public void ObstaclesChainAndTheGameGetsHarderOnItsTimers()
	{
		Play.Start();
		// With its collider off the player cannot be hit, so the run lasts the whole test.
		Play.Find("Player").collider2D.enabled = false;
		Play.Do("tap 640 360", "wait 0.1");
		GameObject first = Play.Tagged("Obstacle").Single();
		Play.Do("wait 1");
		Assert.Equal(2, Play.Tagged("Obstacle").Length);
		Play.Do("wait 3");
		Assert.DoesNotContain(first, Play.Tagged("Obstacle"));
		// The asserted speeds, -7 at 4.1 s, -7.25 at 5.1 s and -8 at 20.1 s, fit one step of -0.25
		// every 5 s of run.
		Assert.Equal(-7f, GameMaster.gameSpeed);
		Play.Do("wait 1");
		Assert.Equal(-7.25f, GameMaster.gameSpeed);
		Assert.Empty(Play.Tagged("Spike"));
		Play.Do("wait 10");
		Assert.NotEmpty(Play.Tagged("Spike"));
		Assert.Equal(3, ObstacleMaster.obstacleCount);
		Assert.Equal(8f, GameMaster.obstacleSpread);
		Play.Do("wait 5");
		Assert.Equal(7f, GameMaster.obstacleSpread);
		Assert.Equal(-8f, GameMaster.gameSpeed);
		Assert.True(Play.Tagged("Spike").Length > 10);
	}

	[Fact]
	public void HitsCostLivesWithAFlashingBreakBetween()
	{
		Play.Start();
		Play.Do("tap 640 360", "wait 0.1");
		// Each Robin copy is dropped at 0,0 to hit the player.
		Play.Drop("Robin", 0, 0);
		string shown = Play.Do("wait 0.1", "show");
		Assert.Equal(2, GameMaster.playerLives);
		// Life icons are 116 pixels apart, so life 3 sits at 122 + 2 × 116 = 238.
		Assert.Contains("Life 3 at 238,670 sprite death alpha 0.65", shown);
		// Still hit, then flashing for 2.1 s from 1 s after the hit.
		Play.Drop("Robin", 0, 0);
		// The drops come 0.1 s, 1.6 s and 3.7 s after the first hit, and only the last falls after
		// the break ends at 1 + 2.1 = 3.1 s.
		Play.Do("wait 1.5");
		Play.Drop("Robin", 0, 0);
		Play.Do("wait 0.1");
		Assert.Equal(2, GameMaster.playerLives);
		Play.Do("wait 2");
		Play.Drop("Robin", 0, 0);
		Play.Do("wait 0.1");
		Assert.Equal(1, GameMaster.playerLives);
		Play.Do("wait 3.5");
		Play.Drop("Robin", 0, 0);
		shown = Play.Do("wait 0.1", "show");
		Assert.True(GameMaster.gameOver);
		Assert.Contains("ad banner shown", shown);
	}

	[Fact]
	public void CollectablesAddScoreAndTimersChangeTheSpeedForAWhile()
	{
		Play.Start();
		Play.Do("tap 640 360", "wait 0.1");
		int before = GameMaster.score;
		Play.Drop("Crown", 0, 0);
		string shown = Play.Do("wait 0.1", "show");
		// The upper bound leaves room for the few points the run itself adds in 0.1 s.
		Assert.InRange(GameMaster.score - before, 100, 103);
		Assert.Contains("text \"+100\" alpha 1", shown);
		Play.Do("wait 1");
		Assert.Null(Play.Find("addedScore(Clone)"));
		Assert.Null(Play.Find("Crown"));
		before = GameMaster.score;
		Play.Drop("Big Crown", 0, 0);
		Play.Do("wait 0.1");
		Assert.InRange(GameMaster.score - before, 500, 503);
		// One Crown and one Big Crown are expected to bring the count to 6.
		Assert.Equal(6, GameMaster.crownCount);
		Play.Drop("Timer Up", 0, 0);
		Play.Do("wait 0.1");
		// Timer Up adds a boost of -10 to -7, and it is gone again within 1.1 s.
		Assert.Equal(-17f, GameMaster.gameSpeed);
		Play.Do("wait 1");
		Assert.Equal(-7f, GameMaster.gameSpeed);
		// A speed step during the boost stops at the cap less the boost, so its end leaves the cap.
		GameMaster.gameSpeed = -24.9f;
		GameMaster.speedInterval = 0.5f;
		Play.Drop("Timer Up", 0, 0);
		Play.Do("wait 1.1");
		// The boost takes -24.9 to -34.9, a step within the next 0.5 s stops at -35, and the end
		// of the boost adds back 10, leaving exactly -25.
		Assert.Equal(-25f, GameMaster.gameSpeed);
	}

	[Fact]
	public void ANewHighScoreIsKeptAndReadBackOnTheNextStart()
	{
		Play.Start();
		// The flag is set to 1 first, so the assertion can show that a new record clears it.
		PlayerPrefs.SetInt("isHighScoreSubmitted", 1);
		string shown = Play.Do("tap 640 360", "wait 1", "tap 640 360", "tap 640 360", "show");
		int score = GameMaster.score;
		Assert.Contains("NewRecord at 640,432 text \"New Record!\"", shown);
		Assert.Equal(score, PlayerPrefs.GetInt("MyHighscore"));
		Assert.Equal(0, PlayerPrefs.GetInt("isHighScoreSubmitted"));
		// Keeping the prefs file lets the next start read back the saved high score.
		Play.Start(keepPrefs: true);
		Assert.Contains("HighScore at 1152,684 text \"" + score + "\"", Play.Do("show"));
		// The run is ended at once and scores below the record, so no New Record text is shown.
		shown = Play.Do("tap 640 360", "tap 640 360", "tap 640 360", "show");
		Assert.Contains("NewRecord at 640,432 text \"\"", shown);
		Assert.Equal(score, GameMaster.highscore);
	}

	[Fact]
	public void TwoTapsDuringARunEndIt()
	{
		Play.Start();
		Play.Do("tap 640 360", "wait 0.5");
		string shown = Play.Do("tap 640 360", "show");
		Assert.False(GameMaster.gameOver);
		Assert.Contains("TouchToRestart_x1 at", shown);
		Assert.DoesNotContain("TouchToRestart_x2 at", shown);
		shown = Play.Do("tap 640 360", "show");
		Assert.True(GameMaster.gameOver);
		Assert.DoesNotContain("TouchToRestart_x1 at", shown);
		Assert.Contains("ad banner shown", shown);
		Assert.Empty(Play.Tagged("Obstacle"));
		// One tap, then the last life lost: the next run still takes two taps.
		Play.Do("tap 640 360", "wait 0.1", "tap 640 360");
		GameMaster.playerLives = 1;
		Play.Drop("Robin", 0, 0);
		Play.Do("wait 0.1");
		Assert.True(GameMaster.gameOver);
		// The first tap starts the run, and the second counts only as one tap toward ending it, so
		// gameOver stays false.
		Play.Do("tap 640 360", "wait 0.1", "tap 640 360");
		Assert.False(GameMaster.gameOver);
	}

	[Fact]
	public void HoldingTheResetButtonTwoSecondsClearsTheHighScore()
	{
		Play.Start();
		GameMaster.highscore = 300;
		// A hold of 1.5 s is too short; the next hold of 2.2 s passes the 2 s mark.
		Play.Do("wait 0.1", "hold 212 108 1.5");
		Assert.Equal(300, GameMaster.highscore);
		Play.Do("hold 212 108 2.2");
		Assert.Equal(0, GameMaster.highscore);
		Assert.Equal(0, PlayerPrefs.GetInt("MyHighscore"));
		Assert.True(GameMaster.gameOver);
	}

	[Fact]
	public void TheGlobalHighScoreButtonLoadsTheScoreboard()
	{
		Play.Start();
		Play.Do("tap 1068 108");
		Assert.Equal("highscore", Application.loadedLevelName);
	}

	[Fact]
	public void BackgroundsTileAndCloudsDriftAndRain()
	{
		Play.Start();
		for (int second = 0; second < 12; second++)
		{
			int[] tiles = Regex.Matches(Play.Do("wait 1", "show"), @"Background at (-?\d+),").Select(m => int.Parse(m.Groups[1].Value)).OrderBy(x => x).ToArray();
			// The tiles must cover the whole 1280-pixel width, and neighbours must stand 720
			// pixels apart, with 2 pixels of slack for rounding.
			Assert.True(tiles[0] <= 0 && tiles.Last() + 720 >= 1280);
			for (int i = 1; i < tiles.Length; i++)
				Assert.InRange(tiles[i] - tiles[i - 1], 718, 722);
		}
		GameObject cloud = Play.Find("Cloud(Clone)");
		float x = cloud.transform.position.x;
		GameObject drop = Play.Find("Raindrop(Clone)");
		// The search gives up after 600 frames of 0.02 s, which is 12 s.
		for (int frame = 0; drop == null && frame < 600; frame++)
		{
			Play.Do("wait 0.02");
			drop = Play.Find("Raindrop(Clone)");
		}
		Assert.NotNull(drop);
		Assert.True(drop.transform.position.y > -5);
		Play.Do("wait 2.5");
		Assert.True(cloud.transform.position.x < x);
		// After 2.5 s the first live Raindrop copy is expected to be a different one.
		Assert.NotSame(drop, Play.Find("Raindrop(Clone)"));
		// Each cloud keeps its own time: two that appear together each rain once 5 s later (x 280 and 1000 on the screen).
		Play.Drop("Cloud", -5, 3);
		Play.Drop("Cloud", 5, 3);
		string shown = Play.Do("wait 4.9", "show");
		// No drop is expected under these clouds at 4.9 s, then exactly one under each at 5.1 s.
		Assert.DoesNotMatch(@"Raindrop\(Clone\) at (280|1000),", shown);
		shown = Play.Do("wait 0.2", "show");
		Assert.Single(Regex.Matches(shown, @"Raindrop\(Clone\) at 280,"));
		Assert.Single(Regex.Matches(shown, @"Raindrop\(Clone\) at 1000,"));
	}

	[Fact]
	public void TheMusicPitchFollowsTheGameSpeed()
	{
		Play.Start();
		Music music = Play.Find("Music").GetComponent<Music>();
		Play.Do("tap 640 360", "wait 5.2");
		Assert.True(music.loop.isPlaying);
		// At 5.2 s the speed is -7.25, so the pitch should be 1 + (7.25 / 7 − 1) / 4 ≈ 1.0089,
		// checked to 4 decimals.
		Assert.Equal(1 + (7.25f / 7 - 1) / 4, music.loop.pitch, 4);
		Assert.Equal(music.loop.pitch, music.start.pitch);
	}

	[Fact]
	public void PauseStopsTheScrollingAndResumeBringsBackTheSpeed()
	{
		Play.Start();
		Play.Do("tap 640 360", "wait 0.5", "pause");
		Transform obstacle = Play.Tagged("Obstacle")[0].transform;
		float x = obstacle.position.x;
		Play.Do("wait 0.5");
		// While paused, the obstacle must not move at all over 0.5 s.
		Assert.Equal(x, obstacle.position.x);
		Play.Do("resume", "wait 0.1");
		Assert.Equal(-7f, GameMaster.gameSpeed);
		Assert.True(obstacle.position.x < x);
	}

	[Fact]
	public void EscapeQuitsOnlyOnTheGameOverScreen()
	{
		Play.Start();
		// During a run, one tap and Escape must not quit the game.
		Play.Do("tap 640 360", "key escape");
		Assert.False(Engine.quit);
		Play.Do("tap 640 360", "tap 640 360", "key escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ANewRunWaitsUntilATimerHasRunOut()
	{
		Play.Start();
		Play.Do("tap 640 360", "wait 0.1");
		Play.Drop("Timer Down", 0, 0);
		// Two taps end the run, but the third must not start a new one while the Timer Down is
		// still running.
		Play.Do("wait 0.1", "tap 640 360", "tap 640 360", "tap 640 360");
		Assert.True(GameMaster.gameOver);
		Play.Do("wait 2", "tap 640 360");
		Assert.False(GameMaster.gameOver);
		// After 2 s the timer has run out, so a single tap starts a run at the base speed.
		Assert.Equal(-7f, GameMaster.gameSpeed);
	}

	[Fact]
	public void AnUnreadableLineIsReportedAndSkipped()
	{
		Play.Start();
		var output = new StringWriter();
		// The first three lines cannot be read, but the last tap must still be played and start a
		// run.
		Host.Run(new StringReader("tap here\nfly 1 2\nkey space\ntap 640 360\n"), output);
		Assert.Equal(3, Regex.Matches(output.ToString(), "can't read").Count);
		Assert.False(GameMaster.gameOver);
	}
}
