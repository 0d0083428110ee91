/*
 * Builds the avatar scene by creating a Scene_Avatar behaviour and setting its fields from objects
 * made with Build's helpers, all under one scaled UI root. The avatar tile is built as a full
 * object tree and wired to its own Avatar_UnlockObj and CollectionObject. Engine.Prefab then takes
 * the tile out of the scene so it serves only as a template. pageImageList is filled in place, so
 * its length comes from Scene_Avatar; the other arrays are replaced here.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Scene_Avatar as the editor lays it out: the scene script with every field set under a UI root
/// that makes 0.7 world units 250 local ones, the scroll view and its grid, the page dots, the
/// collection area, the back button and the avatar tile prefab.
/// </summary>
public static class AvatarScene
{
	public static void Create()
	{
		Scene_Avatar avatar = Add<Scene_Avatar>("Scene_Avatar");
		avatar.gameDataManagerPrefab = GameDataManagerPrefab();
		avatar.avatarObj = TilePrefab();
		GameObject root = Obj("UIRoot");
		// 0.7 / 250 = 0.0028, so a 250-unit tile under the root measures 0.7 world units across.
		root.transform.localScale = Vector3.one * (0.7f / 250f);

		avatar.scrollObj = Obj("ScrollView", root);
		avatar.parentScrollObj = Obj("Grid", avatar.scrollObj);
		avatar.parentScrollObj.AddComponent<UICenterOnChild>();

		avatar.pageObj = Obj("PageDots", root, 0f, -450f);
		for (int i = 0; i < avatar.pageImageList.Length; i++)
		{
			avatar.pageImageList[i] = Image("PageDot" + (i + 1), avatar.pageObj, "page_dot_off");
			// The dots are 40 units apart with index 2 at x 0, so index 0 sits at -80 and index 4
			// at 80.
			avatar.pageImageList[i].transform.localPosition = new Vector3(40f * (i - 2), 0f, 0f);
		}
		// Index 0 is the off sprite and index 1 the on sprite.
		avatar.pageOnOffList = new[] { Art("page_dot_off"), Art("page_dot_on") };
		// These two sizes equal the tile size (250 x 250) and the card size (496 x 734) used in
		// TilePrefab.
		avatar.frameSpriteList = new[] { Art("frame_tile", 250, 250), Art("frame_card", 496, 734) };

		BoxCollider area = Obj("CollectionArea", root).AddComponent<BoxCollider>();
		area.isTrigger = true;
		area.size = new Vector3(250f, 250f, 1f);
		area.gameObject.AddComponent<CollectionArea>();

		Button("BackButton", root, avatar, "BackTitle").transform.localPosition = new Vector3(-250f, 550f, 0f);
	}

	/// <summary>One avatar: the small tile (picture, lock, frames) and its card (CollectionObject), with their touch events and buttons.</summary>
	private static GameObject TilePrefab()
	{
		Avatar_UnlockObj tile = Add<Avatar_UnlockObj>("AvatarTile");
		GameObject go = tile.gameObject;

		tile.setImageList = new[] { UiSprite("Frame", go, "frame_tile", 250, 250), UiSprite("FrameShine", go, "frame_shine", 250, 250) };
		tile.avatarImage = UiSprite("Picture", go, null, 200, 200);
		tile.lockObj = UiSprite("Lock", go, "tile_lock", 250, 250).gameObject;
		tile.lockText = Add<UILabel>("LockText", tile.lockObj);

		CollectionObject card = Add<CollectionObject>("Card", go);
		tile.collectionObj = card;
		tile.animObj = go.AddComponent<Animator>();
		card.avatarImage = Add<SpriteRenderer>("CardPicture", card.gameObject, 0f, 120f);
		card.avatarName = Add<UILabel>("CardName", card.gameObject, 0f, -60f);
		card.avatarCollectionText = Add<UILabel>("CardText", card.gameObject, 0f, -200f);
		card.lockObj = UiSprite("CardLock", card.gameObject, "card_lock", 496, 734).gameObject;
		card.collectionObj = UiSprite("CardContent", card.gameObject, "card_content", 496, 734).gameObject;

		tile.tScaleObj = go.AddComponent<TweenScale>();
		// Only x goes to 0, so the tile narrows to a line over 0.25 s, and CheckSetImage is called
		// by name when the tween ends.
		tile.tScaleObj.to = new Vector3(0f, 1f, 1f);
		tile.tScaleObj.duration = 0.25f;
		tile.tScaleObj.onFinished.Add(Call(tile, "CheckSetImage"));

		UIEventTrigger touch = go.AddComponent<UIEventTrigger>();
		touch.onPress.Add(Call(tile, "PressAvatarButton"));
		touch.onRelease.Add(Call(tile, "ReleaseAvatarButton"));
		touch.onDrag.Add(Call(tile, "DragAvatarButton"));
		touch.onDragEnd.Add(Call(tile, "Check_AreaOut"));
		// Both buttons call SetScaleCollection and differ only in the argument, true or false.
		Button("CloseCard", go, tile, "SetScaleCollection", true);
		Button("OpenCard", go, tile, "SetScaleCollection", false);
		Button("FlipCard", go, tile, "SetCollectionAnimator");
		return Engine.Prefab(go);
	}

	private static UISprite UiSprite(string name, GameObject parent, string sprite, int width, int height)
	{
		UISprite s = Add<UISprite>(name, parent);
		s.spriteName = sprite;
		s.SetDimensions(width, height);
		return s;
	}
}
