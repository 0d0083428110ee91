/*
 * Checks the title screen: default and saved figures, the life countdown and the lives won back
 * over time away, the start button's cost, videos, the sound toggle, ranking, share links, the
 * debug level buttons and one-time notices. Saved writes lives, a countdown and a last-life time
 * some seconds back to the PlayerPrefs file and then calls Restart, so the title opens on those
 * values; Lives counts which of the icons Life1 to Life5 exist.
 */
using System;
using System.Globalization;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
	private void Saved(int lives, int countdown, int secondsAway = 0)
	{
		PlayerPrefs.SetInt("NowLifeValue", lives);
		PlayerPrefs.SetInt("CountTimeValue", countdown);
		// The time is written in the current culture's date format, to the whole second.
		PlayerPrefs.SetString("LifeTimeValue", DateTime.Now.AddSeconds(-secondsAway).ToString());
		PlayerPrefs.Save();
		Restart();
	}

	private static int Lives()
	{
		int count = 0;
		for (int i = 1; i <= 5; i++) count += Find("Life" + i) != null ? 1 : 0;
		return count;
	}

	[Fact]
	public void OpenWritesDefaultsAndShowsThem()
	{
		// With no Saved call, these are the values the title writes itself on an empty save.
		Assert.Equal(5, PlayerPrefs.GetInt("NowLifeValue"));
		Assert.Equal(1, PlayerPrefs.GetInt("NowLevelValue"));
		Assert.Equal("0mm", TextOf("HighScoreText"));
		Assert.Equal("1", TextOf("LevelText"));
		Assert.Equal("00:00", TextOf("CountTimeText"));
		Assert.Equal(5, Lives());
		Image avatar = Find("TitleAvatar").GetComponent<Image>();
		Assert.Equal("avatar0_bear", avatar.sprite.name);
		// The avatar is drawn at scale 1.2 here and at 2 in the next test, where avatar 2 and
		// level 10 are saved.
		Assert.Equal(1.2f, avatar.transform.localScale.y, 3);
		Assert.Equal("sound_on", Find("VolumeButton").GetComponent<Image>().sprite.name);
		Assert.True(Find("bgm_title").GetComponent<AudioSource>().isPlaying);
		TweenPosition bounce = avatar.GetComponent<TweenPosition>();
		Do("wait 5");
		Assert.True(bounce.to.y > 2f);
		// Each bounce shortens it by 0.1 s; it stays a bounce after ten of them.
		Do("wait 10");
		Assert.True(bounce.duration > 0f);
	}

	[Fact]
	public void OpenShowsSavedFigures()
	{
		PlayerPrefs.SetFloat("HighScoreHeight", 123.7f);
		PlayerPrefs.SetInt("NowLevelEXP", 15);
		PlayerPrefs.SetInt("AvatarNoName", 2);
		PlayerPrefs.SetInt("NowLevelValue", 10);
		Saved(3, 100);
		// 123.7 shows as 123mm: the best is cut to whole millimetres, not rounded.
		Assert.Equal("123mm", TextOf("HighScoreText"));
		Assert.Equal("MAX", TextOf("LevelText"));
		Assert.Equal(0.6f, Find("ExpBar").GetComponent<RectTransform>().sizeDelta.x, 3);
		Assert.Equal(2f, Find("TitleAvatar").transform.localScale.y, 3);
		Assert.Equal(3, Lives());
	}

	[Fact]
	public void StartCostsALifeAndOpensThePlayScreen()
	{
		Do("click StartButton", "wait 0.5");
		Assert.Equal("Scene_Main", Engine.sceneName);
		// One of the five default lives is spent on the start.
		Assert.Equal(4, PlayerPrefs.GetInt("NowLifeValue"));
	}

	[Fact]
	public void StartWithNoLivesShowsTheVideoHintThatFades()
	{
		Saved(0, 100);
		Do("click StartButton", "wait 0.5");
		// With no lives the title stays open and the hint appears fully opaque, fading to alpha 0
		// or below within 3 s.
		Assert.Equal("Scene_Title", Engine.sceneName);
		Image hint = Find("MovieHint").GetComponent<Image>();
		Assert.Equal(1f, hint.color.a);
		Do("wait 3");
		Assert.True(hint.color.a <= 0f);
	}

	[Fact]
	public void CountdownGivesALifeAtZero()
	{
		Saved(3, 2);
		// A countdown of 2 s ends within 2.5 s, adds a life (3 to 4) and starts again from 12:00,
		// reading 11:58 or 11:59 by then.
		Do("wait 2.5");
		Assert.Equal(4, PlayerPrefs.GetInt("NowLifeValue"));
		Assert.Equal(4, Lives());
		Assert.Matches("^11:5[89]$", TextOf("CountTimeText"));
	}

	[Fact]
	public void TimeAwayIsTakenOffTheCountdownOnce()
	{
		// Seconds are saved whole, so the time away reads 20 or, across a second's edge, 21.
		Saved(4, 700, 20);
		// 700 s less the 20-odd seconds away leaves about 680 s, read as 11:18 or 11:19.
		Assert.Matches("^11:1[89]$", TextOf("CountTimeText"));
		Saved(3, 300, 500);
		Assert.Equal(4, Lives());
		// Of the 500 s away, the first 300 end the countdown and add a life (3 to 4); the other
		// 200 come off a fresh 12:00, leaving about 520 s, read as 08:38 or 08:39.
		Assert.Matches("^08:3[89]$", TextOf("CountTimeText"));
	}

	[Fact]
	public void PauseAndResumeCountTheTimeAway()
	{
		Saved(4, 100);
		Do("pause");
		// While paused, the last-life time is moved 130 s back; on resume those 130 s outrun the
		// 100 s countdown, giving the fifth life, and a full five shows 00:00.
		UnityEngine.Object.FindObjectOfType<GameDataManager>().SetLifeTime(DateTime.Now.AddSeconds(-130).ToString());
		Do("resume");
		Assert.Equal(5, PlayerPrefs.GetInt("NowLifeValue"));
		Assert.Equal("00:00", TextOf("CountTimeText"));
	}

	[Fact]
	public void FinishedVideoGivesFullLivesAndSkippedGivesNone()
	{
		Saved(2, 100);
		// The next video's result is set before each click: a skipped video leaves 2 lives and the
		// button, and a finished one fills to 5 and hides it, as a restart with five lives does.
		Advertisement.result = ShowResult.Skipped;
		Do("click MovieButton", "wait 0.5");
		Assert.Equal(2, PlayerPrefs.GetInt("NowLifeValue"));
		Assert.NotNull(Find("MovieButton"));
		Advertisement.result = ShowResult.Finished;
		Do("click MovieButton", "wait 0.5");
		Assert.Equal(5, PlayerPrefs.GetInt("NowLifeValue"));
		Assert.Equal(5, Lives());
		Assert.Null(Find("MovieButton"));
		Saved(5, 0);
		Assert.Null(Find("MovieButton"));
	}

	[Fact]
	public void SoundOffSilencesAndSkipsTheButtonWait()
	{
		Do("click VolumeButton", "wait 0.5");
		Assert.Equal(0, PlayerPrefs.GetInt("VolumeDataName"));
		Assert.Equal("sound_off", Find("VolumeButton").GetComponent<Image>().sprite.name);
		Assert.False(Find("bgm_title").GetComponent<AudioSource>().isPlaying);
		// Cleared so the next check sees only output printed after the sound was turned off.
		output.GetStringBuilder().Clear();
		Do("click AvatarButton");
		Assert.Equal("Scene_Avatar", Engine.sceneName);
		// With the sound off, the avatar screen opens at once, with no button wait, and no sound
		// line is printed.
		Assert.DoesNotContain("sound:", Output);
		Do("scene Scene_Title", "click VolumeButton", "wait 0.5");
		Assert.True(Find("bgm_title").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void RankingReportsTheBestInWholeMillimetres()
	{
		PlayerPrefs.SetFloat("HighScoreHeight", 123.7f);
		Saved(5, 0);
		Do("click RankingButton", "wait 0.5", "click AvatarButton", "wait 0.5", "scene Scene_Title");
		Assert.Contains(123L, PlayGamesPlatform.boards["YOUR_LEADERBOARD_ID"]);
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: 123", Output);
		// Split on a word, the piece count less one is the number of times it occurs, here two
		// sign-ins.
		Assert.Equal(2, Output.Split("sign-in").Length - 1);
	}

	[Fact]
	public void ShareButtonsOpenTheirAddressesAndHideOffline()
	{
		PlayerPrefs.SetFloat("HighScoreHeight", 42f);
		Saved(5, 0);
		Do("click TwitterButton", "wait 0.5", "click FaceBookButton", "wait 0.5", "click ReviewButton", "wait 0.5");
		Assert.Contains("open: https://twitter.com/intent/tweet?text=42mm%0A%23", Output);
		Assert.Contains("world", Output);
		Assert.Contains("open: https://www.facebook.com/", Output);
		Assert.Contains("open: market://details?id=", Output);
		CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
		output.GetStringBuilder().Clear();
		Do("click TwitterButton", "wait 0.5");
		// %0A is a newline and %23 a # sign; under a Japanese UI the text after it is Japanese,
		// percent-encoded, in place of the English word.
		Assert.Contains("text=42mm%0A%23%E9%AB%98", Output);
		Assert.DoesNotContain("world", Output);
		// With the network off, the reopened title has no Twitter or review button.
		Do("network off", "scene Scene_Title");
		Assert.Null(Find("TwitterButton"));
		Assert.Null(Find("ReviewButton"));
	}

	[Fact]
	public void DebugButtonsChangeLevelWithinRangeAndDeleteTheSave()
	{
		// Level down at level 1 leaves it at 1, so the up click gives 2; ten more clicks stop at
		// 10, shown as MAX.
		Do("click LevelDownButton", "click LevelUpButton");
		Assert.Equal("2", TextOf("LevelText"));
		Assert.Equal(2, PlayerPrefs.GetInt("NowLevelValue"));
		for (int i = 0; i < 10; i++) Do("click LevelUpButton");
		Assert.Equal("MAX", TextOf("LevelText"));
		Assert.Equal(10, PlayerPrefs.GetInt("NowLevelValue"));
		// Delete restores the defaults, 5 lives and level 1, even after a start has spent a life.
		Do("click StartButton", "wait 0.5", "scene Scene_Title", "click DeleteButton", "wait 0.1");
		Assert.Equal(5, PlayerPrefs.GetInt("NowLifeValue"));
		Assert.Equal("1", TextOf("LevelText"));
	}

	[Fact]
	public void NewBestAndUnlockNoticesShowOnce()
	{
		GameDataManager manager = UnityEngine.Object.FindObjectOfType<GameDataManager>();
		// Both flags are set as a finished run would set them; the first reopened title shows the
		// best-score icon, the unlock hint and the sound, and the second shows neither, so each
		// notice shows only once.
		manager.SetHighScoreFlag(true);
		manager.SetUnlockAvatarFlag(true);
		Do("scene Scene_Title");
		Assert.NotNull(Find("HighScoreIcon"));
		Assert.NotNull(Find("UnlockHint"));
		Assert.Contains("sound: se_highscore", Output);
		Do("scene Scene_Title");
		Assert.Null(Find("HighScoreIcon"));
		Assert.Null(Find("UnlockHint"));
	}

	[Fact]
	public void AvatarButtonOpensTheAvatarScreen()
	{
		Do("click AvatarButton", "wait 0.5");
		Assert.Equal("Scene_Avatar", Engine.sceneName);
	}
}
