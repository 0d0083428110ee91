/// <summary>Scene_Main: filled by its own issue.</summary>
public static class MainScene
{
	public static void Create() { }
}
