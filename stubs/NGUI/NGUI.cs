// Stand-in for the NGUI widgets, grid and tweens that the scripts use. Nothing is drawn.
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;

	public virtual void Update() { }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;

	/// <summary>
	/// Redraws the thumb in NGUI; there is nothing to draw here.
	/// </summary>
	public void ForceUpdate() { }
}

public class UIDraggablePanel : MonoBehaviour
{
	/// <summary>
	/// This body is empty here; in NGUI the method moves the panel's contents back to their start
	/// position.
	/// </summary>
	public void ResetPosition() { }
}

/// <summary>
/// With no localization data, the key itself is shown on the label.
/// </summary>
public class UILocalize : MonoBehaviour
{
	public string key;

	void Start()
	{
		var label = GetComponent<UILabel>();
		if (label != null)
			label.text = key;
	}
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement;
	public float cellWidth = 200f, cellHeight = 200f;
	public int maxPerLine;
	public bool hideInactive = true;
	public bool repositionNow;

	void Update()
	{
		if (repositionNow) {
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>
	/// Lays the children out in cells, line by line, wrapping after maxPerLine.
	/// </summary>
	public void Reposition()
	{
		int x = 0, y = 0;
		foreach (Transform t in transform) {
			if (hideInactive && !t.gameObject.activeSelf)
				continue;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) {
				x = 0;
				y++;
			}
		}
	}
}

public static class NGUITools
{
	public static Camera FindCameraForLayer(int layer)
	{
		return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => (c.cullingMask & (1 << layer)) != 0);
	}

	public static bool GetActive(GameObject go) { return go && go.activeInHierarchy; }
}

public class SpringPosition : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	void Update()
	{
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, 1f - (float)System.Math.Exp(-strength * Time.deltaTime));
		if (Vector3.Distance(transform.localPosition, target) < 0.001f) {
			transform.localPosition = target;
			enabled = false;
		}
	}

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		var sp = go.GetComponent<SpringPosition>() ?? go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}

/// <summary>
/// Runs over frames while its object is active: waits out the delay, then moves from the start
/// value to the end value over the duration.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f, delay;
	float elapsed;

	protected abstract void Sample(float factor);

	/// <summary>
	/// This tween plays once, linearly; NGUI's tweener also offers loop and ping-pong styles,
	/// easing methods and finish callbacks, and none of these exist here.
	/// </summary>
	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		float f = duration > 0f ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
		Sample(f);
		if (f >= 1f)
			enabled = false;
	}

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		var tw = go.GetComponent<T>() ?? go.AddComponent<T>();
		tw.duration = duration;
		tw.delay = 0f;
		tw.elapsed = 0f;
		tw.enabled = true;
		return tw;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }

	/// <summary>
	/// With zero duration, NGUI jumps to the end and disables the tween at once; here the jump
	/// waits for the next Update.
	/// </summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		var tw = Begin<TweenPosition>(go, duration);
		tw.from = go.transform.localPosition;
		tw.to = pos;
		return tw;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		var tw = Begin<TweenScale>(go, duration);
		tw.from = go.transform.localScale;
		tw.to = scale;
		return tw;
	}
}

public class TweenAlpha : UITweener
{
	public float from, to;

	/// <summary>
	/// Only a UIPanel's alpha is set here, while NGUI's TweenAlpha also fades a widget.
	/// </summary>
	protected override void Sample(float f)
	{
		var panel = GetComponent<UIPanel>();
		if (panel != null)
			panel.alpha = Mathf.Lerp(from, to, f);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		var tw = Begin<TweenAlpha>(go, duration);
		var panel = go.GetComponent<UIPanel>();
		tw.from = panel != null ? panel.alpha : 0f;
		tw.to = alpha;
		return tw;
	}
}
