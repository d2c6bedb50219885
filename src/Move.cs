/*
 * Drives the player character. Each physics step it moves it forward along its local x axis at a
 * speed that eases toward a target. That target is set by mode, map, best combo, weather and
 * fever. A Fire1 tap opens a short hit window. Staying inside a "box" trigger while the window is
 * open scores a hit, turns the character back toward mid and updates the combo, the stage's box hp
 * and the combo label. Touching any other trigger outside fever is a miss: it resets the combo,
 * costs hp and drops speed to base. State is shared with GameControll, StageLoop.stage1, the
 * camera's TimeManager and the GameManager singleton.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using FMOD.Studio;
using FMODUnity;

public class Move : MonoBehaviour
{

    [EventRef]
    public string HitSound;
    [EventRef]
    public string MissSound;
    [EventRef]
    public string FeverStartSound;
    [EventRef]
    public string FeverEndSound;
    public GameControll controller;

    public GameObject mid;
    public StageLoop stage;
    public RanBackground background;

    public float speed;
    /// <summary>
    /// Starting speed for the current mode, chosen in Start. The combo tiers in Update add to it,
    /// and a miss resets speed back to it.
    /// </summary>
    float basespeed;
    public int startrotate;
    public bool touch;

    public int hitcount;
    int rndRotate;
    bool hit;
    Vector3 diff = new Vector3(0, 0, 0);
    bool bounce;
    public int combo;
    float rot_z;
    bool startwaiting;
    float tempSpeed;
    public int maxcombo;
    public int miss;
    public int hp = 3;
    /// <summary>
    /// Set for 0.05 s after a miss. While set, the combo speed tiers are frozen and a second miss
    /// is not counted.
    /// </summary>
    bool b_breakComboSpeed;
    /// <summary>
    /// Handles of the latest tap coroutines, kept so that a box hit can stop them early.
    /// </summary>
    IEnumerator recoverHit, recoverTouch;

    public GameObject tail_effect;
    public GameObject hit_effect;
    public GameObject miss_effect;
    public Vector3 effectRotation;

    GameObject child;

    public float acceleration;
    /// <summary>
    /// currentSpeed is the speed actually applied. FixedUpdate moves it toward targetSpeed by
    /// acceleration per second.
    /// </summary>
    float currentSpeed = 0f;
    float targetSpeed;

    public bool b_fever;
    public float feverPlusSpeed;
    public float feverAutoPlusSpeed;
    public float feverTimer;
    public float feverBaseTime;
    public int feverCombo;
    /// <summary>
    /// During fever, true means the next box contact scores without a tap. FeverHit clears it for
    /// 0.1 s after each fever hit.
    /// </summary>
    bool b_feverHit;
    float maxspeed;
    bool b_feverStartSound;

    SpriteRenderer charaSprite;
    public float transSpeed;
    /// <summary>
    /// turn 0 fades the sprite out and turn 1 fades it in; trans holds the current alpha.
    /// </summary>
    int turn = 0;
    float trans = 1f;

    /// <summary>
    /// Latched on the first scoring frame inside a box and cleared on exit, so one stay in a box
    /// scores at most once.
    /// </summary>
    bool b_stayBox;

    int mode;

    void Start()
    {
        mode = GameManager.Instance.mode;

        tail_effect = GameManager.Instance.TailEffects[GameManager.Instance.taileffect];
        hit_effect = GameManager.Instance.HitEffects[GameManager.Instance.hiteffect];

        // The tail effect is spawned once, parented under the object named Character, and kept
        // hidden until the run starts.
        child = Instantiate(tail_effect, new Vector3(-0.16f, this.transform.position.y, this.transform.position.z) , Quaternion.identity);
        
        child.transform.parent = GameObject.Find("Character").transform;
        
        child.transform.rotation = Quaternion.Euler(0, 0, 0);
        child.SetActive(false);

        if (mode == 1)
        {
            // Map 19 is tested first because the later "< 20" branch would otherwise give it 6.
            // Example: map 5 gets 5.2. Map numbers of 20 and up, and modes other than 1 to 3,
            // leave basespeed at 0.
            if (GameManager.Instance.arcadeMapNum == 19)
            {
                basespeed = 4.8f;
            }
            else if (GameManager.Instance.arcadeMapNum < 3)
            {
                basespeed = 4.5f;
            }
            else if (GameManager.Instance.arcadeMapNum < 8)
            {
                basespeed = 5.2f;
            }
            else if (GameManager.Instance.arcadeMapNum < 12)
            {
                basespeed = 5.5f;
            }
            else if (GameManager.Instance.arcadeMapNum < 20)
            {
                basespeed = 6f;
            }
        }
        else if (mode == 2)
        {
            basespeed = 4.8f;
        }
        else if (mode == 3)
        {
            basespeed = 5.2f;
        }

        speed = basespeed;
        maxspeed = 15;
        maxcombo = 0;
        miss = 0;
        b_fever = false;
        b_feverHit = false;
        // Keeps the inspector duration so that FeverDuration can refill feverTimer when a fever
        // ends.
        feverBaseTime = feverTimer;
        // The integer overload excludes the upper bound, so the start angle is 0 to 359 degrees.
        rndRotate = UnityEngine.Random.Range(0, 360);
        transform.Rotate(0, 0, rndRotate);
        touch = false;
        // Taps are ignored for the first 0.5 s, until Stay sets touch.
        StartCoroutine(Stay());

        charaSprite = GetComponentInChildren<SpriteRenderer>();

        turn = 0;
        trans = 1f;
        b_stayBox = false;
    }

    void Update()
    {
        // Taps count only while touch is set and time runs at normal scale, so input is ignored
        // while paused.
        if (touch == true && Time.timeScale == 1 && Input.GetButtonDown("Fire1"))
        {
            if (b_fever == false)
            {
                // Outside fever, a tap opens the hit window for 0.23 s and locks further taps for
                // 0.33 s. The first tap also starts the run.
                StartCoroutine(recoverHit = RecoverHit());
                StartCoroutine(recoverTouch = RecoverTouch());
                if (Camera.main.GetComponent<TimeManager>().GetStart() != true)
                {
                    Camera.main.GetComponent<TimeManager>().SetStart(true);
                }
            }

            else if (targetSpeed < maxspeed)
            {
                // In fever, each tap raises the target speed; FixedUpdate clamps it to maxspeed.
                targetSpeed += feverPlusSpeed;
            }
        }

        if (Camera.main.GetComponent<TimeManager>().GetStart() != true)
        {
            // Before the run starts, the character spins in place by startrotate degrees per
            // frame.
            transform.Rotate(0, 0, startrotate);
        }

        if (Camera.main.GetComponent<TimeManager>().GetStart() == true)
        {
            child.SetActive(true);
            // Tiers use maxcombo, the best combo so far, so after a miss the speed returns to its
            // tier once the 0.05 s break ends. Example: mode 2 with maxcombo 160 runs at 4.8 + 1.3
            // = 6.1.
            if (b_breakComboSpeed == false && mode != 1)
            {
                if (maxcombo >= 700)
                {
                    speed = basespeed + 3.2f;
                }
                else if (maxcombo >= 500)
                {
                    speed = basespeed + 2.8f;
                }
                else if (maxcombo >= 400)
                {
                    speed = basespeed + 2.3f;
                }
                else if (maxcombo >= 300)
                {
                    speed = basespeed + 1.8f;
                }
                else if (maxcombo >= 150)
                {
                    speed = basespeed + 1.3f;
                }
                else if (maxcombo >= 70)
                {
                    speed = basespeed + 0.8f;
                }
                else if (maxcombo >= 30)
                {
                    speed = basespeed + 0.4f;
                }
                else
                {
                    speed = basespeed;
                }
            }
            else if (b_breakComboSpeed == false && mode == 1)
            {
                // Only arcade map 19 has the 500 tier. On other maps a maxcombo of 500 falls
                // through to the 300 branch and gets +2.0.
                if (maxcombo >= 500 && GameManager.Instance.arcadeMapNum == 19)
                {
                    speed = basespeed + 2.5f;
                }
                else if (maxcombo >= 300)
                {
                    speed = basespeed + 2.0f;
                }
                else if (maxcombo >= 200)
                {
                    speed = basespeed + 1.6f;
                }
                else if (maxcombo >= 100)
                {
                    speed = basespeed + 1.2f;
                }
                else if (maxcombo >= 60)
                {
                    speed = basespeed + 0.8f;
                }
                else if (maxcombo >= 30)
                {
                    speed = basespeed + 0.4f;
                }
                else
                {
                    speed = basespeed;
                }
            }


            // Runs after the tiers, so once hp is spent it overrides them every frame and the
            // character stays stopped.
            if (hp <= 0)
            {
                b_fever = false;
                speed = 0;
                touch = false;
                hit = false;
                child.SetActive(false);
            }

            if (GameManager.Instance.mode != 1)
            {
                // In mode 1 a combo never starts a fever.
                FeverStart();
            }
            FeverDuration();

            if (b_fever)
            {
                GameManager.Instance.BGM.setPitch(1.1f);
            }
            else
                GameManager.Instance.BGM.setPitch(1f);



            // Fog pulses the sprite's alpha; any other weather restores full opacity.
            if (controller.weatherState == WeatherState.Fog)
            {
                InvisibleCharacter(charaSprite);
                
            }
            else
                charaSprite.color = new Color(1, 1, 1, 1);
        }

    }

    void FixedUpdate()
    {
        if (Camera.main.GetComponent<TimeManager>().GetStart() == true)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step. Each step therefore moves
            // currentSpeed times that step along the character's own facing.
            currentSpeed = IncrementTowards(currentSpeed, targetSpeed, acceleration);
            transform.Translate(currentSpeed * Time.deltaTime, 0, 0);
            // The target is set after moving, so a change of weather or speed takes effect from
            // the next step.
            if (b_fever)
            {
                if (targetSpeed > maxspeed)
                {
                    targetSpeed = maxspeed;
                }

                // In the fever's last second, the applied speed snaps back to the combo speed on
                // every step.
                if(controller.b_feverEnding == true)
                {
                    currentSpeed = speed;
                }
            }
            else if (controller.weatherState == WeatherState.Rain)
            {
                // Example: at speed 5, rain targets 4 and wind targets 6.
                targetSpeed = speed * 0.8f;
            }
            else if (controller.weatherState == WeatherState.Wind)
            {
                targetSpeed = speed + 1f;
            }
            else
                targetSpeed = speed;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // rot_z is the angle in degrees from the character toward mid. With mid straight above,
        // diff is (0, 1) and rot_z is 90.
        diff = mid.transform.position - transform.position;
        diff.Normalize();
        rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        
        // In fever, a box scores without a tap whenever the 0.1 s spacing set by FeverHit has
        // passed.
        if(b_fever && b_feverHit)
        {
            hit = true;
        }

        if (other.gameObject.tag == "box" && hit == true && b_stayBox == false)
        {
            b_stayBox = true;

            // Ending the tap lock at once lets the player tap again right after a hit.
            StopCoroutine(recoverTouch);
            touch = true;
            PlayerPrefs.SetInt("HitCount", PlayerPrefs.GetInt("HitCount") + 1);
            GameManager.Instance.SFX = RuntimeManager.CreateInstance(stage.stage1.HitSound);
            GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
            GameManager.Instance.SFX.start();
            GameManager.Instance.SFX.release();
            combo += 1;
            hitcount += 1;
            stage.stage1.hp -= 1;
            stage.stage1.boxcombo += 1;
            // Turns back toward mid with up to 32 degrees of random spread either way.
            float rnf = UnityEngine.Random.Range(-32f, 32f);
            transform.rotation = Quaternion.Euler(0, 0, rot_z + rnf);
            if (hit_effect != null)
            {
                Instantiate(hit_effect, transform.position, Quaternion.Euler(effectRotation));
            }
            controller.comboOpacity = 0f;
            // Every tenth combo, or any combo above 100, gets scale 3.6. Other combos above 10 get
            // 2.5, and combos 1 to 9 keep the scale they had. Example: 20 gives 3.6 and 23 gives
            // 2.5.
            if (combo % 10 == 0 || combo > 100)
            {

                controller.comboLabel.rectTransform.localScale = new Vector3(3.6f, 3.6f, 3.6f);
            }
            else if (combo > 10)
            {
                controller.comboLabel.rectTransform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
            }
            if (maxcombo < combo)
            {
                maxcombo = combo;
            }
            if (combo == 1000)
            {

                Social.ReportProgress("ACHIEVEMENT_COMBO_1000_ID", 100.0f, null);//콤보달성
            }
            if (combo == 700)
            {

                Social.ReportProgress("ACHIEVEMENT_COMBO_700_ID", 100.0f, null);//콤보달성

            }
            if (combo == 500)
            {

                Social.ReportProgress("ACHIEVEMENT_COMBO_500_ID", 100.0f, null);//콤보달성

            }
            if (combo == 400)
            {

                Social.ReportProgress("ACHIEVEMENT_COMBO_400_ID", 100.0f, null);//콤보달성

            }
            if (combo == 300)
            {

                Social.ReportProgress("ACHIEVEMENT_COMBO_300_ID", 100.0f, null);//콤보달성

            }
            if (combo == 222)
            {

                Social.ReportProgress("ACHIEVEMENT_COMBO_222_ID", 100.0f, null);//콤보달성

            }
            if (combo == 100)
            {

                Social.ReportProgress("ACHIEVEMENT_COMBO_100_ID", 100.0f, null);//콤보달성

            }
            if (combo == 50)
            {

                Social.ReportProgress("ACHIEVEMENT_COMBO_50_ID", 100.0f, null);//콤보달성

            }
            if (combo == 1)
            {

                Social.ReportProgress("ACHIEVEMENT_COMBO_1_ID", 100.0f, null);//콤보달성

            }



            if (b_fever)
            {
                StartCoroutine(FeverHit());
                hit = false;
            }
            else
            {
                Camera.main.GetComponent<CameraBeat>().BeatCamera();
                // Stopping this window's coroutine keeps it from later closing a window opened by
                // a newer tap.
                StopCoroutine(recoverHit);
                hit = false;
            }
        }
    }
    
    void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.tag == "box")
        {
            b_stayBox = false;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        diff = mid.transform.position - transform.position;
        diff.Normalize();
        rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        // Any collider not tagged box counts as a wall. Wall contacts are skipped only when hp is
        // exactly 0.
        if ((other.gameObject.tag != "box") && hp != 0)
        {
            if (b_fever == false)
            {
                hit = false;
                GameManager.Instance.SFX = RuntimeManager.CreateInstance(stage.stage1.MissSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();
                // A miss faces the character straight at mid, with no random spread.
                transform.rotation = Quaternion.Euler(0, 0, rot_z);
                if (miss_effect != null)
                {
                    Instantiate(miss_effect, transform.position, Quaternion.Euler(effectRotation));
                }
                // Inside the 0.05 s break, a second wall contact still plays its feedback but
                // costs no hp or combo.
                if (b_breakComboSpeed == false)
                {
                    combo = 0;
                    miss += 1;
                    hp -= 1;
                }
                StartCoroutine(BreakComboSpeedStay());
                Camera.main.GetComponent<CameraShake>().ShakeCamera(0.8f);


                Social.ReportProgress("ACHIEVEMENT_MISS_ID", 100.0f, null);
            }
            else
            {
                // In fever a wall also scores, but only combo rises; hitcount and the stage's box
                // hp stay unchanged.
                hit = false;
                GameManager.Instance.SFX = RuntimeManager.CreateInstance(stage.stage1.HitSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();
                transform.rotation = Quaternion.Euler(0, 0, rot_z);
                if (hit_effect != null)
                {
                    Instantiate(hit_effect, transform.position, Quaternion.Euler(effectRotation));
                }
                combo += 1;
            }
        }
    }

    IEnumerator RecoverHit()
    {
        hit = true;
        yield return new WaitForSeconds(0.23f);
        hit = false;
    }

    IEnumerator RecoverTouch()
    {

        touch = false;
        yield return new WaitForSeconds(0.33f);
        touch = true;
    }

    IEnumerator Stay()
    {
        yield return new WaitForSeconds(0.5f);
        touch = true;
    }

    IEnumerator HitStay()
    {
        yield return new WaitForSeconds(0.05f);
        speed = tempSpeed;
    }

    /// <summary>
    /// Drops both the speed and the applied speed to base after a miss, then holds the break flag
    /// for 0.05 s.
    /// </summary>
    IEnumerator BreakComboSpeedStay()
    {
        speed = basespeed;
        currentSpeed = speed;
        b_breakComboSpeed = true;
        yield return new WaitForSeconds(0.05f);
        b_breakComboSpeed = false;
    }

    /// <summary>
    /// Checked every frame, so it keeps setting fever while combo sits on a multiple of feverCombo.
    /// b_feverStartSound limits the start sound to once per fever. Example: with feverCombo 50,
    /// combos 50 and 100 start fever.
    /// </summary>
    void FeverStart()
    {
        if (combo != 0 && combo % feverCombo == 0)
        {
            b_fever = true;
            hit = true;
            if (b_feverStartSound == false)
            {
                GameManager.Instance.SFX = RuntimeManager.CreateInstance(FeverStartSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();
                b_feverStartSound = true;
            }
        }
    }

    /// <summary>
    /// Below 1 s left, it raises controller.b_feverEnding. The timer counts down only at normal
    /// time scale, and nothing changes while time is paused. When the timer runs out, the fever
    /// ends: the timer is refilled, the hit window reopens and the end sound plays.
    /// </summary>
    void FeverDuration()
    {
        if (b_fever)
        {
            if(feverTimer > 0 && feverTimer < 1.0f)
            {
                controller.b_feverEnding = true;
            }
            else
            {
                controller.b_feverEnding = false;
            }


            if (feverTimer > 0 && Time.timeScale == 1)
            {
                feverTimer -= Time.deltaTime;
                // The target grows by a fixed amount per frame, so the gain per second follows the
                // frame rate. Example: 0.01 at 60 fps adds 0.6 per second.
                targetSpeed += feverAutoPlusSpeed;
            }

            else if (Time.timeScale == 0)
                return;

            else
            {
                feverTimer = feverBaseTime;
                hit = true;
                b_fever = false;
                b_feverStartSound = false;

                
                
                GameManager.Instance.SFX = RuntimeManager.CreateInstance(FeverEndSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();
            }
        }
    }

    IEnumerator FeverHit()
    {
        b_feverHit = false;
        yield return new WaitForSeconds(0.1f);
        b_feverHit = true;
    }

    IEnumerator _FeverHit()
    {
        b_feverHit = false;
        yield return new WaitForSeconds(0.25f);
        b_feverHit = true;
    }

    public int GetCombo()
    {
        return combo;
    }

    public bool GetHit()
    {
        return hit;
    }

    /// <summary>
    /// Steps n toward target by a times the frame time, and returns target if the step would
    /// overshoot it. Example: n 5, target 5.1, a 10, step 0.02 gives 5.2, so 5.1 is returned.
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

    /// <summary>
    /// Ping-pongs alpha between 1 and 0 at transSpeed per second. Example: transSpeed 2 takes 0.5 s
    /// each way.
    /// </summary>
    public void InvisibleCharacter(SpriteRenderer s)
    {
        switch (turn)
        {
            case 0:
                trans -= transSpeed * Time.deltaTime;
                s.color = new Color(1f, 1f, 1f, trans);
                if (trans <= 0f)
                {
                    turn = 1;
                }
                break;
            case 1:
                trans += transSpeed * Time.deltaTime;
                s.color = new Color(1f, 1f, 1f, trans);
                if (trans >= 1f)
                {
                    turn = 0;
                }
                break;
        }
    }
}
