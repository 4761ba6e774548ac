/*
 * Checks the scoring, saving and service rules with the SceneTest harness, each test starting from
 * a fresh scene and empty PlayerPrefs. Most tests play a level, set BikeController.score with a
 * "score" line and send OnGameComplete, then read the saved PlayerPrefs, the lit stars or the
 * count of printed service calls.
 */
using UnityEngine;
using Xunit;

public class RuleTests : SceneTest
{
	/// <summary>
	/// Level1's minimum is 1000 (1000 + 100 × 0), and the data give one star from 1001, two from
	/// 1501 and three at 2001; a score equal to a boundary stays below it.
	/// </summary>
	[Theory]
	[InlineData (0, 0)]
	[InlineData (1000, 0)]
	[InlineData (1001, 1)]
	[InlineData (1500, 1)]
	[InlineData (1501, 2)]
	[InlineData (2001, 3)]
	public void StarsNeedMoreThanMinScoreAndItsSteps (int score, int stars)
	{
		Play ("Level1");
		Do ("score " + score, "OnGameComplete", "wait 2");
		Assert.Equal (stars, PlayerPrefs.GetInt ("Level1"));
		Assert.True (PlayerPrefs.HasKey ("Level1"));
		for (int star = 0; star < 3; star++)
			Assert.Equal (star < stars, StarLit (star));
	}

	[Fact]
	public void AnEarlierLevelKeepsItsBestStarsAndTheProgress ()
	{
		PlayerPrefs.SetInt ("LevelCompleted", 4);
		PlayerPrefs.SetInt ("Level1", 3);
		Play ("Level1");
		Do ("score 0", "OnGameComplete", "wait 0.1");
		Assert.Equal (3, PlayerPrefs.GetInt ("Level1"));
		Assert.Equal (4, PlayerPrefs.GetInt ("LevelCompleted"));
		Assert.True (Locked (6));
	}

	[Fact]
	public void LockedLevelsAreRefusedAndTheLastLevelHasNoNext ()
	{
		PlayerPrefs.SetInt ("LevelCompleted", 28);
		Do ("OnLevelSelect Level30");
		Assert.True (Locked (30));
		Assert.False (Shown (ui.loadingpanel));
		Play ("Level29");
		Do ("score 0", "OnGameComplete", "OnNextLevel", "wait 6");
		Do ("OnGameComplete");
		Assert.False (ui.NextlevelButton.activeSelf);
	}

	[Fact]
	public void TheFifthLevelCompleteRequestIsSkipped ()
	{
		Play ("Level1");
		// The loop completes levels 1 to 4, loading the next each time, and the line after it
		// completes level 5: five completions, four requests.
		for (int level = 2; level <= 5; level++)
		{
			Do ("score 0", "OnGameComplete", "OnNextLevel", "wait 6");
		}
		Do ("OnGameComplete");
		Assert.Equal (4, Count ("Upsight request level_complete"));
	}

	[Fact]
	public void NoContentRequestsWithoutANetwork ()
	{
		Application.internetReachability = NetworkReachability.NotReachable;
		Play ("Level1");
		Do ("score 0", "OnGameComplete");
		Assert.Equal (0, Count ("Upsight"));
	}

	[Fact]
	public void VideoShowsOncePerGameOverAppearance ()
	{
		Play ("Level1");
		Do ("OnGameOver", "wait 1");
		Assert.Equal (1, Count ("HZVideoAd shown"));
		Do ("OnRepos", "OnGameOver", "wait 1");
		Assert.Equal (2, Count ("HZVideoAd shown"));
	}

	[Fact]
	public void SoundOffKeepsEngineAndStarsSilent ()
	{
		Do ("OnSoundOnOff OFF");
		Play ("Level1");
		Do ("score 2100", "OnGameComplete", "wait 2");
		Assert.False (SoundManger.instance.engineSound.isPlaying);
		Assert.False (SoundManger.instance.starSound.isPlaying);
	}
}
