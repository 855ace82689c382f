/*
 * Spins its object about its own Z axis by Dir degrees each physics step.
 */
using UnityEngine;


public class MapRoate:MonoBehaviour
{
	public float Dir = 0.05f;
	
	void Start ()
	{
	
	}
	
	void FixedUpdate ()
	{
		transform.Rotate(0, 0, Dir);
	}
}
