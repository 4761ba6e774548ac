/*
 * Drives the start scene with typed lines, as Example.Do takes them, and checks the UI objects,
 * PlayerPrefs and printed log that follow. SceneTest rebuilds the scene in each test's
 * constructor, runs the opening frame on the first Do and collects what is printed afterwards for
 * Count. Timed steps run through "wait", at sixty frames per second. The engine, PlayerPrefs and
 * the singletons are static, so the assembly attribute runs the tests one at a time.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test gets a fresh start scene from the example, with empty PlayerPrefs.
public abstract class SceneTest
{
	protected UIManager ui;
	StringWriter log = new StringWriter ();
	bool started;

	protected SceneTest ()
	{
		// Reset comes before Build because Build adds its objects to the shared Engine.objects;
		// output goes to the log only afterwards, so the line printed when Build starts the music
		// is never counted.
		Engine.Reset ();
		ui = Example.Build ();
		Console.SetOut (log);
	}

	// Typed lines as the example takes them, after its first frame; returns what the screen
	// shows after the last.
	protected string Do (params string[] lines)
	{
		// The opening frame waits for the first Do, so PlayerPrefs that a test stores before then
		// are already in place for the components' Awake and Start.
		if (!started)
			Engine.Frame ();
		started = true;
		string screen = null;
		foreach (string line in lines)
			screen = Example.Do (line);
		return screen;
	}

	/// <summary>
	/// Six seconds is 360 frames, which the tests treat as enough for the loading panel to finish
	/// and the level to load.
	/// </summary>
	protected void Play (string level) { Do ("OnLevelSelect " + level, "wait 6"); }
	/// <summary>
	/// Counts literal text over everything printed since the constructor.
	/// </summary>
	protected int Count (string printed) { return Regex.Matches (log.ToString (), Regex.Escape (printed)).Count; }
	/// <summary>
	/// Checks only the object's own flag, unlike Example.Shown, which also checks parents and panel
	/// alpha.
	/// </summary>
	protected static bool Shown (Component c) { return c.gameObject.activeSelf; }
	/// <summary>
	/// Child 1 is the Lock object that Build adds after Number.
	/// </summary>
	protected bool Locked (int level) { return ui.Levels [level - 1].transform.GetChild (1).gameObject.activeSelf; }
	/// <summary>
	/// Child 0 is the Shine object, which stays inactive until the star is lit.
	/// </summary>
	protected bool StarLit (int star) { return LevelComplete.instance.stars [star].transform.GetChild (0).gameObject.activeSelf; }
}

public class JobTests : SceneTest
{
	[Fact]
	public void StartUpOpensTheLevelsUpToTheOneAfterTheSave ()
	{
		// Stored before the opening frame; the test expects a save of 4 to leave levels 1 to 5
		// open.
		PlayerPrefs.SetInt ("LevelCompleted", 4);
		Do ("wait 0");
		Assert.Equal (60, Application.targetFrameRate);
		for (int level = 1; level <= 30; level++)
			Assert.Equal (level > 5, Locked (level));
		Assert.Equal ("ON", PlayerPrefs.GetString ("SOUND"));
		Assert.Equal ("RateButton", ui.rateButtObj.name);
		Assert.Equal ("Music", ui.soundEnDi.name);
		Assert.False (Shown (ui.leftArrow));
	}

	[Fact]
	public void HomeMenuOpensAndBacksOutOfItsPanels ()
	{
		Do ("OnPlay");
		Assert.True (Shown (ui.levelPanel));
		Assert.False (ui.rateButtObj.activeSelf);
		// After OnBack's own frame, the 85 frames of "wait 1.4" still leave the rate button
		// hidden, and the 13 frames of "wait 0.2" bring it back.
		Do ("OnBack", "wait 1.4");
		Assert.False (ui.rateButtObj.activeSelf);
		Do ("wait 0.2");
		Assert.True (ui.rateButtObj.activeSelf);
		Do ("OnSetting");
		Assert.True (ui.setting.activeSelf && !ui.home.activeSelf);
		Do ("Escape");
		Assert.True (ui.home.activeSelf && !ui.setting.activeSelf);
		Assert.True (Application.quitRequested);
		Do ("OnHelp");
		Assert.True (ui.instructionPanel.transform.GetChild (1).gameObject.activeSelf);
		Do ("OnHelpback");
		Assert.True (Shown (ui.homePanel) && !Shown (ui.instructionPanel));
		Do ("OnupGrade");
		Assert.True (Shown (ui.bikeSelectionPanel) && !Shown (ui.homePanel));
		Do ("OnSelectBike");
		Assert.True (Shown (ui.homePanel) && !Shown (ui.bikeSelectionPanel));
	}

	[Fact]
	public void LevelArrowsSpringThePagesAndHideAtTheEnds ()
	{
		// Each right arrow springs the scroll view 1000 further left, across three pages at x 0,
		// -1000 and -2000; "wait 2" gives the SpringPanel 121 frames to settle.
		Do ("OnRightArrow", "wait 2");
		Assert.Equal (-1000f, ui.levelScrollView.transform.localPosition.x);
		Assert.True (Shown (ui.leftArrow) && Shown (ui.rightArrow));
		Do ("OnRightArrow", "wait 2");
		Assert.Equal (-2000f, ui.levelScrollView.transform.localPosition.x);
		Assert.False (Shown (ui.rightArrow));
		Do ("OnLeftArrow", "OnLeftArrow", "wait 2");
		Assert.Equal (0f, ui.levelScrollView.transform.localPosition.x);
		Assert.False (Shown (ui.leftArrow));
	}

	[Fact]
	public void SelectingAnOpenLevelLoadsIt ()
	{
		Do ("OnLevelSelect Level1");
		Assert.True (Shown (ui.loadingpanel));
		string screen = Do ("wait 6");
		Assert.Equal (1f, ui.loadingSlider.value);
		Assert.Equal ("Level1", Application.loadedLevelName);
		Assert.Contains ("panels: InGamePlayPanel InstructionPanel |", screen);
		Assert.Contains ("LevelDisplay=\"Level 1\" CollectedCoins=\"0/10\"", screen);
		Assert.Contains ("EngineSound", screen);
		Assert.Equal (1, Count ("Upsight preload game_launch"));
		Assert.Equal (1, Count ("Upsight preload level_complete"));
	}

	[Fact]
	public void EscapePausesALevelAndGoesOnAfterASecond ()
	{
		Play ("Level1");
		Do ("Escape");
		Assert.True (Shown (ui.pausePanel) && !Shown (ui.inGamePlayPanel));
		// A second Escape straight after pausing leaves the pause panel up; after "wait 1.1" (67
		// frames), the next Escape resumes.
		Do ("Escape");
		Assert.True (Shown (ui.pausePanel));
		Do ("wait 1.1", "Escape");
		Assert.True (Shown (ui.inGamePlayPanel) && !Shown (ui.pausePanel));
		Assert.Equal (1f, Time.timeScale);
		Do ("Escape", "wait 1.1", "OnContinue", "Escape");
		Assert.True (Shown (ui.pausePanel));
		Do ("OnPause");
		// A second TestPro object appears while paused; the frame that wakes it must leave the
		// time scale at 1.
		new GameObject ("Music2").AddComponent<TestPro> ();
		Do ("wait 0");
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void ScoreLabelShowsTheBikeScore ()
	{
		Do ("score 250");
		Assert.Equal ("250", ui.scoreDisplay.text);
	}

	[Fact]
	public void CompletingALevelCountsTheScoreLightsStarsAndSaves ()
	{
		Play ("Level1");
		Assert.True (Locked (2));
		// Level1's minimum is 1000, so 1600 earns two stars; the shown score counts up, reading 40
		// after the message's frame, 60 one frame later and 1600 by the end of the 121 frames of
		// "wait 2".
		Do ("score 1600", "OnGameComplete");
		Assert.False (Shown (ui.inGamePlayPanel));
		Assert.Equal (1f, ui.levelCompletePanel.alpha);
		Assert.Equal ("40", LevelComplete.instance.score.text);
		Do ("wait 0");
		Assert.Equal ("60", LevelComplete.instance.score.text);
		Do ("wait 2");
		Assert.Equal ("1600", LevelComplete.instance.score.text);
		Assert.True (StarLit (0) && StarLit (1) && !StarLit (2));
		Assert.Equal (2, Count ("StarSound plays"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Level1"));
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelCompleted"));
		Assert.False (Locked (2));
		Assert.True (ui.NextlevelButton.activeSelf);
		Assert.Equal (1, Count ("Upsight request level_complete"));
	}

	[Fact]
	public void NextLevelLoadsTheFollowingOneWithoutInstructions ()
	{
		Play ("Level1");
		Do ("OnHelpback", "score 0", "OnGameComplete", "OnNextLevel");
		Assert.True (Shown (ui.loadingpanel));
		string screen = Do ("wait 6");
		Assert.Equal ("Level2", Application.loadedLevelName);
		Assert.Contains ("panels: InGamePlayPanel |", screen);
		Assert.Contains ("LevelDisplay=\"Level 2\" CollectedCoins=\"0/11\"", screen);
	}

	[Fact]
	public void GameOverShowsAVideoAndRetryPutsTheBikeBack ()
	{
		Play ("Level1");
		Do ("OnGameOver", "wait 0.5");
		Assert.True (Shown (ui.gameOverPanel));
		Assert.Equal (1, Count ("HZVideoAd shown"));
		BikeController.instance.characterRagdoll.SetActive (true);
		BikeController.instance.transform.position = new Vector3 (50, 0, 0);
		Do ("OnRepos");
		Assert.False (BikeController.instance.characterRagdoll.activeSelf);
		Assert.Equal (0f, BikeController.instance.transform.position.x);
		Assert.False (UIManager.isGameStart);
		Do ("wait 0.7");
		Assert.True (UIManager.isGameStart);
		Do ("OnMenu");
		Assert.Equal ("StartScene", Application.loadedLevelName);
		Do ("OnReplay", "wait 3");
		Assert.Equal ("Level1", Application.loadedLevelName);
		Assert.Equal (0f, ui.fadepanel.alpha);
		Assert.True (Shown (ui.inGamePlayPanel));
		Do ("OnReset");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void SoundButtonsSaveTheSettingAndStopOrPlayTheMusic ()
	{
		Do ("wait 0", "OnSoundOnOff OFF");
		Assert.Equal ("OFF", PlayerPrefs.GetString ("SOUND"));
		Assert.False (ui.soundEnDi.GetComponent<AudioSource> ().isPlaying);
		Do ("OnSoundOnOff ON");
		Assert.Equal ("ON", PlayerPrefs.GetString ("SOUND"));
		Assert.True (ui.soundEnDi.GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void BikeArrowsSlideTheBikesOneAtATime ()
	{
		Do ("OnupGrade");
		Assert.False (Shown (ui.bikeLeftArrow));
		// The second press comes while the first slide is running and changes nothing, so the
		// counter reaches only 1: Bike1 goes from 0 to 1000 and Bike2 from -1000 to 0.
		Do ("OnRightArrowBike", "OnRightArrowBike", "wait 1.1");
		Assert.Equal (1, ui.bikeCounter);
		Assert.Equal (1000f, ui.Bikes [0].localPosition.x);
		Assert.Equal (0f, ui.Bikes [1].localPosition.x);
		Do ("OnRightArrowBike", "wait 1.1");
		Assert.Equal (2, ui.bikeCounter);
		Assert.False (Shown (ui.bikeRightArrow));
		Do ("OnLeftArrowBike", "wait 1.1");
		Assert.Equal (1, ui.bikeCounter);
		Assert.True (Shown (ui.bikeLeftArrow) && Shown (ui.bikeRightArrow));
	}

	[Fact]
	public void AdCallsReachTheAdService ()
	{
		// The Heyzap stub makes a fetched ad available only from the next frame, and the 7 frames
		// of "wait 0.1" give that time before IncentiveADS.
		Do ("ShowBanner", "hidebanner", "ShowInter", "ShowVideo", "wait 0.1", "IncentiveADS", "TestSuit");
		Assert.Equal (1, Count ("Heyzap started"));
		Assert.Equal (1, Count ("Heyzap banner shown at top"));
		Assert.Equal (1, Count ("Heyzap banner hidden"));
		Assert.Equal (1, Count ("Heyzap interstitial shown"));
		Assert.Equal (1, Count ("HZVideoAd shown"));
		Assert.Equal (1, Count ("HZIncentivizedAd shown"));
		Assert.Equal (1, Count ("Heyzap test suite shown"));
	}

	[Fact]
	public void RePosYJSMovesItsObjectOnAwake ()
	{
		Do ("wait 0");
		Vector3 position = Engine.objects.Find (g => g.name == "RePos").transform.position;
		Assert.Equal ((-623f, -290.19f, 0f), (position.x, position.y, position.z));
	}

	[Fact]
	public void ResumingTheAppSendsAnAppOpenRequest ()
	{
		Do ("pause");
		Assert.Equal (0, Count ("Upsight app open"));
		Do ("resume");
		Assert.Equal (1, Count ("Upsight app open"));
	}
}
