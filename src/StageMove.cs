/*
 * Drives one breakable rotating box. It spins about z, speeds up in short bursts on combo
 * multiples, plays scripted speed, scale and shake events keyed to boxcombo, spins up during
 * fever, and destroys itself with a sound when hp reaches 0. Three speeds carry this state:
 * rotatespeed is the target, currentSpeed is the applied speed eased toward it at acceleration per
 * second, and temprotate is a baseline that bursts raise, reversals negate and Continue events
 * restore. Nothing moves until TimeManager on the main camera reports a start, and each frame the
 * baseline is handed to StageLoop so the next box keeps it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageMove : MonoBehaviour
{
    /// <summary>
    /// Degrees per second that all three speeds fall back to whenever the character's combo is 0 or
    /// less.
    /// </summary>
    public float baserotation = 60.0f;
    /// <summary>
    /// Every event array below is matched against this value. Start resets it to 0.
    /// </summary>
    public int boxcombo = 0;

  private Move chara;

    public int fullhp;

    public int hp;

    private GameControll controller;
    private StageLoop stageloop;

    /// <summary>
    /// Target spin in degrees per second. StageLoop sets it before Start runs, and Start copies it
    /// into temprotate.
    /// </summary>
    public float rotatespeed;

    /// <summary>
    /// Baseline kept apart from one-off changes. Doubling and stopping leave it alone, so the
    /// Continue events can return rotatespeed to it.
    /// </summary>
    private float temprotate;

    //가속 뭐시기
    private int accelCombo;
    /// <summary>
    /// Degrees per second added each second while a burst runs. Start replaces this default
    /// according to mode and map.
    /// </summary>
    private float accelAmount = 8.0f;
    private bool accelerating;
    /// <summary>
    /// Rate at which currentSpeed chases rotatespeed. At 0, the Accel events change the target but
    /// the applied speed stays where it is.
    /// </summary>
    public float acceleration;

    public float currentSpeed;
    private float targetSpeed;

    /// <summary>
    /// Bound on the baseline's magnitude. Once temprotate is past it in either direction, no new
    /// burst starts.
    /// </summary>
    private float MaxSpeed;

    private float feverRotatePlusSpeed;

    /// <summary>
    /// Seconds the after-image stays on, used only when b_afterImage is false.
    /// </summary>
    private float boxAfterImageTime;

    //스켈
    private Vector3 originalPos;
    private float ShakeAmount = 0.1f;
    /// <summary>
    /// Public, but Start overwrites it with 0.5.
    /// </summary>
    public float ScaleSpeed = 1.0f;
    
    //변화 주기
    private bool b_Event;
    private bool limitSpeed;

    private bool b_ShakeBox;
    /// <summary>
    /// Combo at which the last shake fired. Shaking lasts while boxcombo still equals it.
    /// </summary>
    private int yetboxcombo = -1;
	
    private bool b_ShakeSound;

    // 60% 크기
    public int[] a_Scale60per;

    // 80% 크기
    public int[] a_Scale80per;

    // 100% 크기
    public int[] a_Scale100per;

    //   흔들흔들
    public int[] a_ShakeBox;

    // 속도 -로 바꾸기
    public int[] a_AccelReverseRotate;
    /// <summary>
    /// The NoAccel variants also set currentSpeed, so the change is instant instead of eased at
    /// acceleration.
    /// </summary>
    public int[] a_NoAccelReverseRotate;

  // 빨라지기
    public int[] a_AccelHighSpeedRotate;
    public int[] a_NoAccelHighSpeedRotate;

  // 가속
    public int[] a_AccelContinueRotate;
    public int[] a_NoAccelContinueRotate;

  // 멈추기
    public int[] a_AccelStopRotate;
    public int[] a_NoAccelStopRotate;

  //   비  때문에 속도 초기화
    public int[] a_ResetRotateSpeed;

    [FMODUnity.EventRef]
    public string HitSound;

    [FMODUnity.EventRef]
    public string MissSound;

    [FMODUnity.EventRef]
    public string BreakBoxSound;

    [FMODUnity.EventRef]
    public string ShakeBoxSound;

    [FMODUnity.EventRef]
    public string AccelHighSpeedSound;

    [FMODUnity.EventRef]
    public string NoAccelHighSpeedSound;

    [FMODUnity.EventRef]
    public string NoAccelStopSound;

    /// <summary>
    /// When true, Start turns the after-image on for good and Update skips the timed after-image.
    /// </summary>
    public bool b_afterImage;

    AfterImage afterImage;
    
    void Start()
    {
        chara = GameObject.Find("Character").GetComponent<Move>();
        controller = GameObject.Find("GameController").GetComponent<GameControll>();
        stageloop = GetComponentInParent<StageLoop>();

        afterImage = this.gameObject.GetComponent<AfterImage>();

        if (afterImage != null)
        {

            if (b_afterImage)
            {
                afterImage.ps.gameObject.SetActive(true);
            }
            else
            {
                afterImage.ps.gameObject.SetActive(false);
            }
        }

        boxcombo = 0;

        // Captured before any damage is taken.
        fullhp = hp;

        //움직이 박스 시스템
        accelCombo = 5;

        // Picks up the speed StageLoop carried over from the previous box.
        temprotate = rotatespeed;

        ShakeAmount = 5.0f;

        ScaleSpeed = 0.5f;

        feverRotatePlusSpeed = 30.0f;

        // Sets burst size and cap by mode. Modes other than arcade get 5 and 210. In arcade, map
        // 19 gets 3, maps 9 and below get 10, and the rest get 7, all capped at 200.
        if (GameManager.Instance.mode != 1)
        {
            accelAmount = 5.0f;
            MaxSpeed = 210.0f;
        }
        else
        {
            if (GameManager.Instance.arcadeMapNum == 19)
            {
                accelAmount = 3.0f;
                MaxSpeed = 200.0f;
            }
            else if(GameManager.Instance.arcadeMapNum <= 9)
            {
                accelAmount = 10.0f;

                MaxSpeed = 200.0f;
            }
            else
            {
                accelAmount = 7.0f;

                MaxSpeed = 200.0f;
                
            }

        }

        // Shake offsets are added to this position, and ShakeBox snaps back to it.
        originalPos = this.gameObject.transform.localPosition;
    }

    void Update()
    {

        if (Camera.main.GetComponent<TimeManager>().GetStart())
        {
            // Handing over temprotate rather than rotatespeed means a replacement box inherits the
            // baseline, not a doubled or stopped speed.
            stageloop.destroyedBoxSpeed = temprotate;

            if (temprotate > MaxSpeed || temprotate < -MaxSpeed)
            {
                limitSpeed = true;
            }
            else
            {
                limitSpeed = false;
            }

            // In snow the box neither eases nor rotates, and the scale events and the fever
            // rescale below are skipped too.
            if (controller.weatherState != WeatherState.Snow)

            {
                    targetSpeed = rotatespeed;
                    currentSpeed = IncrementTowards(currentSpeed, targetSpeed, acceleration);

                    transform.Rotate(0, 0, currentSpeed * Time.deltaTime);
            }
            //움직이 박스
            Accelerate();
            
            // A new coroutine starts every frame and sets b_Event about 0.01 s later. The event
            // block clears it after one pass, so events run again on a following frame.
            StartCoroutine(BoxEventStay());

            if (!b_afterImage && afterImage != null)
            {
                BoxAfterImage();
    }

            // While the combo sits on a multiple of accelCombo, such as 5 or 10, a burst is
            // restarted every frame. So the burst lasts at least about 0.5 s and keeps going while
            // the combo stays there, unless limitSpeed is set.
            if (chara.combo >= 1 && !chara.b_fever)
            {
                if (chara.combo % accelCombo == 0 && !limitSpeed)
                {
                    accelerating = true;

                    StartCoroutine(AcceleratingStay());
                }

                if (b_Event && controller.weatherState != WeatherState.Snow)
                {
                    // Scale arrays are never cleared, so their step repeats on every event pass
                    // while boxcombo matches, easing the scale over many frames.
                    for (int i = 0; i < a_Scale60per.Length; i++)
                    {
                        if (a_Scale60per[i] == boxcombo)
                        {
                            BoxScale60per();
                        }
                    }

                    for (int i = 0; i < a_Scale80per.Length; i++)
                    {
                        if (a_Scale80per[i] == boxcombo)
                        {
                            BoxScale80per();
                        }
                    }

                    for (int i = 0; i < a_Scale100per.Length; i++)
                    {
                        if (a_Scale100per[i] == boxcombo)
                        {
                            BoxScale100per();
                        }
                    }

                    // Each entry is set to -1 after its sound plays once. ShakeBox runs once per
                    // entry per pass, and the box keeps jittering while boxcombo still equals the
                    // combo that fired.
                    for (int i = 0; i < a_ShakeBox.Length; i++)
                    {
                        if (a_ShakeBox[i] == boxcombo)
                        {
                            GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance (ShakeBoxSound);
                            GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                            GameManager.Instance.SFX.start();
                            GameManager.Instance.SFX.release();
                              
                            yetboxcombo = boxcombo;
                            a_ShakeBox[i] = -1;
                        }

                        if (boxcombo == yetboxcombo)
                        {
                            b_ShakeBox = true;
                        }
                        else
                        {
                            b_ShakeBox = false;
                        }

                            ShakeBox();
                    }


                        // Events run in this order within one pass, so when one combo appears in
                        // several arrays the later ones win: a double followed by a stop at the
                        // same combo ends at 0. One-shot entries are set to -1 so each fires only
                        // once.
                        for (int i = 0; i < a_AccelReverseRotate.Length; i++)
                    {
                        if (a_AccelReverseRotate[i] == boxcombo)
                        {
                            AccelReverseRotate();
                            a_AccelReverseRotate[i]       = -1;
                        }
                    }

                    for (int i = 0; i < a_NoAccelReverseRotate.Length; i++)
                    {
                        if (a_NoAccelReverseRotate[i] == boxcombo)
                            {
                            NoAccelReverseRotate();
                            a_NoAccelReverseRotate[i] = -1;
                        }
                    }

                    for (int i = 0; i < a_AccelHighSpeedRotate.Length; i++)
                        {
                        if (a_AccelHighSpeedRotate[i] == boxcombo)
                            {
                            GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance (AccelHighSpeedSound);
                            GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                            GameManager.Instance.SFX.start();
                            GameManager.Instance.SFX.release();

                            // Sets the after-image timer to one second, while the NoAccel version
                            // below adds a second to it instead.
                            boxAfterImageTime = 1.0f;

                            AccelHighSpeedRotate();
                            a_AccelHighSpeedRotate[i]       = -1;
                        }
                    }

                    for (int i = 0; i < a_NoAccelHighSpeedRotate.Length; i++)
                    {
                        if (a_NoAccelHighSpeedRotate[i] == boxcombo)
                        {
                            GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance (NoAccelHighSpeedSound);
                            GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                            GameManager.Instance.SFX.start();
                            GameManager.Instance.SFX.release();

                            boxAfterImageTime += 1.0f;

                            NoAccelHighSpeedRotate();
                            a_NoAccelHighSpeedRotate[i] = -1;
                        }
                    }

                    for (int i = 0; i < a_AccelContinueRotate.Length; i++)
                    {
                        if (a_AccelContinueRotate[i] == boxcombo)
                        {
                            AccelContinueRotate();
                            a_AccelContinueRotate[i]       = -1;
                        }
                    }

                    for (int i = 0; i < a_NoAccelContinueRotate.Length; i++)
                    {
                        if (a_NoAccelContinueRotate[i] == boxcombo)
                        {
                            NoAccelContinueRotate();
                            a_NoAccelContinueRotate[i] = -1;
                        }
                    }

                    for (int i = 0; i < a_AccelStopRotate.Length; i++)
                        {
                        if (a_AccelStopRotate[i] == boxcombo)
                            {
                            AccelStopRotate();
                            a_AccelStopRotate[i]       = -1;
                        }
                    }

                    for (int i = 0; i < a_NoAccelStopRotate.Length; i++)
                    {
                        if (a_NoAccelStopRotate[i] == boxcombo)
                        {
                            GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance (NoAccelStopSound);
                            GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                            GameManager.Instance.SFX.start();
                            GameManager.Instance.SFX.release();

                            NoAccelStopRotate();
                            a_NoAccelStopRotate[i] = -1;
                        }
                    }

                    b_Event = false;
                }

            }
            
            // Runs every frame the combo is 0 or below, pinning all three speeds to the base.
            if (chara.combo <= 0)
            {
                rotatespeed = baserotation;
                temprotate = baserotation;
                currentSpeed = baserotation;
            }

            // Fever is held off during the break window after a new box spawns, so StageLoop can
            // finish shrinking it.
            if (chara.b_fever && !stageloop.b_breaktime)
            {
                if (controller.weatherState != WeatherState.Snow)
                {
                    BoxScale100per();
                }

                // Pushes the target away from zero by 30 degrees per second until it leaves the
                // ±300 range, then clamps it; 240 reaches 300 after about 2 s. A target of 0 takes
                // the negative branch and grows negative.
                if (rotatespeed < 300 && rotatespeed > -300)
                {
                    if(rotatespeed > 0)
                    {
                        rotatespeed += feverRotatePlusSpeed * Time.deltaTime;
                    }
                    else
                    {
                        rotatespeed -= feverRotatePlusSpeed * Time.deltaTime;
                    }
                }
                else
                {
                    if(rotatespeed > 0)
                    {
                        rotatespeed = 300;
                    }
                    else
                    {
                        rotatespeed = -300;
                    }
                }
            }

            if (hp == 0)
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance (BreakBoxSound);
                GameManager.Instance.SFX.setVolume (GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start ();
                GameManager.Instance.SFX.release ();

                // No Save follows here, so the count reaches disk on the next PlayerPrefs.Save or
                // on quit.
                PlayerPrefs.SetInt("BreakBoxCount", PlayerPrefs.GetInt ("BreakBoxCount") + 1);

                // Destroy takes effect at the end of the frame. StageLoop spawns the replacement
                // when it sees hp 0.
                Destroy (this.gameObject);
            }
        }
    }


    /// <summary>
    /// Only acts while a burst is on. It moves rotatespeed and temprotate together, away from zero,
    /// so a reversed box speeds up in its reversed direction. With accelAmount 5, a 0.5 s burst
    /// adds about 2.5, and a rotatespeed of 0 takes the negative branch.
    /// </summary>
    public void Accelerate()
    {
        if (!accelerating)
        {
            return;
        }

        if(rotatespeed > 0)
        {
            rotatespeed += accelAmount * Time.deltaTime;
            temprotate += accelAmount * Time.deltaTime;
        }
        else
        {
            rotatespeed -= accelAmount * Time.deltaTime;
            temprotate -= accelAmount * Time.deltaTime;
        }
    }

    /// <summary>
    /// Moves n toward target by a per second and returns target rather than overshooting. With n
    /// 60, target 120, a 100 and dt 0.02, the result is 62; from 119 the step would reach 121, the
    /// sign flips, and 120 is returned.
    /// </summary>
    float IncrementTowards(float n, float target, float a)
    {
        if (n == target)
        {
            return n;
        }
        else
        {
            float dir = Mathf.Sign(target - n);
            n += a * Time.deltaTime * dir;
            return (dir == Mathf.Sign(target - n)) ? n : target;
        }
    }

    IEnumerator AcceleratingStay()
    {
        yield return new WaitForSeconds(0.5f);
        accelerating = false;
    }

    // 60% 감소  // 80% 감소  // 100% 원위치
    void BoxScale60per()
    {
        // Shrinks until just under 0.7, then stops. There is no upward step, so a box already
        // below 0.7 stays there.
        if (transform.localScale.x > 0.7f)
        {
            transform.localScale -= new Vector3(ScaleSpeed * Time.deltaTime,ScaleSpeed * Time.deltaTime,ScaleSpeed * Time.deltaTime);
        }
    }
    void BoxScale80per()
    {
        // Moves toward the 0.84–0.86 band from either side and rests inside it.
        if (transform.localScale.x > 0.86f)
        {
            transform.localScale -= new Vector3(ScaleSpeed * Time.deltaTime,ScaleSpeed * Time.deltaTime,ScaleSpeed * Time.deltaTime);
        }
        else if (transform.localScale.x < 0.84f)
        {
            transform.localScale += new Vector3 (ScaleSpeed * Time.deltaTime,ScaleSpeed * Time.deltaTime,ScaleSpeed * Time.deltaTime);
        }
    }
    void BoxScale100per()
    {
        // Grows at ScaleSpeed per second and sets exactly 1 once reached, so a box above 1 is set
        // straight to 1.
        if (transform.localScale.x < 1.0f)
        {
            transform.localScale += new Vector3(ScaleSpeed * Time.deltaTime,ScaleSpeed * Time.deltaTime,ScaleSpeed * Time.deltaTime);
        }
        else
        {
          transform.localScale = new Vector3 (1.0f,1.0f,1.0f);
        }
    }
    void ShakeBox()
    {
        if (b_ShakeBox)
        {
            // The offset radius is ShakeAmount times the frame time. At 60 fps, 5 × 0.0167 allows
            // up to about 0.083 units from originalPos.
            transform.localPosition = originalPos + UnityEngine.Random.insideUnitSphere * ShakeAmount * Time.deltaTime;
        }
    else
      {
        transform.localPosition = originalPos;
    }
  }

    /// <summary>
    /// Flips the target only, so currentSpeed swings through zero at the acceleration rate.
    /// </summary>
    void AccelReverseRotate()
    {
        temprotate = -temprotate;
        rotatespeed = -rotatespeed;
    }
    /// <summary>
    /// Also flips currentSpeed, so the direction changes within one frame.
    /// </summary>
    void NoAccelReverseRotate()
    {
        temprotate = -temprotate;
        rotatespeed = -rotatespeed;
        currentSpeed = rotatespeed;
    }

    void AccelHighSpeedRotate()
    {
        rotatespeed = rotatespeed*2;
    }
    void NoAccelHighSpeedRotate()
    {
        rotatespeed = rotatespeed * 2;
        currentSpeed = rotatespeed;
    }

    /// <summary>
    /// Returns the target to the baseline. After a double from 80 to 160, this brings it back to
    /// 80.
    /// </summary>
    void AccelContinueRotate()
    {
        rotatespeed = temprotate;
    }
    void NoAccelContinueRotate()
    {
        rotatespeed = temprotate;
        currentSpeed = temprotate;
    }

    void AccelStopRotate()
    {
        // Only the target becomes 0, so currentSpeed winds down at the acceleration rate.
        rotatespeed = 0;
    }
    void NoAccelStopRotate()
    {
        rotatespeed = 0;
        currentSpeed = 0;

    }

    IEnumerator BoxEventStay()
    {
        yield return new WaitForSeconds(0.01f);
        b_Event = true;
    }

    void BoxAfterImage()
    {
        // Counts down only while positive. Once it is 0 or below, the particle object is hidden
        // every frame.
        if (boxAfterImageTime > 0.0f)
        {
            if (afterImage != null)
            {
                afterImage.ps.gameObject.SetActive(true);
            }
            boxAfterImageTime -= Time.deltaTime;
        }
        else
        {
            if (afterImage != null)
            {
                afterImage.ps.gameObject.SetActive(false);
            }
        }
    }
}
