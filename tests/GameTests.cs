using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes through its commands, one test after another (the engine is static),
// with PlayerPrefs in a temporary file and the log captured.
public class GameTests : IDisposable {
	/// <summary>
	/// A new empty file, which PlayerPrefs reads as having no keys, so each test starts with no
	/// saved values.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();
	readonly StringWriter log = new StringWriter();

	public GameTests() {
		// PlayerPrefs looks this variable up on every access, so it takes effect for every call
		// that follows.
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		// A test that paused or quit would otherwise leave timeScale at 0 or quit set for the next
		// one, freezing game time or cutting waits short.
		Time.timeScale = 1;
		Engine.quit = false;
		Console.SetOut(log);
	}

	public void Dispose() { File.Delete(prefs); }

	static void Do(params string[] commands) { foreach (string c in commands) Game.Command(c); }
	/// <summary>
	/// Searches only active objects, so Shown is false for hidden and for missing objects alike.
	/// </summary>
	static GameObject Find(string name) { return Engine.Objects.FirstOrDefault(o => o.name == name); }
	static bool Shown(string name) { return Find(name) != null; }
	static string Label(string name) { return Find(name).GetComponent<Text>().text; }
	/// <summary>
	/// Lists the shown objects named Vehicle n; a single name means exactly one vehicle is shown.
	/// </summary>
	static string Vehicles() { return string.Join(",", Engine.Objects.Where(o => o.name.StartsWith("Vehicle ")).Select(o => o.name)); }
	/// <summary>
	/// Splitting on the text gives one more piece than it has occurrences: a log with two matches
	/// splits into 3 pieces.
	/// </summary>
	int Count(string text) { return log.ToString().Split(text).Length - 1; }

	[Fact]
	public void MenuIn3D() {
		Game.Load(0);
		Do("click moreappsButton");
		Assert.True(Shown("exitDialog"));
		Assert.False(Shown("playButton") || Shown("moreappsButton"));
		Do("key Escape");
		Assert.True(Shown("trans"));
		Do("click exitDialogNoButton");
		Assert.False(Shown("exitDialog") || Shown("trans"));
		Assert.True(Shown("playButton") && Shown("moreappsButton"));
		Do("click moreappsButton", "click exitDialogYesButton");
		Assert.True(Engine.quit);
		// Load does not look at Engine.quit, so the menu can be built again after the quit above.
		Game.Load(0);
		Do("click playButton");
		Assert.Equal("Vehicle Selection", Engine.scene);
	}

	[Fact]
	public void MenuInUI() {
		PlayerPrefs.SetInt("RateUs", 1);
		Game.Load(0);
		Assert.Equal(1, Count("InterstitialAd.Show"));
		Assert.Equal(0, PlayerPrefs.GetInt("RateUs"));
		Button exit = Find("Exit").GetComponent<Button>();
		// Calling onClick directly runs no frame, unlike the click command; these two calls add
		// one show to the count.
		exit.onClick();
		exit.onClick();
		Assert.Equal(2, Count("InterstitialAd.Show"));
		Assert.True(Shown("exitDia"));
		Assert.False(Shown("Play") || Shown("More") || Shown("Exit"));
		Do("click No");
		Assert.True(Shown("Play") && Shown("More") && Shown("Exit"));
		Do("click More");
		Assert.Equal(1, Count("Application.OpenURL " + AdsTest.PublisherPage));
		Do("click Exit", "click Yes");
		Assert.True(Engine.quit);
		Game.Load(0);
		Do("click Play");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void FeedbackMail() {
		Game.Load(0);
		Do("click Feedback");
		// The pattern matches the logged Java call with its four quoted arguments, the second a
		// package name starting with com.
		Assert.Matches("Java com.oas.emailcompose.EmailActivity.sendEmail\\(\"[^\"]+\", \"com\\.[^\"]+\", \" 1, 1.0 \", \"admin@mail.example\"\\)", log.ToString());
	}

	[Fact]
	public void BrowsingWrapsBothWays() {
		PlayerPrefs.SetInt("totalScore", 70);
		Game.Load(1);
		Assert.Equal("Vehicle 0", Vehicles());
		Assert.Equal("Free", Label("price"));
		Assert.Equal("70", Label("totalCash"));
		// From the first vehicle, Previous wraps to the last (price 300), and RightArrow from the
		// last wraps back to the first.
		Do("click Previous");
		Assert.Equal("Vehicle 2", Vehicles());
		Assert.Equal("300", Label("price"));
		Assert.True(Shown("lock"));
		Do("key RightArrow");
		Assert.Equal("Vehicle 0", Vehicles());
		Assert.False(Shown("lock"));
		Do("click Next");
		Assert.Equal("150", Label("price"));
		Do("key LeftArrow");
		Assert.Equal("Vehicle 0", Vehicles());
	}

	[Fact]
	public void BuyingSpendsExactlyThePrice() {
		// 450 buys the second vehicle at 150, leaving 300, which then buys the third at 300,
		// leaving 0.
		PlayerPrefs.SetInt("totalScore", 450);
		Game.Load(1);
		Do("click Next", "click Unlock");
		Assert.Equal(300, PlayerPrefs.GetInt("totalScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle2"));
		Assert.False(Shown("lock") || Shown("Unlock"));
		Assert.Equal("300", Label("totalCash"));
		Assert.Equal(1, Count("Advertisement.Show"));
		Do("click Next", "click Unlock");
		Assert.Equal(0, PlayerPrefs.GetInt("totalScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle3"));
	}

	[Fact]
	public void TooFewPointsOpenTheLockedDialogAndFreezeBrowsing() {
		// One point short of the 150 price.
		PlayerPrefs.SetInt("totalScore", 149);
		Game.Load(1);
		Do("click Next", "click Unlock");
		Assert.True(Shown("diaBusLocked"));
		Assert.Equal(0, PlayerPrefs.GetInt("Vehicle2"));
		Assert.Equal(149, PlayerPrefs.GetInt("totalScore"));
		// While the locked dialog is open, neither the arrow key nor Next moves off Vehicle 1;
		// after OK, RightArrow goes on to Vehicle 2.
		Do("key RightArrow", "click Next");
		Assert.Equal("Vehicle 1", Vehicles());
		Do("click OK", "key RightArrow");
		Assert.False(Shown("diaBusLocked"));
		Assert.Equal("Vehicle 2", Vehicles());
	}

	[Fact]
	public void PlayLoadsTheLevelWithTheSelectedVehicle() {
		PlayerPrefs.SetInt("Vehicle3", 1);
		Game.Load(1);
		// The first Next shows Vehicle 1, whose key Vehicle2 is unset, so Play opens the locked
		// dialog; the second Next reaches Vehicle 2, unlocked by Vehicle3, and its index 2 is
		// saved as SelectedTruck.
		Do("click Next", "click Play");
		Assert.True(Shown("diaBusLocked"));
		Assert.Equal("Vehicle Selection", Engine.scene);
		Do("click OK", "click Next");
		Assert.False(Shown("lock"));
		Do("click Play");
		Assert.Equal("Level 01", Engine.scene);
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedTruck"));
		Game.Load(1);
		Do("click Back");
		Assert.Equal("Main Menu", Engine.scene);
	}

	[Fact]
	public void LevelStartShowsTheSelectedVehicleAndResets() {
		PlayerPrefs.SetInt("SelectedTruck", 1);
		// Static state left set on purpose, to check that starting a level clears it.
		ManagerScript.isGameOver = ManagerScript.isGamePaused = true;
		Time.timeScale = 0;
		// Index 2 is Level 01.
		Game.Load(2);
		Assert.Equal("Vehicle 1", Vehicles());
		Assert.False(ManagerScript.isGameOver || ManagerScript.isGamePaused);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, Count("Advertisement.Initialize"));
	}

	[Fact]
	public void DrivingMovesTheVehicleAndTurnsTheBoarAndRings() {
		Game.Load(2);
		Do("wait 1");
		// 51 frames (one from Load, 50 from wait 1) of 0.02 s at Vehicle 0's speed 10 give z 10.2.
		Assert.Equal(10.2, Find("Vehicle 0").transform.position.z, 1);
		Assert.True(Find("Ring").transform.forward.z < 0.99f);
		Do("wait 2");
		Transform boar = Find("boar").transform;
		Assert.True(boar.forward.x < 0 && boar.position.x < 24);
		Assert.True(Find("Vehicle 0").GetComponent<GameController>().Health < 100);
	}

	[Fact]
	public void RingsScoreByBothPathsAndShowTheFinishLine() {
		Game.Load(2);
		// Level 01's rings lie at z 30, 60 and 90: after 3 s only the first has been reached, and
		// after 9 s all three have, which brings up the finish line.
		Do("wait 3");
		Assert.Equal("50", Label("ScoreText"));
		Assert.False(Shown("finishLine"));
		Do("wait 6");
		Assert.Equal("150", Label("ScoreText"));
		Assert.True(Shown("finishLine"));
		PlayerPrefs.SetInt("SelectedTruck", 2);
		// Index 4 is Level 03, played with the fastest vehicle (speed 20), where CatchRings scores
		// the rings as well.
		Game.Load(4);
		Do("wait 5");
		Assert.Equal("150", Label("ScoreText"));
		Assert.Equal("Score: 30", Label("ringScore"));
		Assert.False(Shown("ring"));
		Assert.True(Shown("finishLine"));
		Do("wait 13");
		Assert.True(Shown("dia_success"));
		Assert.Equal(2, PlayerPrefs.GetInt("unlockedLevels"));
		Do("click Restart", "wait 2");
		Assert.Equal("Score: 10", Label("ringScore"));
		Assert.False(Shown("finishLine"));
	}

	[Fact]
	public void WinningSavesPointsThatBuyAVehicle() {
		Game.Load(2);
		// At speed 10, 13 s takes Vehicle 0 past the finish line at z 120.
		Do("wait 13");
		Assert.True(Shown("dia_success"));
		Assert.False(Shown("finishLine") || Shown("HUD") || Shown("Pause"));
		Assert.Equal(150, PlayerPrefs.GetInt("totalScore"));
		Assert.Equal(1, Count("Advertisement.Show"));
		Do("click MainMenu");
		Assert.Equal(1, Time.timeScale);
		Do("click Play");
		Assert.Equal("150", Label("totalCash"));
		Do("wait 1");
		Assert.True(Find("Vehicle 0").transform.forward.x > 0.99f);
		Do("click Next", "click Unlock");
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle2"));
	}

	[Fact]
	public void LosingOpensTheFailedDialogOrRestartsLevel01() {
		Game.Load(3);
		// Index 3 is Level 02, whose finish line lies at z 350.
		Do("wait 10");
		Assert.True(Shown("dia_failed"));
		Assert.Equal(1, Count("InterstitialAd.Show"));
		Assert.True(Find("boar").transform.forward.x < 0.99f);
		PlayerPrefs.SetInt("SelectedTruck", 1);
		Game.Load(3);
		// Level 02 gives the manager a time of 20: the failed dialog is not up at 19 s but is by
		// 21 s.
		Do("wait 19");
		Assert.False(Shown("dia_failed"));
		Do("wait 2");
		Assert.True(Shown("dia_failed"));
		Game.Load(4);
		// Level 03 pairs a GameController time of 19 with a manager time of 30; within this wait
		// the scene is back at Level 01.
		Do("wait 18.5");
		Assert.Equal("Level 01", Engine.scene);
	}

	[Fact]
	public void PauseResumeRestartNextAndMainMenu() {
		Game.Load(2);
		Do("click Pause", "wait 1");
		Assert.True(Shown("dia_pause"));
		// Only the Load frame moved the vehicle, by 0.02 s at speed 10, which is 0.2; the paused
		// frames add nothing.
		Assert.Equal(0.2, Find("Vehicle 0").transform.position.z, 1);
		Do("click Resume", "wait 1");
		Assert.False(Shown("dia_pause"));
		// The Resume frame and 50 more move it by 51 times 0.2, so z goes from 0.2 to 10.4.
		Assert.Equal(10.4, Find("Vehicle 0").transform.position.z, 1);
		Do("click Pause", "click Restart");
		// Restart reloads the level, so only its first frame has moved the vehicle.
		Assert.Equal(0.2, Find("Vehicle 0").transform.position.z, 1);
		Do("wait 13", "click Next");
		Assert.Equal("Level 02", Engine.scene);
		Do("click Pause", "click MainMenu");
		Assert.Equal("Main Menu", Engine.scene);
		Assert.Equal(1, Time.timeScale);
		PlayerPrefs.SetInt("SelectedTruck", 2);
		Game.Load(4);
		// Level 03 is the last scene, so Next asks for index 5, which LoadLevel only logs, leaving
		// the scene as it was.
		Do("wait 18", "click Next");
		Assert.Equal("Level 03", Engine.scene);
		Assert.Equal(1, Count("Scene 5 is not in the build list"));
	}
}
