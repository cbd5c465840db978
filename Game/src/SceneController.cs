/*
 * Builds the scrolling scene: ground tiles pulled from a pool along the z axis, random clouds in
 * normal mode, and the home object, skybox and camera range for the current mode. Each tile is
 * placed at z = 3000 * GenGroundCount. FlyGround takes the distance travelled and spawns the next
 * tile when needed, and CheckToDeleteMoreGroud trims the list once a fourth tile is added,
 * despawning clouds that lie before the new first tile. ResetGame returns everything to the pool
 * and rebuilds two tiles; the RefreshGround notification runs it and then reapplies the mode
 * visuals.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class SceneController : MonoBehaviour
{

    /// <summary>
    /// Set by the first Awake, so Get returns null before that.
    /// </summary>
    private static SceneController instance;

    [SerializeField]
    private Transform ObjParent;

    [SerializeField]
    private GameObject[] home;

    [SerializeField]
    private Material[] skyBoxMaterials;

    [SerializeField]
    private Camera mainCamera;

    [SerializeField]
    private int currentGroundIndex;//目前所在哪塊地上
    /// <summary>
    /// Also serves as the slot index for the next tile's z position, so it keeps growing after old
    /// tiles are despawned.
    /// </summary>
    [SerializeField]
    private int GenGroundCount;//0表示没生產，1表示第一塊地，2表示第二塊地

    [SerializeField]
    private Transform cloudParent;
    [SerializeField]
    private SpawnPool spawnPool;

    /// <summary>
    /// The mode id is appended to this prefix to form the pool key; for example, mode 1 spawns
    /// "Ground1".
    /// </summary>
    [SerializeField]
    private string groudKey = "Ground";
    [SerializeField]
    private List<Transform> groundList = new List<Transform>();

    [SerializeField]
    private GameObject[] cloudPrefabs;

    [SerializeField]
    private List<Transform> cloudsList = new List<Transform>();
    /// <summary>
    /// A number from 1 to cloudPrefabs.Length is appended to this prefix; for example, 3 gives
    /// "Cloud_03".
    /// </summary>
    [SerializeField]
    private string spawnKey = "Cloud_0";

    //雲朵高度
    [SerializeField]
    private int cloudMaxHigh = 1000;
    [SerializeField]
    private int cloudMinHige = 200;

    //雲朵大小
    [SerializeField]
    private float cloudMaxScale = 2f;
    [SerializeField]
    private float cloudMinScale = 0.5f;

    //雲朵x座標
    [SerializeField]
    private float cloudMaxX = 1500f;
    [SerializeField]
    private float cloudMinX = 50f;
    //雲朵z座標
    [SerializeField]
    private float cloudMaxZ = 800f;
    [SerializeField]
    private float cloudMinZ = 50f;

    //雲朵數量
    [SerializeField]
    private int generateCloudMaxCount = 100;
    [SerializeField]
    private int generateCloudMinCount = 50;

    public static SceneController Get()
    {
        return instance;
    }

    // Use this for initialization
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

    }
    // Use this for initialization
    void Start()
    {
        // The first two tiles are spawned at z 0 and 3000 before the RefreshGround subscription is
        // made.
        RefreshHome();
        GenerateGround(2);
        NotificationCenter.DefaultCenter.AddObserver(this, "RefreshGround");
    }

    void RefreshGround()
    {
        ResetGame();
        RefreshHome();
    }

    void RefreshHome()
    {
        // Mode id 0 is normal. The same id indexes skyBoxMaterials, so each mode id needs a
        // material.
        bool isNormal = Main.Sington().GetUserData().currentModeId == 0;
        home[0].SetActive(isNormal);
        home[1].SetActive(!isNormal);

        RenderSettings.skybox = skyBoxMaterials[Main.Sington().GetUserData().currentModeId];

        if (isNormal)
        {
            //在普通模式下
            mainCamera.farClipPlane = 3000;
        }
        else
        {
            //在困难模式下

            mainCamera.farClipPlane = 3000;
        }
    }

    void GenerateGround(int number = 1)
    {
        for (int i = 0; i < number; i++)
        {
            int mode = Main.Sington().GetUserData().currentModeId;
            Transform ground = spawnPool.Spawn(groudKey + mode);
            ground.localEulerAngles = Vector3.zero;
            ground.localScale = Vector3.one;
            // Example: with GenGroundCount at 2 the tile goes to z 6000, while x and y are fixed
            // offsets.
            ground.localPosition = new Vector3(-820, -39, 3000 * GenGroundCount);
            groundList.Add(ground);
            // Trimming runs right after the add and before this tile's clouds exist, so those new
            // clouds are never removed by this pass.
            CheckToDeleteMoreGroud();
            if (Main.Sington().GetUserData().currentModeId == 0)
            {
                //在普通模式下隨機生成雲朵
                GenerateCloud(ground);
            }
            // Incremented last so the position above uses the slot index from before the
            // increment.
            GenGroundCount++;
        }
    }

    void CheckToDeleteMoreGroud()
    {
        if (groundList.Count >= 4)
        {
            spawnPool.Despawn(groundList[0]);
            groundList.RemoveAt(0);
            // The removed tile's clouds lie before the new first tile.
            for (int i = cloudsList.Count - 1; i >= 0; i--)
            {
                if (cloudsList[i].localPosition.z < groundList[0].position.z)
                {
                    spawnPool.Despawn(cloudsList[i]);
                    cloudsList.RemoveAt(i);
                }
            }
        }
    }

    public void FlyGround(float distance)
    {
        // Right after Start GenGroundCount is 2, so the first call spawns a tile (0 > -1). After
        // that, each further 3000 of distance adds one; for example, 3000 gives 1 > 0 with
        // GenGroundCount at 3.
        int disCount = (int)distance / 3000;

        if (disCount > GenGroundCount - 3)
        {
            GenerateGround(1);
        }
    }

    public void ResetGame()
    {
        // The counter is reset so the two rebuilt tiles sit at z 0 and 3000 again.
        GenGroundCount = 0;
        for (int i = 0; i < groundList.Count; i++)
        {
            spawnPool.Despawn(groundList[i]);
        }
        groundList.Clear();

        for (int i = 0; i < cloudsList.Count; i++)
        {
            spawnPool.Despawn(cloudsList[i]);
        }
        cloudsList.Clear();
        GenerateGround(2);
    }

    void GenerateCloud(Transform groud)
    {
        // Int Range excludes its maximum, so the default fields give 50 to 99 clouds.
        int cloudCount = UnityEngine.Random.Range(generateCloudMinCount, generateCloudMaxCount);
        for (int i = 0; i < cloudCount; i++)
        {
            // The upper bound Length + 1 is exclusive, so the index runs from 1 to Length.
            int cloudIndex = UnityEngine.Random.Range(1, cloudPrefabs.Length + 1);
            Transform cloudObj = spawnPool.Spawn(spawnKey + cloudIndex);
            cloudObj.SetParent(ObjParent);
            float scale = UnityEngine.Random.Range(cloudMinScale, cloudMaxScale);
            // The cloud starts at zero scale, and the random target scale is handed to
            // CloudItem.SetAni.
            cloudObj.localScale = Vector3.zero;
            // The random offsets are added to the tile's world position and then assigned as the
            // local position under ObjParent.
            float cloudPosX = UnityEngine.Random.Range(cloudMinX, cloudMaxX) + groud.position.x;
            float cloudPosY = UnityEngine.Random.Range(cloudMinHige, cloudMaxHigh) + groud.position.y;
            float cloudPosZ = UnityEngine.Random.Range(cloudMinZ,cloudMaxZ)+groud.position.z;
            cloudObj.localPosition = new Vector3(cloudPosX, cloudPosY, cloudPosZ);
            cloudObj.GetComponent<CloudItem>().SetAni(scale);
            cloudsList.Add(cloudObj);
        }
    }
}
