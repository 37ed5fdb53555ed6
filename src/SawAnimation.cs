/*
 * Moves a transform back and forth between p1 and p2 with DOTween, taking timeMove seconds per
 * leg. Each leg's OnComplete starts the leg toward the other point, and startFromP1 picks the
 * first target. Each target is the point's world position read when its leg starts.
 */
using DG.Tweening;
using UnityEngine;

public class SawAnimation : MonoBehaviour {
	[SerializeField]
	private Transform animation;

	[SerializeField]
	private Transform p1;

	[SerializeField]
	private Transform p2;

	[SerializeField]
	private float timeMove = 3f;

	[SerializeField]
	private bool startFromP1 = true;

	void Start () {
		if(startFromP1)
			MoveP1();
		else
			MoveP2();
	}

	private void MoveP2() {
		animation.DOMove(p2.position, timeMove).OnComplete(() => { MoveP1(); });
	}
	
	private void MoveP1() {
		animation.DOMove(p1.position, timeMove).OnComplete(() => { MoveP2();});
	}

	void Update () {
	
	}
}
