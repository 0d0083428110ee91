// Small working replacement for the NGUI parts the game uses (not NGUI itself): tweens, sprites,
// labels, centring a scroll view on a child, and the event bindings (EventDelegate, UIEventTrigger).
using System.Collections.Generic;
using UnityEngine;

/// <summary>A method called by name on a behaviour, with an optional argument.</summary>
public class EventDelegate
{
	public readonly MonoBehaviour target;
	public readonly string methodName;
	public readonly object argument;

	public EventDelegate(MonoBehaviour target, string methodName, object argument = null)
	{
		this.target = target;
		this.methodName = methodName;
		this.argument = argument;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) Engine.Send(d.target, d.methodName, d.argument);
	}
}

/// <summary>The touch events of an object, bound by the host to the scripts' handlers.</summary>
public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onDrag = new List<EventDelegate>();
	public List<EventDelegate> onDragEnd = new List<EventDelegate>();
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	private float factor;
	private int direction = 1;

	/// <summary>Keeps the current place along the tween and plays on in the given direction.</summary>
	public void Play(bool forward)
	{
		direction = forward ? 1 : -1;
		enabled = true;
	}

	void Update()
	{
		factor += direction * Time.deltaTime * (duration > 0f ? 1f / duration : 1000f);
		if (style == Style.PingPong && (factor > 1f || factor < 0f))
		{
			factor = factor > 1f ? 2f - factor : -factor;
			direction = -direction;
		}
		bool finished = style == Style.Once && (factor >= 1f || factor <= 0f && direction < 0);
		if (finished) factor = factor > 0.5f ? 1f : 0f;
		Sample(factor);
		if (!finished) return;
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class UISprite : Behaviour
{
	public string spriteName;
	public int width = 100, height = 100;

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

public class UILabel : Behaviour
{
	public string text = "";
}

/// <summary>On a scroll view's grid: moves the scroll view (the grid's parent) so a child stands at the panel's centre (the scroll view's parent).</summary>
public class UICenterOnChild : MonoBehaviour
{
	public void Recenter()
	{
		Transform nearest = null;
		float centre = transform.parent.parent.position.x, best = float.MaxValue;
		foreach (Transform child in transform.children)
		{
			float d = System.Math.Abs(child.position.x - centre);
			if (child.gameObject.activeSelf && d < best) { best = d; nearest = child; }
		}
		if (nearest != null) CenterOn(nearest);
	}

	public void CenterOn(Transform target)
	{
		Transform scroll = transform.parent;
		Vector3 p = scroll.position;
		p.x -= target.position.x - scroll.parent.position.x;
		scroll.position = p;
	}
}
