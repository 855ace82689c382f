/*
 * Unity component whose start, update and 2D collision and trigger callbacks all have empty
 * bodies.
 */
using UnityEngine;

public class HeroCollision : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnCollisionEnter2D(Collision2D NowCol){
		
	}
	void OnTriggerEnter2D (Collider2D coll) {

	}
}
