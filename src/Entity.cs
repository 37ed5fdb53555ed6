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
