using UnityEngine;

/// <summary>
/// Adds an EdgeCollider2D on start, so physics shape follows the sprite present at that moment.
/// </summary>
public class ChangePhy : MonoBehaviour {

	private SpriteRenderer Usespr;
	
	// Use this for initialization
	void Start () {
		Usespr=GetComponent<SpriteRenderer>();
		gameObject.AddComponent<EdgeCollider2D>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
