/*
 * Each frame casts a ray from the main camera through the screen centre, up to 10 units. It stores
 * the Entity on the hit object, or null when nothing is hit or the hit object has no Entity.
 */
using UnityEngine;

public class PlayerLookController : Singleton<PlayerLookController> {
	private Entity currentEntity;

	public Entity CurrentEntity {
		get {
			return currentEntity;
		}
	}

	public bool IsSomeThingInSight {
		get {
			return currentEntity != null;
		}
	}

	private void Update() {
		RaycastHit hit;
		var ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2));

		if (Physics.Raycast(ray, out hit, 10)) {
			Entity e = hit.collider.gameObject.GetComponent<Entity>();
			currentEntity = e != null ? e : null;
		}
		else
			currentEntity = null;
	}
}
