/*
 * Screen frame created from an NGUIFrameInfo record. CreateFrame clears the GUI, builds the
 * frame's prefab under the GUI root, gives it a ContextRoot child that NGUIFrameContext fills and
 * a PopUpRoot child, registers it with GUIHelperBasic and shows it. OnShow and OnHide play the
 * record's tweens when isTweenFrame is set.
 */
using UnityEngine;

// simple frame NGUI human-data link
public class NGUIFrame : MonoBehaviour,INGUIFrame
{
	public NGUIFrameInfo frameInfo;
    public bool IsShowing = false;

	private object argument;

    private GameObject contextMenues;

    private GameObject popUpRoot;

    public object argumentProp { get { return argument; } set { argument = value; } }
    /// <summary>
    /// Assigned only by CreateFrame; on a frame made any other way this throws a
    /// NullReferenceException.
    /// </summary>
    public Transform contextRoot { get { return contextMenues.transform; } }
    public GameObject popUpRootProp { get { return popUpRoot; } set { popUpRoot = value; } }

	public void G_Hide()
	{
		OnHide ();
	    IsShowing = false;
        gameObject.SetActive(false);
	}

	public virtual void OnShow(object arg)
	{
	    gameObject.SetActive(true);
		// Activation comes first so the show tween runs on an active object.
		if (frameInfo.isTweenFrame) ComLibAnimation.showAnimationUI (gameObject, frameInfo.showTweenType, frameInfo.durationTimeShow, frameInfo.delayShow);
	}

	public virtual void OnHide()
	{
		if (frameInfo.isTweenFrame)ComLibAnimation.hideAnimationUI (gameObject, frameInfo.hideTweenType, frameInfo.durationTimeHide, frameInfo.delayHide);
	    gameObject.SetActive(false);
	}

	public static NGUIFrame CreateFrame(NGUIFrameInfo frm)
	{
		return CreateFrame (frm, null);
	}

	#region static 
	/// <summary>
	/// Returns null without creating anything when no GUIHelperBasic instance exists.
	/// </summary>
	public static NGUIFrame CreateFrame(NGUIFrameInfo frm, object arg)
	{
        if (GUIHelperBasic.Instance != null) { GUIHelperBasic.Instance.ClearGUI(); }
        else return null;
		NGUIFrame newFrame = frm.Create<NGUIFrame>("Prefab");//returns copy
        ComLibBase.SetIdentatyTransformWithParent(GUIHelperBasic.Instance.RootObject.transform, newFrame.transform);
		newFrame.IsShowing = true;
		newFrame.frameInfo = frm;
		newFrame.argumentProp = arg;
        GameObject goContextRoot = new GameObject("ContextRoot");
        ComLibBase.SetIdentatyTransformWithParent(newFrame.transform, goContextRoot.transform);
        // contextMenues is set before CreateContext, so the context code can already read
        // contextRoot.
        newFrame.contextMenues = goContextRoot;
        NGUIFrameContext.CreateContext(goContextRoot.transform, newFrame);
        GameObject goPopUpRoot = new GameObject("PopUpRoot");
        ComLibBase.SetIdentatyTransformWithParent(newFrame.transform, goPopUpRoot.transform);
        newFrame.popUpRootProp = goPopUpRoot;
        GUIHelperBasic.Instance.AddFrame (newFrame);
		// The frame is registered before OnShow runs, so show code can find it through
		// GUIHelperBasic.
		newFrame.OnShow (arg);
		return newFrame;
	}
	#endregion
}
