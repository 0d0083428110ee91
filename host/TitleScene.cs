/*
 * Builds the title scene by creating Scene_Title and setting its fields from objects that Build's
 * helpers make on one canvas. lifePainList is filled in place, so the number of life images comes
 * from its length in Scene_Title; the other lists are created here. Every button calls a
 * Scene_Title or DebugButtonManager method by name.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>Scene_Title as the editor lays it out: the title script with every field set, its 8 buttons and the debug buttons.</summary>
public static class TitleScene
{
	public static void Create()
	{
		Scene_Title title = Add<Scene_Title>("Scene_Title");
		GameObject canvas = Obj("Canvas");
		title.gameDataManagerPrefab = GameDataManagerPrefab();
		title.adsMoviePrefab = Engine.Prefab(Add<AdsMovieExample>("AdsMovie").gameObject);

		title.highScoreText = Text("HighScoreText", canvas);
		title.highScoreIcon = Image("HighScoreIcon", canvas, "icon_new_record").gameObject;
		title.nowMaxScoreText = Text("LastScoreText", canvas);
		title.nowLevelText = Text("LevelText", canvas);
		title.nowExpImage = Image("ExpBar", canvas, "exp_bar");
		// The experience bar starts at zero width and 20 high.
		title.nowExpImage.rectTransform.sizeDelta = new Vector2(0f, 20f);
		title.countTimeText = Text("CountTimeText", canvas);
		for (int i = 0; i < title.lifePainList.Length; i++)
		{
			title.lifePainList[i] = Image("Life" + (i + 1), canvas, "life").gameObject;
		}

		title.avatarImage = Image("TitleAvatar", canvas);
		TweenPosition jump = title.avatarImage.gameObject.AddComponent<TweenPosition>();
		// PingPong moves the title avatar up to y 2 and back again, over and over.
		jump.style = UITweener.Style.PingPong;
		jump.to = new Vector3(0f, 2f, 0f);
		title.avatarImage.gameObject.AddComponent<JumpTween>();

		title.movieButton = Button("MovieButton", canvas, title, "PushMovieButton");
		title.movieButtonHukidashi = Image("MovieHint", canvas, "hint_bubble");
		title.unlockAvatarHukidashi_Obj = Image("UnlockHint", canvas, "unlock_bubble").gameObject;
		// Index 0 is the sound-off sprite and index 1 the sound-on sprite.
		title.volumeButtonImageList = new[] { Art("sound_off"), Art("sound_on") };
		title.volumeButtonImage = Button("VolumeButton", canvas, title, "PushVolumeButton").GetComponent<Image>();

		Button("StartButton", canvas, title, "PushStartButton");
		Button("AvatarButton", canvas, title, "PushAvatarButton");
		Button("RankingButton", canvas, title, "PushRankingButton");
		// The buttons are kept in this order: Twitter, Facebook, review.
		title.networkButtonList = new[]
		{
			Button("TwitterButton", canvas, title, "PushTwitterButton"),
			Button("FaceBookButton", canvas, title, "PushFaceBookButton"),
			Button("ReviewButton", canvas, title, "PushReviewButton"),
		};

		DebugButtonManager debug = Add<DebugButtonManager>("DebugButtonManager");
		Button("LevelUpButton", debug.gameObject, debug, "PushLevelUpButton");
		Button("LevelDownButton", debug.gameObject, debug, "PushLevelDownButton");
		Button("DeleteButton", debug.gameObject, debug, "PushDeleteButton");
	}
}
