/*
 * When StartMove is 1, gives each child named UpRect_n a start delay of 10·n steps (PaltStayTime
 * set to -10·n). It then sets StartMove to 2, so this runs only once.
 */
using UnityEngine;
using fastJSON;

public class MovePlat6 : MonoBehaviour {
	public int StartMove=0;
	public int StartNum=0;

	void Start () {

	}
	

	void Update () {
		if(StartMove==1)
		{
			foreach(Transform childTran in gameObject.transform.GetComponentsInChildren<Transform>())
			{
				if(childTran.name.StartsWith("UpRect_"))
				{
					MovePlat6Add temprect=childTran.gameObject.GetComponent<MovePlat6Add>();
					temprect.PaltStayTime=-10*int.Parse(childTran.name.Substring(7));
				}
			}
			StartMove=2;
		}
	}

}
