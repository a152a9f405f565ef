/*
 * Spins the object around its local z axis at speed degrees per second.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
	[Range(-100.0f, 100.0f)] public float speed = 30.0f;
	
	private void Update()
	{
		transform.Rotate(Vector3.forward * speed * Time.deltaTime);	
	}
}
