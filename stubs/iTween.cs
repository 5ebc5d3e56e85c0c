// Small working replacement for iTween: MoveTo ("x") and ScaleTo ("scale") reach their value after
// "time" seconds of scaled time. Every easetype moves linearly; "islocal" moves the world position.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInBounce }

	bool scale;
	Vector3 from, to;
	float time, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		var p = target.transform.position;
		Tween(target, false, p, new Vector3(System.Convert.ToSingle(args["x"]), p.y, p.z), args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Tween(target, true, target.transform.localScale, (Vector3)args["scale"], args);
	}

	static void Tween(GameObject target, bool scale, Vector3 from, Vector3 to, Hashtable args)
	{
		target.components.RemoveAll(c => c is iTween t && t.scale == scale);
		var tw = target.AddComponent<iTween>();
		tw.scale = scale;
		tw.from = from;
		tw.to = to;
		tw.time = System.Convert.ToSingle(args["time"]);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = elapsed >= time - 1e-4f ? 1 : elapsed / time;
		if (scale) transform.localScale = Vector3.Lerp(from, to, t);
		else transform.position = Vector3.Lerp(from, to, t);
		if (t == 1) gameObject.components.Remove(this);
	}
}
