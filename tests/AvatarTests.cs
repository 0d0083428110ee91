/*
 * Checks the avatar screen: which cards are open, how a short press on a tile picks the title's
 * avatar while a long hold, a drag or a lock does not, the back button, card open, close and flip
 * controls, and the Japanese card texts. Each test sets unlocked avatars in PlayerPrefs, opens the
 * screen from the title with Open, then reads tiles by clone name.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AvatarTests : GameTest
{
	/// <summary>
	/// The tiles share one clone name, and a #i suffix picks the ith, so these are avatars 0, 1 and
	/// 2, in the order the first test checks.
	/// </summary>
	private const string Bear = "AvatarTile(Clone)", Cat = "AvatarTile(Clone)#1", Rabbit = "AvatarTile(Clone)#2";

	private static Avatar_UnlockObj Tile(string name) { return Find(name).GetComponent<Avatar_UnlockObj>(); }

	/// <summary>Opens the avatar screen from the title, with these avatars unlocked as a run would leave them.</summary>
	private void Open(params int[] unlocked)
	{
		foreach (int no in unlocked) PlayerPrefs.SetInt("AvatarData_" + no, 1);
		Do("click AvatarButton", "wait 1");
	}

	[Fact]
	public void OpenShowsOpenAvatarsCardsCentredOnTheChosenOne()
	{
		// Avatar 3 is both chosen and unlocked, so the screen centres on tile #3 (x 0) and lights
		// the fourth page dot.
		PlayerPrefs.SetInt("AvatarNoName", 3);
		Open(3);
		string[] names = { "Bear", "Cat", "Rabbit", "Fox", "Panda", "Penguin" };
		for (int i = 0; i < names.Length; i++) Assert.Equal(names[i], Tile(Bear + "#" + i).collectionObj.avatarName.text);
		Assert.Null(Find(Bear + "#6"));
		// Only avatar 3 was set, so avatar 0 is marked unlocked by the game on its own.
		Assert.Equal(1, PlayerPrefs.GetInt("AvatarData_0"));
		Assert.True(Tile(Cat).collectionObj.lockObj.activeSelf);
		Assert.False(Tile(Bear).collectionObj.lockObj.activeSelf);
		CollectionObject bear = Tile(Bear).collectionObj;
		Assert.Equal("The first partner.\nBounces well.", bear.avatarCollectionText.text);
		Assert.Equal(200f, bear.avatarImage.transform.localScale.y * bear.avatarImage.sprite.bounds.size.y, 3);
		Assert.Equal(0f, Find(Bear + "#3").transform.position.x, 3);
		Assert.Equal("page_dot_on", Find("PageDot4").GetComponent<Image>().sprite.name);
		Assert.Equal("page_dot_off", Find("PageDot1").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void ShortPressSelectsTheAvatarForTheTitle()
	{
		Open(1);
		// A 0.5 s press counts as short and returns to the title; after Restart the title still
		// shows the cat, so the choice was saved.
		Do("press " + Cat, "wait 0.5", "release " + Cat, "wait 0.5");
		Assert.Equal("Scene_Title", Engine.sceneName);
		Restart();
		Assert.Equal("avatar1_cat", Find("TitleAvatar").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void BackOpensTheTitleAfterTheButtonSound()
	{
		Open();
		// Still on the avatar screen at 0.2 s but on the title by 0.4 s, so the change waits for
		// the button sound.
		Do("click BackButton", "wait 0.2");
		Assert.Equal("Scene_Avatar", Engine.sceneName);
		Do("wait 0.2");
		Assert.Equal("Scene_Title", Engine.sceneName);
	}

	[Fact]
	public void CardShrinksToItsTileAndOpensAgain()
	{
		Open();
		Avatar_UnlockObj bear = Tile(Bear);
		Do("click CloseCard", "wait 1");
		Assert.False(bear.collectionObj.gameObject.activeSelf);
		Assert.Equal("avatar0_bear", Find("Picture").GetComponent<UISprite>().spriteName);
		Assert.Equal(250, bear.setImageList[0].width);
		Assert.Equal(1f, bear.transform.localScale.x);
		Do("click OpenCard", "wait 1");
		Assert.True(bear.collectionObj.gameObject.activeSelf);
		Assert.Equal("frame_card", bear.setImageList[0].spriteName);
		Do("click FlipCard");
		Assert.Equal(-1f, bear.animObj.speed);
		Do("click FlipCard");
		Assert.Equal(1f, bear.animObj.speed);
	}

	[Fact]
	public void LongHoldDragOrLockSelectsNothing()
	{
		Open(1);
		// A 1.2 s hold is too long to select, a drag cancels, and Rabbit stays locked because Open
		// unlocked only avatar 1.
		Do("press " + Cat, "wait 1.2", "release " + Cat, "wait 0.5");
		Do("press " + Bear, "drag " + Bear, "release " + Bear, "wait 1");
		Do("press " + Rabbit, "release " + Rabbit, "wait 0.5");
		Assert.Equal("Scene_Avatar", Engine.sceneName);
		// 0 is also GetInt's default, so this holds whether nothing or avatar 0 was saved.
		Assert.Equal(0, PlayerPrefs.GetInt("AvatarNoName"));
		// The drag's end, outside the collection area, shrank the card to its tile.
		Assert.False(Tile(Bear).collectionObj.gameObject.activeSelf);
		// A later short press on the long-held avatar selects it.
		Do("press " + Cat, "release " + Cat, "wait 0.5");
		Assert.Equal(1, PlayerPrefs.GetInt("AvatarNoName"));
	}

	[Fact]
	public void JapaneseUiCultureShowsJapaneseCards()
	{
		CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
		Open();
		Assert.Equal("クマ", Tile(Bear).collectionObj.avatarName.text);
		Assert.Equal("はじめの相棒。\nよく跳ねる。", Tile(Bear).collectionObj.avatarCollectionText.text);
	}
}
