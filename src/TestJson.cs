using UnityEngine;
using MyNamespace;

public class TestJson : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Loads the equipment entry with id 0 from configuration.
		EquipObj eq = ConfObj.CreateById<EquipObj>(0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
