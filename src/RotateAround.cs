/*
 * Turns the object each frame about axis in rotSpace at speed degrees per second; speed 5 at 60
 * fps turns about 0.083 degrees per frame.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour {
	
	[SerializeField] private Space rotSpace;
	[SerializeField] private float speed = 5.0f;
	[SerializeField] private Vector3 axis = Vector3.up;
	private float yAmount = 0f;
	
	void Start ()
	{
	}
	
	void Update ()
	{
		yAmount = speed * Time.deltaTime;
		this.transform.Rotate (axis * yAmount, rotSpace);
		
	}
}
