/*
 * Drives a NavMeshAgent between randomly chosen patrol points and chases the player when within
 * effectorRadius, setting Animator triggers and agent speed for each state. Catching the player
 * calls Die, puts this object back at initialPosition and starts a new patrol. A walk or chase
 * lasting over five seconds is replaced by a new patrol point.
 */
using UnityEngine;
using UnityEngine.AI;
using Random = UnityEngine.Random;

public class Chaser : MonoBehaviour
{

	public Transform[] points;
	private int destPoint = 0;
	[SerializeField]
	private float moveSpeed = 5f;

	[SerializeField]
	private float agentIdleSpeed;
	[SerializeField]
	private float agentWalkSpeed = 1.1f;
	[SerializeField]
	private float agentRunSpeed = 1.7f;

	[SerializeField]
	private float effectorRadius;

	[SerializeField]
	private Vector3 targetPosition;
	[SerializeField]
	private Vector3 initialPosition;

	[SerializeField]
	private Transform Player;

	[SerializeField]
	private Animator anim;

	private AIState state = AIState.IDLE;

	private NavMeshAgent agent;

	private int prevRandomPoint = 0;

	private float timeOfWalkStart;

	/// <summary>
	/// Start overwrites this with the current position, so a value set before Start does not
	/// survive.
	/// </summary>
	public void SetInitialPosition(Vector3 v)
	{
		initialPosition = v;
	}

	// Use this for initialization
	void Start () {
		agent = GetComponent<NavMeshAgent> ();
		// With autoBraking off, the agent keeps its speed into each point instead of slowing near
		// it.
		agent.autoBraking = false;
		initialPosition = transform.position;
		anim = GetComponentInChildren<Animator> ();
		anim.SetTrigger ("Idle");
		SelectNextPatrolPoint ();
	}

	private void SelectNextPatrolPoint()
	{

		timeOfWalkStart = Time.time;

		// Integer Range excludes the upper bound, so each index of points can be drawn.
		destPoint = Random.Range(0, points.Length);

		// The same point twice in a row is rerolled by recursion, unless it is the only point.
		if (destPoint != prevRandomPoint || points.Length == 1) {
			agent.destination = points [destPoint].position;
			
			prevRandomPoint = destPoint;

			if (state != AIState.PATROL) {
				anim.SetTrigger ("Walk");
				state = AIState.PATROL;
			}
		} else {
			SelectNextPatrolPoint ();
		}
	}

	private void OnDrawGizmos()
	{
		Gizmos.DrawWireSphere (transform.position, effectorRadius);
	}

	// Update is called once per frame
	void Update () {


		// After five seconds of walking or chasing, a fresh point is chosen, which also ends a
		// chase until the radius check catches the player again.
		if (Time.time - timeOfWalkStart > 5f) {
			if (state == AIState.PATROL || state == AIState.CHAISE) {
				SelectNextPatrolPoint ();
			}
		}

		float speed = 0f;

		RobloxFPSPlayer player = FindObjectOfType<RobloxFPSPlayer> ();

		var distance = player != null? Vector3.Distance (transform.position, player.transform.position) : float.MaxValue;

		if (distance <= effectorRadius && player != null) {
			agent.destination = player.transform.position;

			if (state != AIState.CHAISE) {
				state = AIState.CHAISE;
				anim.SetTrigger ("Run");
			}
		}

		if (state == AIState.IDLE) {
			SelectNextPatrolPoint ();
		}
		// pathPending is checked first because remainingDistance is not valid while a path is
		// still being computed.
		if( !agent.pathPending && agent.remainingDistance < .5f )
		{
			if (state == AIState.PATROL) {
				state = AIState.IDLE;
				anim.SetTrigger ("Idle");
			}
			if (state == AIState.CHAISE) {
				if (player != null) {
					player.Die ();
					transform.position = initialPosition;
				}
				SelectNextPatrolPoint ();
			}
		}

		if (state == AIState.IDLE) {
			agent.speed = agentIdleSpeed;
		} else if(state == AIState.CHAISE) {
			agent.speed = agentRunSpeed;
		}else if (state == AIState.PATROL) {
			agent.speed = agentWalkSpeed;
		}
	}

	void OnTriggerEnter(Collider other)
	{
	}

}
