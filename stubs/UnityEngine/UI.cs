// Stand-in for the Unity engine's UI parts (not Unity itself): Text and Image with their rect size.
namespace UnityEngine
{
	public class RectTransform : Component
	{
		public Vector2 sizeDelta;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform
		{
			get { return GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>(); }
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
	}
}
