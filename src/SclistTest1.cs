/*
 * Keeps inspector references to a scroll list and an item prefab; Start and Update do nothing.
 */
using UnityEngine;

public class SclistTest1 : MonoBehaviour
{
	public UIScrollList list;
	public GameObject itemPrefab;

	void Start ()
	{
	}
	
	void Update ()
	{
	}
}
