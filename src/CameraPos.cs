/*
 * Keeps the camera following the role within a dead zone, clamps it to the active stage's start
 * and end markers and to a minimum height, then scrolls two background tiles at half the camera's
 * speed and blinks two flash overlays. Start must run first: it picks the stage map from StageNum
 * and sets the static StarCheck and EndCheck, which FixedUpdate reads every tick. FixedUpdate then
 * follows, clamps, moves the backgrounds and flashes, in that order.
 */
using UnityEngine;

public class CameraPos : MonoBehaviour {
    public static CameraPos instence { get; private set; }

    /// <summary>
    /// Static, so these hold the markers of the map chosen by the latest Start.
    /// </summary>
    public static Transform StarCheck;
    public static Transform EndCheck;
    public static int StageNum = 1;
    /// <summary>
    /// Start recomputes this as the highest n for which an object named "Map" + n exists, so a gap
    /// below it is still counted.
    /// </summary>
    public static int AllMapNum = 4;

    private GameObject MapBg1;
    private GameObject MapBg2;
    private GameObject FlashBg1;
    private GameObject FlashBg2;
    /// <summary>
    /// Horizontal dead zone: the role may sit up to RightxRange left of the camera but never to its
    /// right, because LeftxRange is 0.
    /// </summary>
    private int LeftxRange = 0;
    private int RightxRange = 200;
    /// <summary>
    /// The role may be up to yStart above or yEnd below the camera before the camera is pulled
    /// along.
    /// </summary>
    private int yStart = 100;
    private int yEnd = 120;

    private float MapStartPosX;
    private float MapPosX;
    private bool NowStart;

    public GameObject[] Map;

    public bool StartFlash;
    /// <summary>
    /// Counted up once per FixedUpdate while StartFlash is set, and reset to 0 after 60 ticks.
    /// </summary>
    public int FlashTime;

    void Awake() {}

    // Use this for initialization
    void Start() {
        instence = this;
        Map = new GameObject[5];
        AllMapNum = 0;
        // Every map found is hidden first, so that only the stage's map below ends up active.
        for (int i = 0; i < 5; i++)
        {
            Map[i] = GameObject.Find("Map" + (i + 1));
            if (Map[i] != null)
            {
                Map[i].SetActive(false);
                AllMapNum = i + 1;
            }
        }
        // StageNum 1 to 4 activates the matching map and reads its two markers; any other value
        // activates none.
        if (StageNum == 1)
        {
            Map[0].SetActive(true);
            StarCheck = GameObject.Find("Map1/StarCheck").transform;
            EndCheck = GameObject.Find("Map1/EndCheck").transform;
        }
        else if (StageNum == 2)
        {
            Map[1].SetActive(true);
            StarCheck = GameObject.Find("Map2/StarCheck").transform;
            EndCheck = GameObject.Find("Map2/EndCheck").transform;
        }
            else if (StageNum == 3)
            {
                Map[2].SetActive(true);
                StarCheck = GameObject.Find("Map3/StarCheck").transform;
                EndCheck = GameObject.Find("Map3/EndCheck").transform;
            }
            else if (StageNum == 4)
            {
                Map[3].SetActive(true);
                StarCheck = GameObject.Find("Map4/StarCheck").transform;
                EndCheck = GameObject.Find("Map4/EndCheck").transform;
            }
            
        MapBg1 = GameObject.Find("MapBg1");
        MapBg2 = GameObject.Find("MapBg2");
        FlashBg1 = GameObject.Find("FlashBg1");
        FlashBg2 = GameObject.Find("FlashBg2");
        if (FlashBg1 != null)
        {
            FlashBg1.SetActive(false);
        }
        if (FlashBg2 != null)
        {
            FlashBg2.SetActive(false);
        }
        NowStart = false;
    }

    void Update() {}


    //进入死亡状态屏幕闪烁.
    private void ScreenFlash() {
        if (StartFlash)
        {
            // Overlays show while FlashTime % 10 is 0 to 4 and hide while it is 5 to 9: ticks 1 to
            // 4 on, 5 to 9 off, and so on until tick 60 hides them and stops.
            FlashTime++;
            if (FlashTime < 60)
            {
                if (FlashTime % 10 < 5)
                {
                    FlashBg1.SetActive(true);
                    FlashBg2.SetActive(true);
                }
                else
                {
                    FlashBg1.SetActive(false);
                    FlashBg2.SetActive(false);
                }
            }
            else
            {
                StartFlash = false;
                FlashTime = 0;
                FlashBg1.SetActive(false);
                FlashBg2.SetActive(false);
            }
        }
    }

    void FixedUpdate() {
        float xRole = RoleRect.instence.transform.position.x, yRole = RoleRect.instence.transform.position.y;
        float xNow = this.gameObject.transform.position.x, yNow = this.gameObject.transform.position.y;
        float xStart = StarCheck.position.x, xEnd = EndCheck.position.x;
        //与x轴边界出现偏移量时相机跟人物X坐标同步.
        if ((xRole - xNow) >= LeftxRange)
        {
            // Example with RightxRange 200: a role at x 500 and a camera at x 800 gives 300, which
            // is at least 200, so the camera moves to x 700.
            this.gameObject.transform.position = new Vector3(xRole - LeftxRange, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
        }
        else if ((xNow - xRole) >= RightxRange)
        {
            this.gameObject.transform.position = new Vector3(xRole + RightxRange, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
        }

        //与y轴边界出现偏移量时相机跟人物Y坐标同步.
        if ((yRole - yNow) >= yStart)
        {
            this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, yRole - yStart, this.gameObject.transform.position.z);
        }
        else if ((yNow - yRole) >= yEnd)
        {
            this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, yRole + yEnd, this.gameObject.transform.position.z);
        }

        // Refreshed so the clamps below test the position after following.
        xNow = this.gameObject.transform.position.x;
        yNow = this.gameObject.transform.position.y;

        //相机左右边界设置.
        if (xNow - xStart <= 400.0f)
        {
            // Keeps the camera at least 400 units inside each marker; on a map narrower than 800
            // the end check runs last and wins.
            this.gameObject.transform.position = new Vector3(xStart + 400.0f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
        }
        if (xEnd - xNow <= 400.0f)
        {
            this.gameObject.transform.position = new Vector3(xEnd - 400.0f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
        }

        //相机上下边界设置.
        if (yNow < 240.0f)
        {
            // The camera never goes below y 240.
            this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, 240.0f, this.gameObject.transform.position.z);
        }


        //移动背景图.
        if (!NowStart)
        {
            // The camera's x on the first tick becomes the reference for the background offset.
            MapStartPosX = this.gameObject.transform.position.x;
            NowStart = true;
        }
        // The background moves at half the camera's speed and wraps every 800 units of offset. C#
        // % keeps the sign, so with a start of 400 and a camera at 2400 the offset is -1000 % 800
        // = -200, putting MapBg1 at 2200 and MapBg2 at 3000.
        MapPosX = (MapStartPosX - this.transform.position.x) / 2 % 800 + this.transform.position.x;
        if (MapBg1 != null)
        {
            MapBg1.transform.position = new Vector3(MapPosX, this.transform.position.y, MapBg1.transform.position.z);
        }
        if (MapBg2 != null)
        {
            MapBg2.transform.position = new Vector3(MapPosX + 800, this.transform.position.y, MapBg2.transform.position.z);
        }
        if (FlashBg1 != null)
        {
            // The overlays copy the tiles' positions, so each one blinks over its tile.
            FlashBg1.transform.position = MapBg1.transform.position;
        }
        if (FlashBg2 != null)
        {
            FlashBg2.transform.position = MapBg2.transform.position;
        }
        ScreenFlash();
    }
}
