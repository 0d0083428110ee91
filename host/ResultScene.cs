/// <summary>Scene_Result: filled by its own issue.</summary>
public static class ResultScene
{
	public static void Create() { }
}
