/*
 * Static helpers that reset a transform to unit scale, zero local position and identity world
 * rotation (optionally reparenting it first), copy a vector, and draw random numbers from Unity's
 * Random.
 */
using DG.Tweening;
using UnityEngine;

public static class ComLibBase {
	public static void SetIdentatyTransformWithParent(Transform parent, Transform transf) {
		transf.parent = parent;
		transf.localScale = Vector3.one;
		transf.localPosition = Vector3.zero;
		transf.rotation = Quaternion.identity;
	}

	public static void SetIdentatyTransform(ref Transform transf) {
		transf.localScale = Vector3.one;
		transf.localPosition = Vector3.zero;
		transf.rotation = Quaternion.identity;
	}

	public static Vector3 CopyVector(Vector3 position) {
		return new Vector3(position.x, position.y, position.z);
	}

	public static int GetRandInt(int min, int max) {
		// The int overload excludes max, so GetRandInt(0, 3) yields 0, 1 or 2, while the float
		// overload below can return max itself.
		return Random.Range(min, max);
	}

	public static float GetRandFloat(float min, float max) {
		return Random.Range(min, max);
	}
}
