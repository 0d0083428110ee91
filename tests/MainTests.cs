/*
 * Plays the main scene and checks the jump, score, level, avatar-unlock, camera and scenery rules.
 * StartRun saves PlayerPrefs, restarts and starts a run; TapFalling steps single frames until the
 * character is falling below a height and taps there; Until steps frames, at most 3000, and fails
 * if its condition never holds. The jump a tap earns is read from the character's TweenPosition
 * target height.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainTests : GameTest
{
	/// <summary>
	/// Looked up afresh on each read, so after a restart it is the new run's character.
	/// </summary>
	private ThrowObject Character { get { return UnityEngine.Object.FindObjectOfType<ThrowObject>(); } }
	private float Y { get { return Character.transform.position.y; } }

	private void StartRun()
	{
		// Saved first, so the PlayerPrefs file holds the values the test set when Restart runs.
		PlayerPrefs.Save();
		Restart();
		Do("click StartButton", "wait 0.5", "tap");
	}

	/// <summary>Runs until the character falls below the height given, then taps; returns the tap's height.</summary>
	private float TapFalling(float below)
	{
		float last = Y;
		bool above = false;
		// The loop breaks only once the character has been over 0.5 above the mark and is now both
		// lower than a frame ago and below it, so it never taps on the way up; after 6000 frames
		// it taps wherever the character is.
		for (int i = 0; i < 6000; i++)
		{
			Host.Frames(1);
			above |= Y > below + 0.5f;
			if (above && Y < last && Y < below) break;
			last = Y;
		}
		float height = Y;
		Do("tap");
		return height;
	}

	private static void Until(System.Func<bool> done)
	{
		for (int i = 0; i < 3000 && !done(); i++) Host.Frames(1);
		Assert.True(done());
	}

	private float Jump { get { return Character.GetComponent<TweenPosition>().to.y; } }

	[Fact]
	public void RunBouncesHigherThenEndsWithExplosionAndSavedScores()
	{
		StartRun();
		Assert.Null(Find("StartBoard"));
		float h = TapFalling(2.8f);
		// The jump peaks for a tap at height 2: at 2.8, 7 * (2 - |1 - 1.4|) = 7 * 1.6 = 11.2.
		Assert.Equal(7f * (2f - System.Math.Abs(1f - h * 0.5f)), Jump, 2);
		Assert.NotNull(Find("GoodPopup"));
		Assert.Contains("sound: se_critical_jump", Output);
		float jump = Jump;
		Until(() => Find("GameOverBoard") != null);
		Assert.NotNull(Find("Explosion(Clone)"));
		Transform camera = Find("MainCamera").transform;
		Host.Frames(2);
		Assert.NotEqual(4.2f, camera.position.y);
		Assert.Contains("sound: se_drop", Output);
		float best = PlayerPrefs.GetFloat("HighScoreHeight");
		// The best and the EXP keep only the jump's whole part while the total keeps the fraction:
		// a jump of 11.2 saves 11 and 11.2.
		Assert.Equal((int)jump, best);
		Assert.Equal(jump, PlayerPrefs.GetFloat("AllScoreValue"), 2);
		Assert.Equal((int)jump, PlayerPrefs.GetInt("NowLevelEXP"));
		Do("wait 0.6");
		Assert.Null(Find("Explosion(Clone)"));
		// The camera is off 4.2 just after the game-over board appears and back at 4.2 once the
		// explosion is gone.
		Assert.Equal(4.2f, camera.position.y);
		Do("wait 0.5");
		Assert.Equal("Scene_Title", Engine.sceneName);
		Assert.Equal(best + "mm", TextOf("HighScoreText"));
		Assert.NotNull(Find("HighScoreIcon"));
	}

	[Fact]
	public void HighTapIsNotCriticalAndMissedOrLockedTapsEndTheRun()
	{
		StartRun();
		TapFalling(4f);
		// 7 * 1.5 = 10.5; by the first test's formula a tap at 4 gives 7 * (2 - |1 - 2|) = 7,
		// under that bound.
		Assert.True(Jump < 7f * 1.5f);
		Assert.Contains("sound: se_jump", Output);
		Assert.Null(Find("GoodPopup"));
		TapFalling(6f);
		TapFalling(3f);
		Do("wait 0.5");
		Assert.NotNull(Find("GameOverBoard"));
		Assert.True(Find("DebugBouncer").transform.position.y < 0f);
	}

	[Fact]
	public void AvatarAndLevelBonusesRaiseTheJumpAndDropBonusSlowsTheFall()
	{
		PlayerPrefs.SetInt("AvatarNoName", 3);
		PlayerPrefs.SetInt("NowLevelValue", 3);
		StartRun();
		Do("wait 1.02");
		// With avatar 3 chosen and level 3 reached, the tween's duration reads 1.2 s about a
		// second into the run.
		Assert.Equal(1.2f, Character.GetComponent<TweenPosition>().duration, 3);
		PlayerPrefs.SetInt("AvatarNoName", 2);
		StartRun();
		float h = TapFalling(2.8f);
		// The avatar and level bonuses each multiply the jump by 1.1: a base of 11.2 gives 11.2 *
		// 1.21 = 13.552.
		Assert.Equal(7f * (2f - System.Math.Abs(1f - h * 0.5f)) * 1.1f * 1.1f, Jump, 2);
	}

	[Fact]
	public void HeightBestLineAndHighScoreLineFollowTheRun()
	{
		PlayerPrefs.SetFloat("HighScoreHeight", 5f);
		StartRun();
		Assert.Equal(5f, Find("HighScoreLine").transform.position.y);
		Assert.DoesNotContain("se_highscore_main", Output);
		Do("wait 1.1");
		Assert.Equal((int)Y + "mm", TextOf("HeightText"));
		Assert.Equal(7.5f, Find("BestLine").transform.position.y, 2);
		Assert.Equal("7mm", Find("BestLineLabel").GetComponent<Text>().text);
		Assert.Equal(7.5f, Find("HighScoreLine").transform.position.y, 2);
		Assert.Equal("7mm", TextOf("HighScoreText"));
		// Splitting on the sound name gives two pieces only when it occurs exactly once, so the
		// new-best sound plays a single time.
		Assert.Equal(2, Output.Split("se_highscore_main").Length);
	}

	[Fact]
	public void ReachingTheThresholdLevelsUpInTheRun()
	{
		PlayerPrefs.SetInt("NowLevelEXP", 25);
		StartRun();
		Do("wait 1");
		Assert.Equal("2", TextOf("LevelText"));
		Assert.Equal(2, PlayerPrefs.GetInt("NowLevelValue"));
		// Level 2 adds 0.05 to the character's jump value.
		Assert.Equal(0.05f, Character.levelJumpValue, 3);
		PlayerPrefs.SetInt("NowLevelValue", 9);
		// Level 9 with 1798 EXP reaches level 10 in the run, and level 10 is shown as MAX.
		PlayerPrefs.SetInt("NowLevelEXP", 1798);
		StartRun();
		Do("wait 1");
		Assert.Equal("MAX", TextOf("LevelText"));
		Assert.Equal(10, PlayerPrefs.GetInt("NowLevelValue"));
		// From 0 EXP a run of 60-odd passes level 1's 30 but not level 2's 80.
		PlayerPrefs.SetInt("NowLevelValue", 1);
		PlayerPrefs.SetInt("NowLevelEXP", 0);
		StartRun();
		while (Jump < 55f) TapFalling(2.5f);
		// Waits for the run to end, when its EXP is added, before reading the level.
		Until(() => Find("GameOverBoard") != null);
		Assert.Equal(2, PlayerPrefs.GetInt("NowLevelValue"));
	}

	[Fact]
	public void HighRunZoomsTheCameraUnlocksAnAvatarAndGrowsTheCharacter()
	{
		StartRun();
		Camera camera = Find("MainCamera").GetComponent<Camera>();
		while (Jump < 55f) TapFalling(2.5f);
		Assert.Contains("sound: se_unlock_avatar", Output);
		Assert.Equal(1, PlayerPrefs.GetInt("AvatarData_1"));
		Assert.NotNull(Find("UnlockNotice"));
		Until(() => Y > 51f);
		float y = Y;
		Host.Frames(1);
		// Above 51 the camera's size is 0.9 times the height, e.g. 46.8 at 52; the best line's
		// width is 0.2 times the size and the character's scale 0.01 times the height.
		Assert.Equal(0.9f * y, camera.orthographicSize, 2);
		Assert.Equal(camera.orthographicSize * 0.2f, Find("BestLine").transform.localScale.x, 2);
		Assert.Equal(y * 0.01f, Character.transform.localScale.x, 2);
		Do("wait 3");
		Assert.Null(Find("UnlockNotice"));
		Until(() => Engine.sceneName == "Scene_Title");
		Assert.NotNull(Find("UnlockHint"));
	}

	[Fact]
	public void StopButtonStopsTimeAndStartsItAgain()
	{
		StartRun();
		// While stopped, half a second leaves the height unchanged; a second click lets it move
		// within 0.2 s.
		Do("click StopButton");
		float y = Y;
		Do("wait 0.5");
		Assert.Equal(y, Y);
		Do("click StopButton", "wait 0.2");
		Assert.NotEqual(y, Y);
	}

	[Fact]
	public void SceneryFollowsTheCameraAndTheDebugBouncerNeedsItsButton()
	{
		StartRun();
		Assert.Null(Find("Bird(Clone)"));
		Assert.NotNull(Find("Sparkles"));
		Assert.Null(Find("Clouds"));
		Camera sub = Find("SubCamera").GetComponent<Camera>();
		Assert.Equal(1.5f / 9f, sub.rect.height, 3);
		Assert.Equal(1.5f / 9f, sub.orthographicSize, 3);
		Do("click DebugBounceButton");
		TapFalling(2.5f);
		Do("wait 0.3");
		Assert.True(Find("DebugBouncer").transform.position.y >= 0f);
		Until(() => Find("Bird(Clone)") != null);
		Transform bird = Find("Bird(Clone)").transform;
		Host.Frames(1);
		// A precision of 0 rounds to whole units: the bird starts near x 5 and is near -5 once
		// turned.
		Assert.Equal(5f, bird.position.x, 0);
		Until(() => bird.rotation.y == 180f);
		Assert.Equal(-5f, bird.position.x, 0);
		Until(() => Y < 5f);
		Host.Frames(1);
		Assert.Null(Find("CloudShadow"));
	}
}
