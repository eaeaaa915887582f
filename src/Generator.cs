/*
 * Builds an endless runner track ahead of the player, spawning food items and obstacles and moving
 * two floor platforms forward. Each frame Update calls GenerateLevel, which spawns only while the
 * "Objects" parent holds at most nObjectsLive children, then calls GeneratePlatforms. In Nor mode
 * the pieces are chosen at random and placed along a moving spawn cursor. In Musical mode they are
 * placed at z positions read as records from a track through MusicalImpulse. Musical mode also
 * samples the player's z every 0.3 s into writePos, and OnDisable writes that back as the next
 * track. Start must run before any of this, since it finds the platforms and player and loads the
 * track.
 */
using System.Collections.Generic;
using UnityEngine;
using SonicBloom.Koreo.Demos;

/// <summary>
/// Chooses the branch GenerateLevel takes: Nor spawns at random along a cursor, Musical spawns from
/// track records.
/// </summary>
public enum GeneratorType
{
    Nor,
    Musical
}

public class Generator : MonoBehaviour
{
    public GeneratorType m_Type;
    //The distance between obstacles
    const float dBetweenObstacles = 1.8f;

    //This array stores the prefabs of obstacles
    public GameObject[] obstacles;
    public GameObject finishPrefab;

    /// <summary>
    /// Start makes _cPosition this same Transform, so each Nor spawn moves this scene object
    /// forward.
    /// </summary>
    public Transform sPosition;

    public Transform player;

    public float dBetweenObjects;

    /// <summary>
    /// Spawning pauses while the Objects parent has more children than this; spawned pieces count
    /// until something destroys them.
    /// </summary>
    public int nObjectsLive;


    private Transform _cPosition;

    private Transform _platform1;
    private Transform _platform2;

    /// <summary>
    /// True when Platform1 is the rear platform and the next one to jump ahead; the flag flips
    /// after each jump.
    /// </summary>
    private bool _isPlatform1;

    [HideInInspector]
    private bool isObstacleGenerated = false;

    private float _pLength;

    /// <summary>
    /// The last food spawned in Nor mode; its distance sets the obstacle gap, and obstacles are
    /// skipped until one exists.
    /// </summary>
    private SliceableData lGeneratedObject;

    /// <summary>
    /// Set once the finish prefab is placed; every spawn method returns early after that.
    /// </summary>
    private bool stopSpawning=false;

    #region 按节点生成对象
    private float countTime=0f;
    /// <summary>
    /// Index of the next track record; it advances on every frame the child limit allows, even
    /// after the records run out.
    /// </summary>
    private int creatTime = 0;
    private List<string> readStringlst;
    #endregion

    /// <summary>
    /// Used as a z offset ahead of the player when a track record holds z 0.
    /// </summary>
    public int countNor;

    /// <summary>
    /// Static so that MusicalImpulse can raise it on a beat; the next 0.3 s sample consumes it and
    /// clears it.
    /// </summary>
    public static bool Generate;

    private MusicalImpulse musicalImpulse;

    private string readPos;

    private string writePos;


    void Start()
    {
        _cPosition = sPosition;

        _isPlatform1 = true;

        _platform1 = GameObject.Find("Platform1").transform;
        _platform2 = GameObject.Find("Platform2").transform;


        // The z gap between the platforms at start is used as one platform's length for the
        // leapfrog in GeneratePlatforms.
        _pLength = _platform2.position.z - _platform1.position.z;

        player = GameObject.Find("Player").transform;

        stopSpawning = false;


        if (m_Type == GeneratorType.Musical)
        {
            musicalImpulse = FindObjectOfType<MusicalImpulse>();

            readPos = musicalImpulse.ReadOutTxt();
            // Splits the file text into records shaped "kind_z", for example "1_42.5".
            readStringlst = musicalImpulse.stringToList(readPos);
        }

    }

    void Update()
    {
        GenerateLevel();
    }

    void GenerateLevel()
    {
        if (m_Type ==  GeneratorType.Nor)
        {
            // Range gives 0 to 9: values 0 to 6 spawn food (70%), 7 to 9 spawn an obstacle unless
            // the last step already did, so two obstacles never come in a row.
            int randomNum = Random.Range(0, 10);
            if (GameObject.Find("Objects").transform.childCount <= nObjectsLive) //Do not spawn candies if the player do not collect them and the max number of candies is reached in the same time
            {
                if (randomNum < 7)
                {
                    GenerateObjects();
                    isObstacleGenerated = false;
                }
                else if (!isObstacleGenerated)
                {
                    GenerateObstacle();
                    isObstacleGenerated = true;
                }
            }
            GeneratePlatforms();
        }

        else
        {
            countTime += Time.deltaTime;
            // Once 0.3 s have built up, the player's z is stored as a sample: kind 1 if a beat was
            // flagged since the last sample, else 0. With z 12.5 and a beat, "{1_12.5}" is
            // appended.
            if (countTime >= 0.3f)
            {
                countTime = 0;
                if (!Generate)
                {
                    writePos = writePos + "{0_" + player.position.z + "}";
                }
                else
                {
                    writePos =writePos + "{1_" + player.position.z + "}";
                    
                    Generate = false;
                }
            }

            if (GameObject.Find("Objects").transform.childCount <= nObjectsLive)
            {
                if (creatTime < readStringlst.Count)
                {
                    // A record "0_25.3" splits into kind "0", which spawns food at z 25.3; any
                    // other kind spawns an obstacle.
                    string[] secArray = readStringlst[creatTime].Split(new char[] { '_' });
                    if (secArray[0] == "0")
                    {

                        GenerateObjectsByTime(float.Parse(secArray[1]));
                    }
                    else
                    {
                        GenerateObstacleByTime(float.Parse(secArray[1]));
                    }

                }

                creatTime++;
            }


            GeneratePlatforms();
        }
    }

    void OnDisable()
    {
        // Musical mode keeps this run's beat samples as the track of the next run, once the run
        // has spawned every record of its own track; a run left earlier keeps the track as it was.
        if (m_Type == GeneratorType.Musical && !string.IsNullOrEmpty(writePos) && creatTime >= readStringlst.Count)
        {
            musicalImpulse.WriteIntoTxt(writePos);
        }
    }

    void GenerateObjects()
    {
        if (stopSpawning)
        {
            return;
        }
        // When the level aim is complete, the finish is placed 4 units past the cursor at x 0, and
        // no more pieces spawn.
        if (Singleton<LevelAim>.Instance.Complete)
        {
            _cPosition.position = new Vector3(
               _cPosition.position.x,
               _cPosition.position.y,
               _cPosition.position.z + 4
               );
            GameObject go = Instantiate(finishPrefab, _cPosition.position, Quaternion.identity);

            go.transform.position = new Vector3(0, go.transform.position.y, go.transform.position.z);
            stopSpawning = true;
        }
        else
        {
            
            var selectedObject = Random.Range(0, Singleton<Assets>.Instance.UnlockedFood.Count);

            // The cursor moves forward by the chosen food's distance before the item is created,
            // so each item sits that far past the previous spawn.
            _cPosition.position = new Vector3(
                _cPosition.position.x,
                _cPosition.position.y,
                _cPosition.position.z + ((SliceableData)Singleton<Assets>.Instance.UnlockedFood[selectedObject]).distance
                );
            GameObject go = Instantiate(Singleton<Assets>.Instance.UnlockedFood[selectedObject].Prefab, _cPosition.position, Quaternion.identity);
            if (go.gameObject.name == "Meat(Clone)")
            {
                go.transform.Rotate(0, 90, 0);
            }
            // Parenting under Objects makes the item count toward the nObjectsLive limit.
            go.transform.parent = GameObject.Find("Objects").transform;


            lGeneratedObject = (SliceableData)Singleton<Assets>.Instance.UnlockedFood[selectedObject];
        }
    }

    void GeneratePlatforms()
    {

        // Example: platforms at z 0 and 50 give _pLength 50. Once the player passes 0 + 25 + 10 =
        // 35, Platform1 jumps to 100, ahead of Platform2, and Platform2 becomes the next one to
        // move.
        if (_isPlatform1 && player.position.z > _platform1.position.z + _pLength / 2 + 10)
        {

            _platform1.position = new Vector3(
            _platform1.position.x,
            _platform1.position.y,
            _platform1.position.z + 2 * _pLength
            );
            _isPlatform1 = false;

        }
        else if (!_isPlatform1 && player.position.z > _platform2.position.z + _pLength / 2 + 10)
        {
            _platform2.position = new Vector3(
            _platform2.position.x,
            _platform2.position.y,
            _platform2.position.z + 2 * _pLength
            );

            _isPlatform1 = true;
        }
    }

    void GenerateObstacle()
    {
        if (stopSpawning || lGeneratedObject == null)
        {
            return;
        }
        var selectedObstacle = Random.Range(0, obstacles.Length);
        GameObject go = Instantiate(obstacles[selectedObstacle], transform.position, Quaternion.identity);

        // The obstacle goes half the last food's distance plus 1 past the cursor; distance 4 puts
        // it 3 ahead. The cursor stays there, so the next food is spaced from the obstacle.
        _cPosition.position = new Vector3(
            _cPosition.position.x,
            _cPosition.position.y,
            _cPosition.position.z + lGeneratedObject.distance / 2 + 1
            );
                go.transform.position = new Vector3(0, _cPosition.position.y, _cPosition.position.z);
        go.transform.parent = GameObject.Find("Objects").transform;
        _cPosition.position = new Vector3(
          _cPosition.position.x,
          _cPosition.position.y,
          _cPosition.position.z
          );
        
    }


    void GenerateObjectsByTime(float zPos=0f)
    {
        if (stopSpawning)
        {
            return;
        }
        
        var selectedObject = Random.Range(0, Singleton<Assets>.Instance.UnlockedFood.Count);
        GameObject go;
        // A z of 0, which is also the default, means no recorded position, so the item goes
        // countNor units ahead of the player.
        if (zPos != 0)
        {
            go = Instantiate(Singleton<Assets>.Instance.UnlockedFood[selectedObject].Prefab, new Vector3(0f, 0f, zPos), Quaternion.identity);
        }
        else
        {
            go = Instantiate(Singleton<Assets>.Instance.UnlockedFood[selectedObject].Prefab, new Vector3(0f, 0f, this.player.transform.position.z + countNor), Quaternion.identity);
        }
        if (go.gameObject.name == "Meat(Clone)")
        {
            go.transform.Rotate(0, 90, 0);
        }
        go.transform.parent = GameObject.Find("Objects").transform;
    }

    void GenerateObstacleByTime(float zPos=0f)
    {

        if (stopSpawning)
        {

            print("GenerateObstacle Failed");
            return;
        }

        var selectedObstacle = Random.Range(0, obstacles.Length);
        // Created at the generator's position, then moved to the track z, or countNor ahead of the
        // player when z is 0.
        GameObject go = Instantiate(obstacles[selectedObstacle], transform.position, Quaternion.identity);

        if (zPos == 0)
        {
            go.transform.position = new Vector3(0, 0f, this.player.transform.position.z + countNor );
        }
        else
        {
            go.transform.position = new Vector3(0, 0f, zPos);
        }
        go.transform.parent = GameObject.Find("Objects").transform;

    }


}
