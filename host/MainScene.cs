/*
 * Builds the main play scene: the good popup first, then Scene_Main with its fields set, the
 * camera, the trigger area, the character with its rise tween, and the explosion prefab. Objects
 * that several scripts use are handed to each of them, so Scene_Main and ThrowObject hold the same
 * line objects. Each line label carries both a Text, held by Scene_Main, and a Canvas, held by
 * ThrowObject. The explosion and bird prefabs are built in the scene and then taken out by
 * Engine.Prefab. CreateScenery adds the decorative and debug parts after the avatar markers.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Scene_Main as the editor lays it out: the character bouncing on its tween above the bounce area,
/// the lines and labels, the UI, the unlock markers and the scenery.
/// </summary>
public static class MainScene
{
	public static void Create()
	{
		// The popup starts (and hides itself) before Scene_Main starts, as the editor's script order has it.
		GoodObject good = Add<GoodObject>("GoodPopup", Obj("PopupCanvas"));
		good.goodSprite = good.gameObject.AddComponent<SpriteRenderer>();
		good.goodSprite.sprite = Art("good");
		good.tPosComponent = good.gameObject.AddComponent<TweenPosition>();
		good.tPosComponent.duration = 0.2f;
		good.tPosComponent.to = new Vector3(0f, 0.5f, 0f);
		good.tPosComponent.onFinished.Add(Call(good, "TweenAnimationFinishe"));
		Scene_Main main = Add<Scene_Main>("Scene_Main");
		main.goodObj = good.gameObject;
		main.gameDataManagerPrefab = GameDataManagerPrefab();
		// With a half-height of 4.5 centred at y 4.2, the camera sees from y -0.3 to 8.7.
		Camera camera = Add<Camera>("MainCamera", null, 0f, 4.2f);
		camera.tag = "MainCamera";
		camera.orthographicSize = 4.5f;

		// The world: the bounce area around the bottom of the path, the lines and the pad.
		BoxCollider area = Add<BoxCollider>("DouageArea", null, 0f, 2f);
		area.tag = "DouageArea";
		area.isTrigger = true;
		// The area is 6 x 4 and centred at (0, 2), so it covers x -3 to 3 and y 0 to 4, taking in
		// the rise tween's starting height of 2.
		area.size = new Vector3(6f, 4f, 1f);
		GameObject origin = Obj("Origin");
		GameObject background = Add<SpriteRenderer>("Background", null, 0f, 4f).gameObject;
		main.nowMaxHeightLineObj = Obj("BestLine");
		main.nowMaxLineTextObj = Obj("BestLineLabel");
		main.nowMaxLineText = main.nowMaxLineTextObj.AddComponent<Text>();
		main.highScoreObj = Obj("HighScoreLine");
		main.highScoreTextObj = Obj("HighScoreLineLabel");
		main.highScoreLineText = main.highScoreTextObj.AddComponent<Text>();
		main.lineCameraObject = Obj("LineCamera");
		main.jumpingSprite = Add<SpriteRenderer>("BouncePad", null, 0f, 1f);
		main.jumpingImageList = new[] { Art("pad"), Art("pad_bounce") };
		// The pad starts on index 0, the plain pad sprite.
		main.jumpingSprite.sprite = main.jumpingImageList[0];

		// The character: its tween rises from y 2 to 7 in 1 s, and each finish goes to TweenOnFinished.
		ThrowObject thrown = Add<ThrowObject>("Character");
		thrown.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		thrown.gameObject.AddComponent<BoxCollider>();
		thrown.gameObject.AddComponent<Rigidbody>();
		TweenPosition rise = thrown.gameObject.AddComponent<TweenPosition>();
		rise.from = new Vector3(0f, 2f, 0f);
		rise.to = new Vector3(0f, 7f, 0f);
		rise.onFinished.Add(Call(thrown, "TweenOnFinished"));
		thrown.cameraObj = camera;
		thrown.originPositionObj = origin;
		thrown.spriteObj = Add<SpriteRenderer>("CharacterSprite", thrown.gameObject);
		thrown.lineObj = main.nowMaxHeightLineObj;
		// The Canvas goes on the same object whose Text Scene_Main holds as nowMaxLineText; the
		// high score label below is set up the same way.
		thrown.lineTextObj = main.nowMaxLineTextObj.AddComponent<Canvas>();
		thrown.highScoreObj = main.highScoreObj;
		thrown.highScoreTextObj = main.highScoreTextObj.AddComponent<Canvas>();
		thrown.backgroundObj = background;

		Expload explosion = Add<Expload>("Explosion");
		explosion.gameObject.AddComponent<SpriteRenderer>().sprite = Art("explosion");
		Animator blast = explosion.gameObject.AddComponent<Animator>();
		// The clip lasts 0.5 s, and endEvent names OnAnimationFinishe for the clip's end.
		blast.clipLength = 0.5f;
		blast.endEvent = "OnAnimationFinishe";
		main.exploadPrefab = Engine.Prefab(explosion.gameObject);

		// The screen's UI.
		GameObject canvas = Obj("Canvas");
		main.hightLengthText = Text("HeightText", canvas);
		main.highScoreText = Text("HighScoreText", canvas);
		main.nowLevelText = Text("LevelText", canvas);
		main.nowExpImage = Image("ExpBar", canvas, "exp_bar");
		main.plusExpImage = Image("PlusExpBar", canvas, "exp_bar_plus");
		// The chained assignment gives both bars the same starting size: zero width and 20 high.
		main.nowExpImage.rectTransform.sizeDelta = main.plusExpImage.rectTransform.sizeDelta = new Vector2(0f, 20f);
		main.gameOverObj = Image("GameOverBoard", canvas, "game_over").gameObject;
		main.startImageBoard = Image("StartBoard", canvas, "start_board").gameObject;
		main.unlockAvatarObj = Image("UnlockNotice", canvas, "unlock_notice").gameObject;
		main.SetObjectList = new[] { Image("Guide", canvas, "guide").gameObject };
		Button("StopButton", canvas, main, "PushStopButton");


		// An unlock marker for each avatar but the bear, at its height from AvatarList.csv.
		int[] heights = { 20, 40, 80, 150, 300, 500 };
		// Marker i stands at y heights[i] with avatarNo i + 1, so avatar 1 is at y 20 and avatar 6
		// at y 500.
		for (int i = 0; i < heights.Length; i++)
		{
			CameraInAvatar marker = Add<CameraInAvatar>("AvatarMarker" + (i + 1), null, 0f, heights[i]);
			marker.avatarNo = i + 1;
			marker.gameObject.AddComponent<SpriteRenderer>().sprite = Art("avatar_chip");
		}
		CreateScenery(camera, thrown);
	}

	private static void CreateScenery(Camera camera, ThrowObject thrown)
	{
		MoveObject bird = Add<MoveObject>("Bird");
		bird.gameObject.AddComponent<SpriteRenderer>().sprite = Art("bird");
		bird.changeRotationZ = 0.1f;
		TweenPosition fly = bird.gameObject.AddComponent<TweenPosition>();
		fly.onFinished.Add(Call(bird, "TweenFinishe"));
		GameObject birdPrefab = Engine.Prefab(bird.gameObject);
		// Two spawners, at y 10 and y 25, share the one bird prefab, and each gets movePositionX 5
		// and moveDuration 1.
		foreach (float y in new[] { 10f, 25f })
		{
			MoveObjectsCreate spawner = Add<MoveObjectsCreate>("BirdMarker", null, 0f, y);
			spawner.ObjectPrefab = birdPrefab;
			spawner.cameraObj = camera;
			spawner.movePositionX = 5f;
			spawner.moveDuration = 1f;
		}

		ParticleSetting particles = Add<ParticleSetting>("Particles");
		// The three particle groups sit at y 3, 1500 and 4500 relative to the Particles object.
		particles.particleObjList = new[]
		{
			Obj("Sparkles", particles.gameObject, 0f, 3f), Obj("Clouds", particles.gameObject, 0f, 1500f), Obj("Stars", particles.gameObject, 0f, 4500f),
		};

		CameraInSprite cloud = Add<CameraInSprite>("Cloud", null, -2f, 15f);
		cloud.gameObject.AddComponent<SpriteRenderer>().sprite = Art("cloud", 200f, 100f);
		cloud.changeObj = Image("CloudShadow", Obj("Canvas2"), "cloud_shadow").gameObject;

		UIViewport viewport = Add<UIViewport>("SubCamera");
		viewport.gameObject.AddComponent<Camera>();
		viewport.sourceCamera = camera;
		// The two corners bound a box from x 1 to 2.4 and y 6.5 to 8, which is 1.4 wide and 1.5
		// tall.
		viewport.topLeft = Obj("ViewTopLeft", null, 1f, 8f).transform;
		viewport.bottomRight = Obj("ViewBottomRight", null, 2.4f, 6.5f).transform;

		GameObject bouncerRoot = Obj("DebugBouncerRoot");
		Douage bouncer = Add<Douage>("DebugBouncer", bouncerRoot, 0f, 6f);
		// The bouncer is a child of its root at y 6 and also holds that root as parentObj.
		bouncer.parentObj = bouncerRoot;
		bouncer.jumpValue = 6f;
		bouncer.gameObject.AddComponent<BoxCollider>();
		bouncer.gameObject.AddComponent<Rigidbody>();
		Button("DebugBounceButton", Obj("DebugCanvas"), bouncer, "PushButtonMethod");
	}
}
