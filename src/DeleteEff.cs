/*
 * Waits for a bone animation to finish, then destroys the object. For EffType 100 or above with
 * NpcDropType other than −1, it also spawns pickup items under the AllItmDrop object. Each item is
 * a copy of the Add/DropItm prefab. It gets an item id and an icon looked up through that item's
 * ImgId, and is placed at this object's x and y. Up to three items can appear: one from the
 * configured drop table, a fixed drop per NpcType 0 to 14, and a random extra.
 */
using UnityEngine;
using SmoothMoves;
using MyNamespace;

public class DeleteEff : MonoBehaviour {

	public int EffType;
	public BoneAnimation EffectAim;
	public int NowState;
	
	public int NpcDropType;
	public int NpcType;

	public GameObject DropItm;
	public GameObject AllItmDrop;

	// Use this for initialization
	void Start () {
		EffectAim = GetComponent<BoneAnimation> ();
		EffectAim.RegisterColliderTriggerDelegate(ColliderTrigger);
		EffectAim.RegisterUserTriggerDelegate(UserTrigger);
		DropItm = Resources.Load ("Add/DropItm", typeof(GameObject)) as GameObject;
		AllItmDrop = GameObject.Find ("AllItmDrop");
	}
	
	void FixedUpdate () {
		if (!EffectAim.isPlaying) {
			// Destroy is deferred to the end of the frame, so the drop code below still runs and
			// can read this transform's position.
			Destroy (gameObject);
			if(EffType >= 100){
				if(NpcDropType == -1){
				}else{
					int id = -1;
					int fixid = -1;
					int fixid2 = -1;
					int randnum1 = 0;
					int randnum2 = 0;
					
					id = ConfObj.CreateById<DropItmObj>(NpcDropType).GetDropItmId();
					// A negative id from the drop table means nothing drops from this roll.
					if(id>=0){
					GameObject newGameObj = Instantiate(DropItm) as GameObject;
					newGameObj.GetComponentInChildren<RoleGetItm>().itmId = id;
					int imgId = ConfObj.CreateById<EquipObj>(id).ImgId;
					// The icon resource name is ImgId plus one; for example, ImgId 4 loads icon 5
					// from that folder.
					newGameObj.GetComponentInChildren<SpriteRenderer>().sprite=Resources.Load("8_道具图标/"+(imgId+1), typeof(Sprite))as Sprite;
					newGameObj.transform.localPosition = new Vector3 (transform.position.x,transform.position.y,-5);
					// Integer Random.Range excludes its maximum, so the item is thrown up and
					// right at 50 to 199.
					newGameObj.transform.rigidbody2D.velocity = new Vector2 (Random.Range(50,200),300);
					newGameObj.transform.parent = AllItmDrop.transform;
					}
					
					// Only NpcType 0 to 14 gets a fixed drop, and it is looked up in
					// ItmProp.fixedDrop by that index.
					if(NpcType>=0&&NpcType<=14){
						fixid = ItmProp.fixedDrop[NpcType];
						GameObject newGameObj1 = Instantiate(DropItm) as GameObject;
						newGameObj1.GetComponentInChildren<RoleGetItm>().itmId = fixid;
						int imgId = ConfObj.CreateById<EquipObj>(fixid).ImgId;
						newGameObj1.GetComponentInChildren<SpriteRenderer>().sprite=Resources.Load("8_道具图标/"+(imgId+1), typeof(Sprite))as Sprite;
						newGameObj1.transform.localPosition = new Vector3 (transform.position.x,transform.position.y,-5);
						// Subtracting 200 gives a horizontal speed of −150 to −1, so this item
						// flies left, opposite the first.
						newGameObj1.transform.rigidbody2D.velocity = new Vector2 (Random.Range(50,200)-200,300);
						newGameObj1.transform.parent = AllItmDrop.transform;
					}
					
					// randnum1 is 0 to 99. For NpcType 0 to 14, below 10 gives the type's second
					// fixed drop (10%) and 10 to 39 gives a mineral (30%). For any other NpcType,
					// every roll below 40 gives a mineral.
					randnum1 = Random.Range(0,100);
					
					if(randnum1<10 && NpcType>=0&&NpcType<=14){
						fixid2 = ItmProp.fixedDrop2[NpcType];
						GameObject newGameObj2 = Instantiate(DropItm) as GameObject;
						newGameObj2.GetComponentInChildren<RoleGetItm>().itmId = fixid2;
						int imgId = ConfObj.CreateById<EquipObj>(fixid2).ImgId;
						newGameObj2.GetComponentInChildren<SpriteRenderer>().sprite=Resources.Load("8_道具图标/"+(imgId+1), typeof(Sprite))as Sprite;
						newGameObj2.transform.localPosition = new Vector3 (transform.position.x,transform.position.y,-5);
						// The extra items get no launch velocity, unlike the first two.
						newGameObj2.transform.parent = AllItmDrop.transform;
					}else if(randnum1<40){
						// Picks one of the first three entries of ItmProp.MineralDrop.
						randnum2 = Random.Range(0,3);
						fixid2 = ItmProp.MineralDrop[randnum2];
						GameObject newGameObj2 = Instantiate(DropItm) as GameObject;
						newGameObj2.GetComponentInChildren<RoleGetItm>().itmId = fixid2;
						int imgId = ConfObj.CreateById<EquipObj>(fixid2).ImgId;
						newGameObj2.GetComponentInChildren<SpriteRenderer>().sprite=Resources.Load("8_道具图标/"+(imgId+1), typeof(Sprite))as Sprite;
						newGameObj2.transform.localPosition = new Vector3 (transform.position.x,transform.position.y,-5);
						newGameObj2.transform.parent = AllItmDrop.transform;
					}
				}
			
			}
		}
	}

	public void UserTrigger(UserTriggerEvent userTriggerEvent){
	}

	public void ColliderTrigger(ColliderTriggerEvent colliderTriggerEvent){
		
	}
}
