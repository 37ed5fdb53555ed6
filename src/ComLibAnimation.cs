/*
 * Plays show and hide transitions on a UI object according to a tween type. With none nothing
 * happens. Move slides the object, alpha fades the first UIPanel found in it or its children, and
 * scale grows or shrinks it. Each show case first forces the object into a start state and then
 * tweens it back to its resting value after the given delay.
 */
using DG.Tweening;
using UnityEngine;

public static class ComLibAnimation {
	public static void showAnimationUI(GameObject gameObject, GUITweenType tween, float duration, float delay) {
		switch (tween) {
			case GUITweenType.none:
				break;
			case GUITweenType.move:
				Vector3 position = ComLibBase.CopyVector(gameObject.transform.localPosition);
				// Shifts the object by 1000 on every axis so the tween can travel back to the
				// saved position, e.g. a local position of (0,0,0) starts at (-1000,-1000,-1000).
				gameObject.transform.localPosition = ComLibBase.CopyVector(position - (Vector3.one*1000));
				TweenPosition.Begin(gameObject, duration, position).delay = delay;
				break;
			case GUITweenType.alpha:
				UIPanel panel = gameObject.GetComponentInChildren<UIPanel>();
				// Color.clear.a is 0 and Color.black.a is 1, so the panel fades from fully
				// transparent to opaque.
				panel.alpha = Color.clear.a;
				TweenAlpha.Begin(panel.gameObject, duration, Color.black.a).delay = delay;
				break;
			case GUITweenType.scale:
				gameObject.transform.localScale = Vector3.zero;
				TweenScale.Begin(gameObject, duration, Vector3.one).delay = delay;
				break;
		}
	}

	public static void hideAnimationUI(GameObject gameObject, GUITweenType tween, float duration, float delay) {
		switch (tween) {
			case GUITweenType.none:
				break;
			case GUITweenType.move:
				// With From(), the tween runs from one unit less on each axis back to the current
				// position; the delay argument is not applied in this case.
				gameObject.transform.DOLocalMove(gameObject.transform.localPosition - Vector3.one, duration).From();
				break;
			case GUITweenType.alpha:
				UIPanel uiPanel = gameObject.GetComponentInChildren<UIPanel>();
				TweenAlpha.Begin(uiPanel.gameObject, duration, Color.clear.a).delay = delay;
				break;
			case GUITweenType.scale:
				TweenScale.Begin(gameObject, duration, Vector3.zero).delay = delay;
				break;
		}
	}
}
