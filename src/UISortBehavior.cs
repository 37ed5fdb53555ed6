/*
 * Each frame, draws this renderer's materials just before a chosen NGUI widget by setting their
 * render queue to that widget's depth minus one.
 */
using System;
using UnityEngine;

public class UISortBehavior : MonoBehaviour
{
	public UIWidget widgetInFrontOfMe;

	[NonSerialized]
	private Renderer m_renderer;

	void Awake ()
	{
		m_renderer = GetComponent<Renderer> ();
	}

	void LateUpdate ()
	{
		if (widgetInFrontOfMe != null && widgetInFrontOfMe.depth != 0)
		{
			// A widget at depth 3000 gives queue 2999; depth 0 leaves the materials untouched.
			int depth = widgetInFrontOfMe.depth - 1;
			// Renderer.materials gives this renderer its own material instances, so the change
			// does not touch shared materials.
			foreach (var mat in m_renderer.materials)
			{
				mat.renderQueue = depth;
			}
		}
	}
}
