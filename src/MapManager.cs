/*
 * Builds an endless run of track segments ahead of the player and replaces each one after the
 * player passes it. Start waits for the XML load, then spawns numberOfObjects segments spaced
 * recycleOffset apart along z and queues them oldest first. Each segment is a scenery prefab with
 * item, jinbi and daba prefabs parented to it. Update compares the oldest segment with the
 * player's z and starts LoadMap, which destroys that segment and loads a new one at nextPosition.
 * ReSetMap rebuilds the whole queue from startPosition, and the shared counters Map_number, count
 * and number choose the prefabs for every segment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapManager : MonoBehaviour
{
    /// <summary>
    /// While true, the next GetmapNumber call returns item set 1 and clears the flag. Start sets it
    /// again so the first generated segment always uses set 1.
    /// </summary>
    public static bool isStart = true;
    /// <summary>
    /// Holds the item-set id last chosen by GetmapNumber.
    /// </summary>
    public static int MapNumber_Int = 1;

    public Transform prefab;    // 障碍物
    public static MapManager mapManger;
    private Transform map;
    private Transform item;
    private Transform jinbi;
    private Transform daba;
    public Transform GameMap;
    public bool isTest;
    public int numberOfObjects;  
    public float recycleOffset;  
    public Vector3 startPosition;  
    Vector3 nextPosition;  

    // Map
    private UILabel Main_Map_0;
    float distanceTraveled;

    string BundleURL; 
    Material[] thisMaterial; 
    string[] shaders;  

    public int target = 1;
    public int MapNumber;
    int number;
    public int map_totle_number;
    int Map_number;
    public int Version;
    public int MapVersion;

    int count;
    int segmentsPerMap;

    public WWW bundle;
    bool isLoad;
    int temp_map_id;
    int temp_item_id;

    private List<GameObject> fly_jinbi = new List<GameObject>();




    /// <summary>
    /// Front is the oldest segment, which has the lowest z. Update only checks the front, so
    /// segments must be enqueued in z order.
    /// </summary>
    Queue<Transform> objectQueue;  

    private void Awake()
    {
        mapManger = this;
        Map_number = 1;
        segmentsPerMap=1;
        number = 1;
        count = 1;
        GameMap = GameObject.Find("GameMap").transform;
        distanceTraveled = 609;
    }

    private int GetMapVersion()
    {
        return MapVersion;
    }

    /// <summary>
    /// Picks the item-set id for the next segment. The upper bound of Random.Range is exclusive, so
    /// a speed above 11 gives 1..MapNumber (for example 1..20 when MapNumber is 20), exactly 11
    /// gives 1..10, and below 11 gives 1..5.
    /// </summary>
    private int GetmapNumber()
    {
        Debug.Log("isStart="+isStart);
        if (isStart)
        {
            isStart = false;
            MapNumber_Int = 1;
            return MapNumber_Int;
        }
        if (GameRunner.gameRunner.player_Speed_Out > 11)
        {
            MapNumber_Int = UnityEngine.Random.Range(1, MapNumber+1);
        }
        else if (GameRunner.gameRunner.player_Speed_Out == 11)
        {
            MapNumber_Int = UnityEngine.Random.Range(1, 11);
        }
        else if (GameRunner.gameRunner.player_Speed_Out < 11)
        {
            MapNumber_Int = UnityEngine.Random.Range(1, 6);
        }
        else
        {
            MapNumber_Int = UnityEngine.Random.Range(1, MapNumber+1);
        }
        return MapNumber_Int;
    }

    private int GetNumber()
    {
            return GetmapNumber();
    }

    /// <summary>
    /// With false, hides every active object tagged jinbi_fly and keeps it in fly_jinbi, unless the
    /// player is flying. FindGameObjectsWithTag skips inactive objects, so a second hide adds no
    /// duplicates. With true, re-enables the kept objects and skips destroyed ones, which compare
    /// equal to null. The list is emptied only by ReSetMap.
    /// </summary>
    public void SetFlyJinbiDisable(bool visable)
    {
        if (!visable)
        {
            if (GameRunner.playerState == GameRunner.PlayerState.fly)
            {
                return;
            }
            GameObject[] jinbis = GameObject.FindGameObjectsWithTag("jinbi_fly");
            foreach (GameObject go in jinbis)
            {
                go.SetActive(false);
                fly_jinbi.Add(go);
            }
        }
        else
        {
            foreach (GameObject go in fly_jinbi)
            {
                if (go==null)
                {
                    continue;
                }
                go.SetActive(true);
            }
        }
    }

    IEnumerator Start()
    {
        // Yields one frame at a time until the XML data is loaded, because the segment counts and
        // versions may depend on it.
        while (!GameUIManager.isLoadXml)
        {
            yield return 0;
        }

        objectQueue = new Queue<Transform>(numberOfObjects);  
        nextPosition = startPosition;

        // The starting scenery is random in 1..map_totle_number. Later segments step on from it in
        // order.
        Map_number = UnityEngine.Random.Range(1, map_totle_number+1);
        isStart= true;
        for (int i = 0; i < numberOfObjects; i++)
        {
            number = GetNumber();
            Transform o;
            if (isTest)
            {
                o = (Transform)Instantiate(prefab);
            }
            else
            {
                // In the tutorial, the first segment gets the Tutorial prefab in place of item,
                // jinbi and daba. It does not advance count or the remembered ids.
                if (PlayerData.isTutorial == 1 && i == 0)
                {
                    Debug.Log("is tutorial");
                    o = GameRunner.gameRunner.LoadPrefab(GameMap, nextPosition, new Vector3(0f, 0f, 0f), GetMapVersion() + "_Map_" + Map_number, ResourcePath.map).transform;
                    GameRunner.gameRunner.LoadPrefab(o, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), "Tutorial", ResourcePath.map);
                }
                else
                {
                    // count starts at 1, so the first regular segment keeps Map_number and later
                    // ones advance when segmentsPerMap is 1. With map_totle_number 3, Map_number 3
                    // wraps to 1.
                    if (count > segmentsPerMap)
                    {
                        Map_number++;
                        count = 1;
                        if (Map_number > map_totle_number)
                        {
                            Map_number = 1;
                        }
                    }
                    // Prefab names join a version and an id. For example, MapVersion 2 and
                    // Map_number 3 give "2_Map_3", and the children use Version with number.
                    o = GameRunner.gameRunner.LoadPrefab(GameMap, nextPosition, new Vector3(0f, 0f, 0f), GetMapVersion() + "_Map_" + Map_number, ResourcePath.map).transform;
                    item = GameRunner.gameRunner.LoadPrefab(o, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), Version + "_item_" + number, ResourcePath.map).transform;
                    GameRunner.gameRunner.LoadPrefab(o, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), Version + "_jinbi_" + number, ResourcePath.map);
                    GameRunner.gameRunner.LoadPrefab(o, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), Version + "_daba_" + number, ResourcePath.map);

                    // Remembers the last generated segment's ids so ReSetMap can rebuild it when a
                    // game is replayed.
                    temp_item_id = number;
                    temp_map_id = Map_number;

                    number++;
                    count++;
                    if (number == MapNumber+1)
                    {
                        number = 1;
                    }
                }

            }
            o.localPosition = nextPosition;
            // LoadMap reuses these names, so the segment names stay Map_0 to
            // Map_{numberOfObjects-1}.
            o.name = "Map_"+i.ToString();
            nextPosition.z += recycleOffset;
            objectQueue.Enqueue(o);
        }
        // Update does nothing until the initial segments exist.
        isLoad = true;
    }

    private void ResetGameData()
    {
        // A revive keeps the current score and distance. Only a fresh run clears them.
        if (GameAttribute.GetMe().isRelive)
        {
            return;
        }
        PlayerData.GetMe().Score = 0;
        PlayerData.GetMe().distance = 0;
    }

    //需要换图的时候调用的方法
    public IEnumerator ReSetMap()
    {
        // Clears the hidden-coin list because its objects are destroyed with the old segments.
        fly_jinbi.Clear();
        isLoad = false;
        ResetGameData();
        nextPosition = startPosition;

        // The null check covers segments already destroyed. count and Map_number are not reset, so
        // the scenery sequence continues from where it was.
        foreach (Transform o in objectQueue)
        {
            if (o != null)
            {
                Destroy(o.gameObject);
            }
        }
        Debug.Log(objectQueue.Count);
        objectQueue.Clear();
        for (int i = 0; i < numberOfObjects; i++)
        {
            number = GetNumber();
            Transform o;
            if (isTest)
            {
                o = (Transform)Instantiate(prefab);
                o.localPosition = nextPosition;
            }
            else
            {
                if (PlayerData.isTutorial == 1 && i == 0)
                {
                    // Unlike Start, Map_number is not advanced here, so the tutorial segment
                    // reuses the current scenery id.
                    o = GameRunner.gameRunner.LoadPrefab(GameMap, nextPosition, new Vector3(0f, 0f, 0f), GetMapVersion() + "_Map_" + Map_number, ResourcePath.map).transform;
                    GameRunner.gameRunner.LoadPrefab(o, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), "Tutorial", ResourcePath.map);
                }
                else
                {
                    if (count > segmentsPerMap)
                    {
                        Map_number++;
                        count = 1;
                        if (Map_number > map_totle_number)
                        {
                            Map_number = 1;
                        }
                    }
                    // On a replay, the first regular segment reuses the last generated segment's
                    // ids. The flag is cleared, so this happens only once per replay.
                    if (GameAttribute.GetMe().isReplayGame)
                    {
                        number = temp_item_id;
                        Map_number = temp_map_id;
                        GameAttribute.GetMe().isReplayGame = false;
                    }
                    // Only the isTest branch sets localPosition. Here, placement depends on the
                    // position passed to LoadPrefab.
                    o = GameRunner.gameRunner.LoadPrefab(GameMap, nextPosition, new Vector3(0f, 0f, 0f), GetMapVersion() + "_Map_" + Map_number, ResourcePath.map).transform;
                    item = GameRunner.gameRunner.LoadPrefab(o, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), Version + "_item_" + number, ResourcePath.map).transform;
                    GameRunner.gameRunner.LoadPrefab(o, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), Version + "_jinbi_" + number, ResourcePath.map);
                    GameRunner.gameRunner.LoadPrefab(o, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), Version + "_daba_" + number, ResourcePath.map);

                    temp_item_id = number;
                    temp_map_id = Map_number;

                    number++;
                    count++;
                    if (number == MapNumber + 1)
                    {
                        number = 1;
                    }
                }

            }
            o.name = "Map_" + i.ToString();
            nextPosition.z += recycleOffset;
            objectQueue.Enqueue(o);
        }
        isLoad = true;
        yield return 0;
    }



    /// <summary>
    /// 半材障碍物
    /// </summary>
    void Update()
    {
        // Runs only during play, after loading, and with at least one queued segment.
        if (GameAttribute.GetMe().gameComplied && isLoad && objectQueue.Count > 0)
        {
            distanceTraveled = GameRunner.chacaterSelf.transform.localPosition.z;    
            if (objectQueue.Peek() == null)
            {
                return;
            }
            // Recycles once the player is a whole segment length past the oldest segment's start.
            // For example, a segment at z 0 with offset 50 is replaced when the player's z exceeds
            // 50.
            if (objectQueue.Peek().localPosition.z + recycleOffset < distanceTraveled)
            {
                isStart= false;
                // LoadMap dequeues before its first yield. The same segment is therefore gone from
                // the queue before the next Update checks it.
                StartCoroutine(LoadMap());
            }
        }
    }

    /// <summary>
    /// Starts a WWW download of path and resumes when it finishes, leaving the result in bundle.
    /// </summary>
    IEnumerator LoadALLGameObject(string path)
    {
        bundle = new WWW(path);
        yield return bundle;
    }

    IEnumerator DestroyMapItem(string name)
    {
        // The old segment is found by its name. Destroy takes effect at the end of the frame.
        UnityEngine.Object.Destroy(GameObject.Find(name));
        yield return 0;
    }

    IEnumerator LoadMap()
    {
        // The item id is drawn before anything is dequeued. The new segment takes the recycled
        // segment's name.
        number = GetNumber();
        string segmentName = objectQueue.Peek().name;
        //之前的地图回收
        objectQueue.Dequeue();
        // Waiting for the destroy coroutine means the new segment is named only after the old
        // object is found. GameObject.Find therefore cannot pick up the new one.
        yield return StartCoroutine(DestroyMapItem(segmentName));

        Transform o;
        if (isTest)
        {
            o = (Transform)Instantiate(prefab);
        }
        else
        {
            // Map_number advances only after count passes segmentsPerMap, then wraps to 1 past
            // map_totle_number; with segmentsPerMap 1, the scenery changes on every segment but
            // the first.
            if (count > segmentsPerMap)
            {
                Map_number++;
                count = 1;
                if (Map_number > map_totle_number)
                {
                    Map_number = 1;
                }
            }
            o = GameRunner.gameRunner.LoadPrefab(GameMap, nextPosition, new Vector3(0f, 0f, 0f), GetMapVersion() + "_Map_" + Map_number, ResourcePath.map).transform;
            item = GameRunner.gameRunner.LoadPrefab(o, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), Version + "_item_" + number, ResourcePath.map).transform;
            GameRunner.gameRunner.LoadPrefab(o, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), Version + "_jinbi_" + number, ResourcePath.map);
            GameRunner.gameRunner.LoadPrefab(o, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), Version + "_daba_" + number, ResourcePath.map);

            temp_item_id = number;
            temp_map_id = Map_number;

            number++;
            count++;
            if (number == MapNumber + 1)
            {
                number = 1;
            }
        }
        o.name = segmentName;
        o.localPosition = nextPosition;
        // The next segment is placed one recycleOffset beyond the one just added, which keeps the
        // queue in z order.
        nextPosition.z = o.localPosition.z + recycleOffset;
        objectQueue.Enqueue(o);
        yield return 0;
    }

    /// <summary>
    /// Moves the oldest segment to the front of the track without reloading it, and advances
    /// nextPosition by its y scale.
    /// </summary>
    void Recycle()
    {
        Transform o = objectQueue.Dequeue();
        o.localPosition = nextPosition;
        nextPosition.z += o.localScale.y;  
        objectQueue.Enqueue(o);  
    }   
}
