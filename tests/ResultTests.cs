using System;
using UnityEngine;
using Xunit;

public class ResultTests : GameTest
{
	private static GameDataManager Data { get { return UnityEngine.Object.FindObjectOfType<GameDataManager>(); } }

	/// <summary>Saves what a run's end saves: total and EXP grow by the height, the best, the last height.</summary>
	private static void EndRun(float height)
	{
		GameDataManager data = Data;
		float total = data.GetAllScoreValue() + height;
		data.SetAllScoreValue(total);
		data.SetNowEXP((int)total);
		data.SetHighScoreHeight(Math.Max(height, data.GetHighScoreHeight()));
		data.SetNowMaxHeight(height);
	}

	[Fact]
	public void OpenCountsTheRunAndSavesTheLevelUp()
	{
		EndRun(20f);
		Do("scene Scene_Result");
		Assert.Equal("20mm", TextOf("NowMaxValueText"));
		Assert.Equal("20mm", TextOf("HighScoreValueText"));
		Assert.Equal("0mm", TextOf("AllScoreValueText"));
		Assert.Equal("10mm", TextOf("NowExpValueText"));

		Do("wait 0.5");
		Assert.Equal("10mm", TextOf("AllScoreValueText"));
		Do("wait 1");
		Assert.Equal("20mm", TextOf("AllScoreValueText"));
		// 10 to level 1's 30, then the other 10 counted off level 2's 80.
		Assert.Equal("70mm", TextOf("NowExpValueText"));

		Restart();
		Assert.Equal(2, PlayerPrefs.GetInt("NowLevelValue"));
		Assert.Equal(10, PlayerPrefs.GetInt("NowLevelEXP"));
	}

	[Fact]
	public void ButtonsRetryGoToTitleAndReset()
	{
		Do("scene Scene_Result", "click RetryButton");
		Assert.Equal("Scene_Main", Engine.sceneName);
		Do("scene Scene_Result", "click TitleButton");
		Assert.Equal("Scene_Title", Engine.sceneName);
		Do("scene Scene_Result", "click ResetButton");
		Assert.False(PlayerPrefs.HasKey("HighScoreHeight"));
		Assert.False(PlayerPrefs.HasKey("NowLevelValue"));
	}

	[Fact]
	public void LevelUpsStopAtTheTopLevel()
	{
		Data.SetNowLevel(10);
		Data.SetAllScoreValue(2400f);
		Restart();
		// 2600 EXP against level 10's 2500: the level up found is kept at the top level.
		EndRun(200f);
		Do("scene Scene_Result", "wait 5");
		Assert.Equal(10, PlayerPrefs.GetInt("NowLevelValue"));
		Assert.Equal("2200mm", TextOf("NowExpValueText"));
	}
}
