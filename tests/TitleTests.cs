using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	[Fact]
	public void OpenShowsDefaults()
	{
		Assert.Equal("0mm", TextOf("HighScoreText"));
		Assert.Equal(5, PlayerPrefs.GetInt("NowLifeValue"));
	}
}
