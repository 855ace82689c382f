/*
 * Handles the game's paid unlock and the shop purchase replies. Awake loads the unlock state once
 * and sets the sound defaults from the billing side's music setting. FixedUpdate counts play steps
 * and sends the unlock billing request when the count runs out. messgae receives replies of the
 * form "id|result" and GameBuyItmById grants the bought goods. All the state here is static, so it
 * persists from one scene load to the next.
 */
using UnityEngine;
using System;
using MyNamespace;


public class ShopBuyItm : MonoBehaviour
{
    public static ShopBuyItm instence { get; private set; }
    /// <summary>
    /// 0 means play steps are still being counted, 1 means the unlock request has been sent, and 2
    /// is stored in PlayerPrefs once a successful reply arrives.
    /// </summary>
    public static int AlreadyBuyGame = 0;
    public static int PlayTime = 0;
    public static bool GetMusic = false;
    public static bool usemusic = false;
    public static bool Onsound = false;
    public static bool OnMusic = false;
    void Awake()
    {
        instence = this;
        // Read from PlayerPrefs only while the static value is still 0, so a value set during this
        // run is not replaced by the saved one.
        if (ShopBuyItm.AlreadyBuyGame == 0)
        {
            ShopBuyItm.AlreadyBuyGame = PlayerPrefs.GetInt("AlreadyBuyGame");
        }
        // GetMusic guards one-time setup. It is still false in both checks on the first Awake, so
        // both blocks run then, and it is set true inside the second.
        if (!ShopBuyItm.GetMusic)
        {
            CmBillingAndroid.Instance.InitializeApp();
            ShopBuyItm.usemusic = CmBillingAndroid.Instance.IsMusicEnabled();
        }
        if (!ShopBuyItm.GetMusic)
        {
            ShopBuyItm.GetMusic = true;
            if (ShopBuyItm.usemusic)
            {
                ShopBuyItm.Onsound = true;
                ShopBuyItm.OnMusic = true;
                // The music setting sets RoleProp.BgMusic to 1 or 0, which MenuLoggic's slider
                // then reads as the starting volume.
                RoleProp.BgMusic = 1f;
            }
            else
            {
                ShopBuyItm.Onsound = false;
                ShopBuyItm.OnMusic = false;
                RoleProp.BgMusic = 0f;
            }
        }
    }
	void Start ()
	{
	}
	
	void FixedUpdate ()
	{
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                CmBillingAndroid.Instance.ExitWithUI();
            }
        }
        if (ShopBuyItm.AlreadyBuyGame >= 2)
        {
        }
        else
        {
            // Counting runs only at state 0. Crossing 9000 steps moves the state to 1 before the
            // request is sent, so the request is issued once.
            if (ShopBuyItm.AlreadyBuyGame == 0)
            {
                ShopBuyItm.PlayTime++;
                if (ShopBuyItm.PlayTime > 9000)
                {
                    ShopBuyItm.AlreadyBuyGame = 1;
                    CmBillingAndroid.Instance.DoBilling(
                    true,
                    false, 
                    "001", //--订购计费
                    string.Empty, 
                    "MainScriptObj", 
                    "messgae"); //--单笔计费
                }
            }
        }
    }


    /// <summary>
    /// Replies name this method and "MainScriptObj" as the target. A second field of "1" applies
    /// the purchase. For "001", any other result sends the player back to the main menu.
    /// </summary>
    private void messgae(string backmsg)
    {
        string[] msg = backmsg.Split(new Char[] { '|' });
        if (msg[0] == "001")//游戏首次解锁计费
        {
            if (msg[1] == "1")
            {
                PlayerPrefs.SetInt("AlreadyBuyGame", 2);
                ShopBuyItm.AlreadyBuyGame = 2;
            }
            else
            {
                Application.LoadLevel("MainMenu");
            }
        }
        else if( msg[0] == "002" )
		{
			if(msg[1] == "1")
			{
				GameUI.instence.ReliveRoleLogic();
			}
			else
			{//复活计费
			}
		}
        else if (msg[0] == "003" || msg[0] == "004" || msg[0] == "005"
          || msg[0] == "006" || msg[0] == "007" || msg[0] == "008" || msg[0] == "009" || msg[0] == "010")
        {
            if (msg[1] == "1")
            {
                GameBuyItmById(msg[0]);
            }
            else
            {
            }
        }
	}
	
    public void GameBuyItmById(string Id)
    {
        switch (Id)
        {
            case "001":
                break;
            case "002":
                break;
            // Sets the bag size to 54 and unlocks slots 36 to 53, the 18 slots named in the shop
            // text. It does this by hiding each "Lock(Clone)" child under those slots in the three
            // bag views.
            case "003"://背包库存+18
                RoleProp.HaveBagNum = 54;
                for (int i = 36; i < RoleProp.HaveBagNum; i++)
                {				
                    if (AllBagInit.instence.BgObj[i].transform.childCount > 0)
                    {
                        foreach (Transform item in AllBagInit.instence.BgObj[i].transform)
                        {
                            if (item.gameObject.name == "Lock(Clone)")
                            {
                                item.gameObject.SetActive(false);
                            }
                        }
                    }
                    if (SellAndBuyItm.instence.BgObj[i].transform.childCount > 0)
                    {
                        foreach (Transform item in SellAndBuyItm.instence.BgObj[i].transform)
                        {
                            if (item.gameObject.name == "Lock(Clone)")
                            {
                                item.gameObject.SetActive(false);
                            }
                        }
                    }
                    if (Improved.instence.BgObj[i].transform.childCount > 0)
                    {
                        foreach (Transform item in Improved.instence.BgObj[i].transform)
                        {
                            if (item.gameObject.name == "Lock(Clone)")
                            {
                                item.gameObject.SetActive(false);
                            }
                        }
                    }
                }
                break;
            case "004"://增效药剂包
                SellAndBuyItm.instence.BuyItmById(500, 2);//暴击药剂(大)
                SellAndBuyItm.instence.BuyItmById(502, 2);//防御药剂(大)
                SellAndBuyItm.instence.BuyItmById(504, 2);//符能药剂(大)
                SellAndBuyItm.instence.BuyItmById(506, 2);//混能药剂(大)
                SellAndBuyItm.instence.BuyItmById(508, 2);//闪避药剂(大)
                break;
            case "005":
                SellAndBuyItm.instence.BuyItmById(510, 2);//经验药剂(大)
                SellAndBuyItm.instence.BuyItmById(512, 2);//幸运药剂(大)
                SellAndBuyItm.instence.BuyItmById(514, 1);//洗点药剂(大)
                break;
            case "006":
                SellAndBuyItm.instence.BuyItmById(519, 20);//生命药剂(超大)
                SellAndBuyItm.instence.BuyItmById(523, 20);//魔力药剂(超大)
                break;
            case "007":
                SellAndBuyItm.instence.BuyItmById(557, 20);//铁矿
                SellAndBuyItm.instence.BuyItmById(558, 15);//铜矿
                SellAndBuyItm.instence.BuyItmById(559, 15);//银矿
                SellAndBuyItm.instence.BuyItmById(560, 10);//金矿
                SellAndBuyItm.instence.BuyItmById(561, 5);//强化石
                SellAndBuyItm.instence.BuyItmById(562, 5);//元素石
                break;
        }
    }
}
