using UnityEngine;
using static Build;

/// <summary>Scene_Result as the editor lays it out: the result script with every field set and its 3 buttons.</summary>
public static class ResultScene
{
	public static void Create()
	{
		Scene_Result result = Add<Scene_Result>("Scene_Result");
		GameObject canvas = Obj("Canvas");
		result.gameDataManagerPrefab = GameDataManagerPrefab();
		result.nowMaxValueText = Text("NowMaxValueText", canvas);
		result.highScoreValueText = Text("HighScoreValueText", canvas);
		result.allScoreValueText = Text("AllScoreValueText", canvas);
		result.nowExpValueText = Text("NowExpValueText", canvas);
		result.waitExpCount = 0.01f;

		Button("RetryButton", canvas, result, "PushRetryButton");
		Button("TitleButton", canvas, result, "PushTitleButton");
		Button("ResetButton", canvas, result, "PushResetButton");
	}
}
