/*
 * Hooks the scene object OneBut to a click handler. Each press plays a 0.2 second scale animation,
 * and presses are ignored while it runs. When a press of OneBut finishes, any object named OneBut2
 * is removed and replaced by a new instance of the Add/OneBut2 prefab.
 */
using UnityEngine;

public class listText : MonoBehaviour {

	public UIButton OneBut;
	public UIButton OneBut2;
	string ButtonName;
	bool ButtonLock;
	void Start () {

		SetButton(ref OneBut,"OneBut",this.Button_Listen1);
		

		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The ref parameter stores the found component in the caller's variable. GameObject.Find
	/// returns null when no active object has the name, so a missing object makes the next line
	/// throw.
	/// </summary>
	void SetButton(ref UIButton  Button, string ObjName, EZValueChangedDelegate del)
    {
        Button = GameObject.Find(ObjName).GetComponent<UIButton>();
        Button.SetValueChangedDelegate(del);
    }
	 void SetButton(ref UIRadioBtn  Button, string ObjName, EZValueChangedDelegate del)
	{
	    Button = GameObject.Find(ObjName).GetComponent<UIRadioBtn>();
		Button.SetValueChangedDelegate(del);
	}
	 void Button_Listen1(IUIObject obj){
		if(!ButtonLock){
		
			ButtonLock=true;
			// Saved because the completion callback receives only the animation, not the pressed
			// button.
			ButtonName = obj.name;
		 	AnimateScale.Do(obj.gameObject,EZAnimation.ANIM_MODE.By,new Vector3(0.9f,0.9f,1f),new Vector3(1f,1f,1f),EZAnimation.backInOut,0.2f,0f,null,MenuSta_OPR);
		}
	}
	void MenuSta_OPR(EZAnimation anmt){
		ButtonLock=false;
		
		if(ButtonName == "OneBut")
		{
			GameObject go;
			go = GameObject.Find("OneBut2");
			if(go!=null)
			{
				// Destroy takes effect only at the end of the frame, and GameObject.Find sees only
				// active objects, so deactivating first keeps the lookup in SetButton below from
				// returning the old OneBut2.
				go.SetActive(false);
				Destroy(go);
			}
			UIButton newBut=new UIButton();
			GameObject butPrefab = Resources.Load("Add/OneBut2",typeof(GameObject)) as GameObject;
			GameObject butObj=Instantiate(butPrefab) as GameObject;
			// The clone must be renamed before SetButton looks it up by the name OneBut2.
			butObj.name="OneBut2";
			SetButton(ref newBut,"OneBut2",this.Button_Listen1);
		}
	}
}
