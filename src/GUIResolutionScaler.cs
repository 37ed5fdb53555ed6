/*
 * Scales this object once in Start, also in the editor, so its height follows the screen's aspect
 * ratio.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GUIResolutionScaler : MonoBehaviour
{
	public Vector2 scaleOnRatio1 = new Vector2 (0.1f,0.1f);
	private Transform myTrans;
	
	private float widthHeightRatio;

	// Use this for initialization
	void Start ()
	{
		myTrans= transform;
		SetScale ();
	}

	private void SetScale()
	{
		widthHeightRatio = (float)Screen.width/(float)Screen.height;
		
		// Only y is multiplied; at 1920x1080 the ratio is about 1.778, giving scale (0.1, 0.1778,
		// 1). It is not recomputed on later resizes.
		myTrans.localScale = new Vector3(scaleOnRatio1.x , widthHeightRatio * scaleOnRatio1.y , 1f);
	}
}
