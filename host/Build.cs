using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The editor's part: makes objects, placeholder art (blank sprites, silent clips) and the prefabs
/// that several scenes share, and binds buttons to the scripts' handlers.
/// </summary>
public static class Build
{
	public static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

	public static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	public static T Add<T>(string name, GameObject parent = null, float x = 0f, float y = 0f) where T : Component, new()
	{
		return Obj(name, parent, x, y).AddComponent<T>();
	}

	/// <summary>A blank sprite, the same one for the same name.</summary>
	public static Sprite Art(string name, float width = 100f, float height = 100f)
	{
		if (!sprites.ContainsKey(name)) sprites[name] = new Sprite(name, width, height);
		return sprites[name];
	}

	public static Text Text(string name, GameObject parent, string text = "")
	{
		Text t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	public static Image Image(string name, GameObject parent, string sprite = null)
	{
		Image image = Add<Image>(name, parent);
		if (sprite != null) image.sprite = Art(sprite);
		return image;
	}

	public static EventDelegate Call(MonoBehaviour target, string method, object argument = null)
	{
		return new EventDelegate(target, method, argument);
	}

	/// <summary>A button: a click calls the handler by name.</summary>
	public static GameObject Button(string name, GameObject parent, MonoBehaviour target, string method, object argument = null)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Image>().sprite = Art(name);
		go.AddComponent<UIEventTrigger>().onClick.Add(Call(target, method, argument));
		return go;
	}

	/// <summary>Avatar pictures of different shapes, one per avatar of AvatarList.csv.</summary>
	public static readonly Sprite[] AvatarSprites =
	{
		Art("avatar0_bear", 100, 120), Art("avatar1_cat", 90, 100), Art("avatar2_rabbit", 80, 160), Art("avatar3_fox", 120, 100),
		Art("avatar4_raccoon", 100, 100), Art("avatar5_panda", 140, 130), Art("avatar6_penguin", 80, 110),
	};

	/// <summary>The data manager prefab with its sound player prefab, avatar order and pictures.</summary>
	public static GameObject GameDataManagerPrefab()
	{
		GameDataManager manager = Add<GameDataManager>("GameDataManager");
		manager.soundPlayerPrefab = SoundPlayerPrefab();
		manager.avatarSetList = new[] { 0, 1, 2, 3, 4, 5, 6 };
		manager.avatarSpriteList = AvatarSprites;
		return Engine.Prefab(manager.gameObject);
	}

	private static GameObject SoundPlayerPrefab()
	{
		SoundPlayer player = Add<SoundPlayer>("SoundPlayer");
		player.BGMList = Sources(player.gameObject, ("bgm_title", 60f), ("bgm_main", 60f), ("bgm_avatar", 60f));
		player.SEList = Sources(player.gameObject, ("se_button", 0.3f), ("se_jump", 0.4f), ("se_drop", 0.8f), ("se_highscore", 1.2f),
			("se_unlock_avatar", 1.5f), ("se_critical_jump", 0.6f), ("se_drop_2", 0.8f), ("se_highscore_main", 1f));
		return Engine.Prefab(player.gameObject);
	}

	private static AudioSource[] Sources(GameObject parent, params (string name, float length)[] clips)
	{
		AudioSource[] sources = new AudioSource[clips.Length];
		for (int i = 0; i < clips.Length; i++)
		{
			sources[i] = Add<AudioSource>(clips[i].name, parent);
			sources[i].clip = new AudioClip(clips[i].name, clips[i].length);
		}
		return sources;
	}
}
