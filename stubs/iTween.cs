// Small working replacement for iTween (not iTween itself): Hash, ShakePosition and ValueTo, each
// run by an iTween component on the target that removes itself at the end.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Hashtable args;
	private float elapsed;
	private Vector3 origin;

	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) table[pairs[i]] = pairs[i + 1];
		return table;
	}

	/// <summary>Shakes the target by up to the given x, y and z, less as time runs out, then puts it back.</summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.origin = target.transform.localPosition;
		args["mode"] = "shake";
	}

	/// <summary>Sends the value from "from" to "to" over "time" to the onUpdate method each frame; whole numbers stay whole.</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().args = args;
	}

	private float Number(string key, float fallback = 0f)
	{
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : fallback;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float time = Number("time", 1f), t = time > 0f ? System.Math.Min(elapsed / time, 1f) : 1f;
		if (args.ContainsKey("mode"))
		{
			float left = 1f - t;
			transform.localPosition = t >= 1f ? origin : origin + new Vector3(Random.Range(-1f, 1f) * Number("x"), Random.Range(-1f, 1f) * Number("y"), Random.Range(-1f, 1f) * Number("z")) * left;
		}
		else
		{
			float value = t >= 1f ? Number("to") : Number("from") + (Number("to") - Number("from")) * t;
			object sent = args["from"] is int && args["to"] is int ? (object)(int)System.Math.Round(value) : value;
			gameObject.SendMessage((string)args["onUpdate"], sent);
		}
		if (t >= 1f) Destroy(this);
	}
}
