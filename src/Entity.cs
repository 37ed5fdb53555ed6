using UnityEngine;

public enum EntityFunctionType
{
	ENEMY,
	NPC,
	ITEM,
	WORLD_ITEM,
}

/// <summary>
/// NOT_INTERACTED is the zero value, so unset fields start uninteracted.
/// </summary>
public enum EntityState
{
	NOT_INTERACTED,
	INTERACTING,
	ALREDY_INTERACTED,
}

public enum AIState
{
	IDLE,
	CHAISE,
	PATROL,
	FLEE,
}

/// <summary>
/// Marks an object the player can look at.
/// </summary>
public class Entity : MonoBehaviour
{
}
