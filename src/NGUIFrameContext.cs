/*
 * Base behaviour for content pieces shown inside an NGUIFrame. CreateContext builds one piece for
 * each entry in the frame's frameContexts list, and AddContext builds a single piece. Each piece
 * is created from its info and placed under contextRoot with a reset transform. It gets its tween
 * settings through InitTween and its parentFrame, and is then shown with the frame's argumentProp.
 * OnShow activates the object and plays the show tween if enabled; OnHide starts the hide tween if
 * enabled and deactivates the object.
 */
using UnityEngine;

public class NGUIFrameContext : MonoBehaviour, INGUIFrameContext {
	public NGUIFrame parentFrame;

	private GUITweenType showTweenType;
	private float showDurationTime;
	private float delayShow;


	private GUITweenType hideTweenType;
	private float hideDurationTime;
	private float delayHide;


	/// <summary>
	/// Stays false until InitTween runs, so a context created without it plays no tweens.
	/// </summary>
	private bool isTweenFrame;

	public void InitTween(NGUIContextFrameInfo contexInfo) {
		showTweenType = contexInfo.showTweenType;
		showDurationTime = contexInfo.durationTimeShow;
		delayShow = contexInfo.delayShow;

		hideTweenType = contexInfo.hideTweenType;
		hideDurationTime = contexInfo.durationTimeHide;
		delayHide = contexInfo.delayHide;

		isTweenFrame = contexInfo.isTweenFrame;
	}

	public virtual void OnShow(object arg) {
		gameObject.SetActive(true);

		if(isTweenFrame)
			ComLibAnimation.showAnimationUI(gameObject, showTweenType, showDurationTime, delayShow);
	}

	public void OnHide() {
		if(isTweenFrame)
			ComLibAnimation.hideAnimationUI(gameObject, hideTweenType, hideDurationTime, delayHide);
		gameObject.SetActive(false);
	}

	public static void CreateContext(Transform contextRoot, NGUIFrame parentWindow) {
		foreach (NGUIContextFrameInfo c in  parentWindow.frameInfo.frameContexts) {
			// Null entries are logged and skipped, so the remaining contexts are still created.
			if(c == null) {
				Debug.Log("Missing context for frame " + parentWindow.name);
				continue;
			}
			var obj = c.Create();

			ComLibBase.SetIdentatyTransformWithParent(contextRoot, obj.transform);

			// GetComponent also finds subclasses such as GUIRateUsButtonContext, so their OnShow
			// override runs below.
			var contextBehaviour = obj.GetComponent<NGUIFrameContext>();

			if(contextBehaviour == null) {
				contextBehaviour = obj.AddComponent<NGUIFrameContext>();
				Debug.LogWarning(parentWindow.name + " has not context in base class -> added pure base for compability");
			}
			// Must come before OnShow, which reads these tween fields.
			contextBehaviour.InitTween(c);

			contextBehaviour.parentFrame = parentWindow;
			contextBehaviour.OnShow(parentWindow.argumentProp);
		}
	}

	/// <summary>
	/// Performs the same steps as the loop in CreateContext for a single info; a null info is
	/// logged and nothing is created.
	/// </summary>
	public static void AddContext(NGUIContextFrameInfo c, Transform contextRoot, NGUIFrame parentWindow) {
		if(c == null) {
			Debug.Log("Missing context for frame " + parentWindow.name);
			return;
		}
		var obj = c.Create();

		ComLibBase.SetIdentatyTransformWithParent(contextRoot, obj.transform);

		var contextBehaviour = obj.GetComponent<NGUIFrameContext>();

		if(contextBehaviour == null) {
			contextBehaviour = obj.AddComponent<NGUIFrameContext>();
			Debug.LogWarning(parentWindow.name + " has not context in base class -> added pure base for compability");
		}
		contextBehaviour.InitTween(c);

		contextBehaviour.parentFrame = parentWindow;
		contextBehaviour.OnShow(parentWindow.argumentProp);
	}
}
