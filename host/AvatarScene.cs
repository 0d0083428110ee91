/// <summary>Scene_Avatar: filled by its own issue.</summary>
public static class AvatarScene
{
	public static void Create() { }
}
