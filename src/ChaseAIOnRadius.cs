/*
 * Moves this object straight toward a target each frame without a navmesh, cycling through patrol
 * points in order. It switches to chasing the player whenever one is within effectorRadius, and
 * reaching a chased player calls its Die before patrol resumes. Speed and the legacy Animation
 * clip follow the state.
 */
using DG.Tweening;
using GameAnalyticsSDK;
using UnityEngine;

public class ChaseAIOnRadius : MonoBehaviour
{

	public Transform[] points;
	private int destPoint = 0;
	[SerializeField]
	private float moveSpeed = 5f;

	[SerializeField]
	private float effectorRadius;

	[SerializeField]
	private Vector3 targetPosition;
	[SerializeField]
	private Vector3 initialPosition;

	[SerializeField]
	private Transform Player;

	[SerializeField]
	private Animation anim;

	private AIState state = AIState.IDLE;
	// Use this for initialization
	void Start () {
		initialPosition = transform.position;
		anim = GetComponentInChildren<Animation> ();
		anim.CrossFade ("Idle");
		SelectNextPatrolPoint ();
	}

	private void SelectNextPatrolPoint()
	{
		// Points are used in array order, so with three points the targets go 0, 1, 2, 0; points
		// must not be empty, or the index and the modulo fail.
		targetPosition = points[destPoint].position;

		// Choose the next point in the array as the destination,
		// cycling to the start if necessary.
		destPoint = (destPoint + 1) % points.Length;

		state = AIState.PATROL;
	}

	private void OnDrawGizmos()
	{
		Gizmos.DrawWireSphere (transform.position, effectorRadius);
	}

	// Update is called once per frame
	void Update () {

		float speed = 0f;

		RobloxFPSPlayer player = FindObjectOfType<RobloxFPSPlayer> ();

		// With no player the distance is float.MaxValue, so the chase branch below cannot trigger.
		var distance = player != null ? Vector3.Distance (transform.position, player.transform.position) : float.MaxValue;

		if (distance <= effectorRadius) {
			targetPosition = player.transform.position;
			state = AIState.CHAISE;
		}

		if (state == AIState.IDLE) {
			SelectNextPatrolPoint ();
		}

		// Within half a unit the target counts as reached: a patrol goes idle, and on the next
		// frame the idle check above picks the following patrol point.
		if (Vector3.Distance (targetPosition, transform.position) <= .5f) {
			if (state == AIState.PATROL) {
				state = AIState.IDLE;
			}
			if (state == AIState.CHAISE) {
				if (player != null) {
					player.Die ();
				}
				SelectNextPatrolPoint ();
			}
		}

		if (state == AIState.IDLE) {
			speed = 0f;
		} else if(state == AIState.CHAISE) {
			speed = moveSpeed * 1.2f;
		}else if (state == AIState.PATROL) {
			speed = moveSpeed;
		}

		if (state == AIState.IDLE) {
			anim.CrossFade ("Idle");
		} else if(state == AIState.CHAISE) {
			anim.CrossFade ("Run");
		}else if (state == AIState.PATROL) {
			anim.CrossFade ("Walk");
		}

		Vector3 dest = targetPosition;
		dest.y = transform.position.y;
		transform.LookAt (dest);
		Vector3 rayDir = targetPosition - transform.position;
		rayDir.Normalize ();

		Vector3 moveDir = rayDir.normalized;
		transform.position += moveDir * speed * Time.deltaTime;

	}

	void OnTriggerEnter(Collider other)
	{
	}

}
