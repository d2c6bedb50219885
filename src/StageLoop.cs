/*
 * Spawns the rotating box the player breaks, and replaces it each time that box's StageMove hp
 * reaches 0. Arcade mode (1) walks the chosen map's fixed box list in order and sets arcadeClear
 * after the last one. Modes 2 and 3 pick random prefabs from stageTips, and mode 2 limits the pick
 * by level. Each replacement starts at CreateBoxSize scale with the previous box's speed, read
 * through destroyedBoxSpeed, which StageMove writes every frame. b_breaktime then opens a 0.5 s
 * window in which Update shrinks the new box to scale 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Wrapper so the Inspector can serialize a list of box lists, since Unity does not serialize
/// nested arrays directly.
/// </summary>
[Serializable]
public class ArcadeBoxArray
{
    public GameObject[] arcadeBoxTips;
}

public class StageLoop : MonoBehaviour
{
    public ArcadeBoxArray[] arcadeStageArray;
    private int currentTipIndex;
    private GameControll gameControll;
    public GameObject[] stageTips;
    public int startTipIndex = 0;
    public int preInstantiate;
    public StageMove stage1;

    private RanBackground StageBackground;


    GameObject go;

    private int gameMode;

    private float boxScale;
    public float scaleSpeed;

    /// <summary>
    /// Starting scale of each replacement box. The first box, spawned in Start, keeps its prefab
    /// scale.
    /// </summary>
    public float CreateBoxSize;

    /// <summary>
    /// True for 0.5 s after each replacement. StageMove reads it to hold off its fever effects
    /// during that window.
    /// </summary>
    public bool b_breaktime;
    /// <summary>
    /// Written every frame by the live box's StageMove, so it holds that box's baseline speed at
    /// the moment it breaks.
    /// </summary>
    public float destroyedBoxSpeed;

    private int newRndBox;
    private int yetRndBox;

    private int arcadeStageNum;
    /// <summary>
    /// Index of the next arcade box to spawn, one past the box on screen.
    /// </summary>
    private int currentArcadeBoxNum;

    public bool arcadeClear;

    /// <summary>
    /// Counts boxes left including the one on screen. For a 3-box map it reads 3, then 2 and 1
    /// after each break, and 0 once the last one breaks.
    /// </summary>
    public int countLeftBox;


    void Awake()
    {
        StageBackground = GameObject.Find("Background_").GetComponent<RanBackground>();
    }

    void Start()
  {
        b_breaktime = false;
        
        gameControll = GameObject.Find("GameController").GetComponent<GameControll>();
        gameMode = GameManager.Instance.mode;

        arcadeStageNum = GameManager.Instance.arcadeMapNum;
        currentArcadeBoxNum = 0;
        arcadeClear = false;

        if (GameManager.Instance.mode == 1)
        {
            countLeftBox = arcadeStageArray[arcadeStageNum].arcadeBoxTips.Length;

            go = Instantiate(arcadeStageArray[arcadeStageNum].arcadeBoxTips[currentArcadeBoxNum], Vector3.zero, Quaternion.identity);

            currentArcadeBoxNum++;
        }
        else
        {
            // Integer math sets how many prefabs are unlocked. With 20 tips, levelLength 5 and
            // level 2, 20/5*2 = 8, so indexes 0 to 7 can be picked, since Range's int maximum is
            // exclusive.
            newRndBox = UnityEngine.Random.Range (0, stageTips.Length / gameControll.levelLength * gameControll.level);
            go = Instantiate (stageTips [newRndBox], Vector3.zero, Quaternion.identity);
    }

        // StageMove finds this StageLoop with GetComponentInParent in its Start, which runs after
        // this line, so parenting here is in time.
        go.transform.parent = GameObject.Find("Stage Loop").transform;
        stage1 = go.GetComponent<StageMove>();
    }

    void Update ()
    {
    // gameMode was cached in Start, so a mode change in GameManager after Start is not seen here.
    if (gameMode == 1) //아케이드
        {
    // StageMove's Destroy takes effect at the end of the frame, so this check still sees the
    // broken box with hp 0 in that frame. Replacing stage1 below means later frames test the new
    // box.
    if (stage1.hp == 0 && !arcadeClear)
            {
                gameControll.breakBoxes++; // 박스 파괴 카운트(결과창에 나올 것.)

      if (arcadeStageArray[arcadeStageNum].arcadeBoxTips.Length > currentArcadeBoxNum)
                    {
                    countLeftBox = arcadeStageArray[arcadeStageNum].arcadeBoxTips.Length - currentArcadeBoxNum;

                go = Instantiate(arcadeStageArray[arcadeStageNum].arcadeBoxTips[currentArcadeBoxNum], Vector3.zero, Quaternion.identity);

                    currentArcadeBoxNum++;

                go.transform.parent = GameObject.Find("Stage Loop").transform;
                stage1 = go.GetComponent<StageMove>();
				
				stage1.transform.localScale = new Vector3(CreateBoxSize, CreateBoxSize, CreateBoxSize);

                // Carries over the old box's baseline speed. The new box copies rotatespeed into
                // its own baseline in its Start, which runs after these assignments.
                stage1.rotatespeed = destroyedBoxSpeed;
                stage1.currentSpeed = destroyedBoxSpeed;
                b_breaktime = true;
                StartCoroutine(BoxBreakTime());
                }

                else
                {
                    // No box spawns after the last one, so stage1 keeps pointing at the destroyed
                    // box; the !arcadeClear guards keep this block and the scaling code from touching it.
                    arcadeClear = true;
                    countLeftBox = 0;
                }
        }
            if(!arcadeClear)
            {
            // Shrinking only runs while b_breaktime is true. With CreateBoxSize 1.5 and scaleSpeed
            // 1, the box reaches 1 inside the 0.5 s window; a slower scaleSpeed leaves it above 1
            // when the window closes.
            if (stage1.transform.localScale.x > 1.0f && b_breaktime)
            {
                stage1.transform.localScale -= new Vector3(scaleSpeed * Time.deltaTime, scaleSpeed * Time.deltaTime, scaleSpeed * Time.deltaTime);
            }
                else if(stage1.transform.localScale.x <= 1.0f && b_breaktime)
            {
                stage1.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
            }
        }

    else if(gameMode == 2 ) //infinity
        {
      if (stage1.hp == 0)
            {
                gameControll.breakBoxes++; // 박스 파괴 카운트(결과창에 나올 것.)

        yetRndBox = newRndBox;
      
        // Rerolls until the prefab differs from the last one, unless one prefab or none is
        // unlocked.
        do
                {
                    newRndBox = UnityEngine.Random.Range(0, stageTips.Length / gameControll.levelLength * gameControll.level);
                } while (yetRndBox == newRndBox && stageTips.Length / gameControll.levelLength * gameControll.level > 1);

                go = Instantiate(stageTips[newRndBox], Vector3.zero, Quaternion.identity);

                go.transform.parent = GameObject.Find("Stage Loop").transform;
                stage1 = go.GetComponent<StageMove>();
				
				stage1.transform.localScale = new Vector3(CreateBoxSize, CreateBoxSize, CreateBoxSize);

                stage1.rotatespeed = destroyedBoxSpeed;
                stage1.currentSpeed = destroyedBoxSpeed;
                b_breaktime = true;
                StartCoroutine(BoxBreakTime());
            }
            if (stage1.transform.localScale.x > 1.0f && b_breaktime)
            {
                stage1.transform.localScale -= new Vector3(scaleSpeed * Time.deltaTime, scaleSpeed * Time.deltaTime, scaleSpeed * Time.deltaTime);
            }
            else if (stage1.transform.localScale.x <= 1.0f && b_breaktime)
            {
                stage1.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
        }

    else if( gameMode == 3 ) //Easy
        {
            if (stage1.hp == 0)
            {
                gameControll.breakBoxes++; // 박스 파괴 카운트(결과창에 나올 것.)

                yetRndBox = newRndBox;

                do
                {
                    // Draws from the whole array, ignoring level, and repeats until the pick
                    // differs from the previous one.
                    newRndBox = UnityEngine.Random.Range(0, stageTips.Length);
                } while (yetRndBox == newRndBox);

                go = Instantiate(stageTips[newRndBox], Vector3.zero, Quaternion.identity);

                go.transform.parent = GameObject.Find("Stage Loop").transform;
                stage1 = go.GetComponent<StageMove>();
				
				stage1.transform.localScale = new Vector3(CreateBoxSize, CreateBoxSize, CreateBoxSize);

                stage1.rotatespeed = destroyedBoxSpeed;
                stage1.currentSpeed = destroyedBoxSpeed;
                b_breaktime = true;
                StartCoroutine(BoxBreakTime());
            }
            if (stage1.transform.localScale.x > 1.0f && b_breaktime)
            {
                stage1.transform.localScale -= new Vector3(scaleSpeed * Time.deltaTime, scaleSpeed * Time.deltaTime, scaleSpeed * Time.deltaTime);
            }
            else if (stage1.transform.localScale.x <= 1.0f && b_breaktime)
            {
                stage1.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
        }

  }

  /// <summary>
  /// Each replacement starts its own timer, and the first timer to finish clears the flag.
  /// </summary>
  IEnumerator BoxBreakTime()
  {
        yield return new WaitForSeconds(0.5f);
        b_breaktime = false;
  }
}
