/*
 * SpawnReaction creates a reaction's object, names it after the info and parents it under the
 * singleton's reactionsPoint. Local values are kept (false), then the scale is forced to one; the
 * instance must exist first.
 */
using UnityEngine;

public class ReactionController : Singleton<ReactionController> {
	public Transform reactionsPoint;

	private void Start() {
	}

	public static void SpawnReaction(ReactionInfo reaction) {
		GameObject ic = reaction.Create();

		ic.name = reaction.name;

		ic.transform.SetParent(instance.reactionsPoint, false);
		ic.transform.localScale = Vector3.one;
	}
}
