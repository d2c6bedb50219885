/*
 * Runs one play session: Start sets up the UI, background particles and a randomly chosen FMOD
 * music track for the mode held in GameManager.Instance.mode (1, 2 or 3), and Update drives the
 * session each frame once the camera's TimeManager reports a start. While running it updates the
 * combo label, the timer, the box-hp percentage, the fever and hp sliders and the BGM "Change"
 * parameter. In modes other than 1 it also triggers random weather and lightning-ghost events, all
 * timed by playTime. An arcade clear or hp at or below zero sets game_End, picks a rank sprite and
 * result sound, and starts Stay once. After a delay Stay shows the result panel, plays the sound,
 * adds to PlayerPrefs totals and reports achievements and leaderboard scores before saving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SceneManagement;
using FMODUnity;
public class GameControll : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake from the object named "Background_"; nothing else in this class reads it.
    /// </summary>
    private RanBackground StageBackground;

    public Move chara;
    public StageLoop stage;
    public Text comboLabel;
    public Text Text_time;
    public Text Ready;
    public Text Boxhp;
    public Text Text_mode;
    public Text Level; // Level Value
    public Text Fever; // Fever Value
                       //Final
    public Text MaxCombo;
    public Text ResultTime;
    public Text SongTitle;
    //Game Over
    public Text MaxCombo_f;
    public Text ResultTime_f;
    //GUI
    public GameObject ClearGUI;
    public GameObject FailGUI;

    //Background Particle
    ParticleSystem BackPaticle;
    public ParticleSystem[] backgroundparti;

    //Weather Particle
    ParticleSystem WeatherParticle;
    public ParticleSystem[] weatherParticleArray;

    //Life Panel
    public LifePanel lifePanel;

    public Image ClearRank;
    public Image GameOverRank;
    public Sprite[] ClearRankSprites;


    //Challenge Count
    public GameObject BreakBoxesCountGUI;
    public Text BreakBoxesCountText;
    public Text BreakBoxes;

    //Slider
    public Slider BoxHPSlider;
    public Slider FeverSlider;


    //Floats
    public float lefthp;
    public float Limit_time;
    public float comboOpacity;
    public int level;
    public int levelLength;
    /// <summary>
    /// Seconds of play since the start signal; it stops growing once game_End is set, and it drives
    /// the timeless levels, the weather and ghost start times, the timeless rank and the timeless
    /// records.
    /// </summary>
    float playTime;
    string timestr;

    /// <summary>
    /// Seeded in Start from the first stage's hp, then replaced every running frame by that stage's
    /// fullhp before the percentage is computed.
    /// </summary>
    float fullhp;

    //Bools
    public bool game_End;
    bool time_End;
    bool game_over;
    bool game_clear;

    /// <summary>
    /// Stays true until the first frame that finds audiostate already true, where the BGM is
    /// started and this flips to false so the music starts only once.
    /// </summary>
    bool audioplayer;
    /// <summary>
    /// Tracks whether the audio is meant to be unpaused, so that pausing and resuming are sent to
    /// FMOD only when Time.timeScale changes between 0 and 1.
    /// </summary>
    bool audiostate;
    bool songtitle;
    bool gameEndsound;
    /// <summary>
    /// Guards Stay so that the coroutine is started once, even though game_End stays true on every
    /// later frame.
    /// </summary>
    bool b_stay;

    // 콤보 사운드에 활용하기 위한 변수
    int combo;
    /// <summary>
    /// Per-frame shrink factor applied to the combo label's scale while it is still enlarged.
    /// </summary>
    float combosize;

    int gamemode;
    //1:arcade, 2:timeless, 3;challange ////
    public int breakBoxes;
    /// <summary>
    /// Set from outside this class; while true, Transparence pulses the fever label's alpha each
    /// frame.
    /// </summary>
    public bool b_feverEnding;
    /// <summary>
    /// Alpha change per second used by Transparence in both directions.
    /// </summary>
    public float transSize;
    /// <summary>
    /// Direction state for Transparence: 0 fades out, 1 fades in; trans holds the current alpha,
    /// starting at 1.
    /// </summary>
    int turn;
    float trans;

    /// <summary>
    /// Random index into InGameBGM picked in Start; SongTitleText maps the same index to a title
    /// string.
    /// </summary>
    int bgmNumber;
    [EventRef]
    public string[] InGameBGM;

    [EventRef]
    public string PerfectSound;
    [EventRef]
    public string GreatSound;
    [EventRef]
    public string GoodSound;
    [EventRef]
    public string GameOverSound;
    [EventRef]
    public string ChallengeBgm;
    [EventRef]
    public string LightningSound;

    /// <summary>
    /// Result sound for the session end; each time a new instance is created the old one is
    /// released first, and Stay starts whichever one is set when it runs.
    /// </summary>
    FMOD.Studio.EventInstance GameResultSound;

    /// <summary>
    /// FMOD parameter taken from the current BGM instance in Start and set from the live combo
    /// count in Update.
    /// </summary>
    FMOD.Studio.ParameterInstance Change; //Bgm전환조절 패러미터

    //Weather Particle Variable
    bool b_weatherChange = false;
    /// <summary>
    /// True while a weather effect is running; WeatherChange will not start another until it is
    /// cleared.
    /// </summary>
    bool b_weatherStreaming = false;
    /// <summary>
    /// Countdown before the next weather roll; it only counts down while no weather is running.
    /// </summary>
    float weatherCycleTime;
    /// <summary>
    /// Remaining seconds of the current weather; a value at or below zero means no weather is
    /// running.
    /// </summary>
    float weatherStreamingTime;



    //Challenge Mode Creature Ghost
    public ParticleSystem ThunderStrike;
    public ParticleSystem GhostDisappearEffect;
    public GameObject Ghost;
    bool b_ghostCreate = false;
    /// <summary>
    /// Countdown until the next lightning-ghost event; set to a whole number from 35 to 59 each
    /// time one fires.
    /// </summary>
    float ghostTimer;
    public WeatherState weatherState;

    //Weather Notice
    public Image weatherNotice;
    Text weatherNoticeText;
    /// <summary>
    /// The notice's resting anchored position; the slide-in target mirrors its x across zero.
    /// </summary>
    Vector3 weatherNoticeStartPosition;

    //Lightning Notice
    bool b_lightningDisAppearNotice = false;
    public Image lightningNotice;
    Text lightningNoticeText;
    Vector3 lightningNoticeStartPosition;

    //Arcade Mode
    public Text countLeftBoxText;
    /// <summary>
    /// Becomes true 0.8 s after ReadyGo first runs; until then Update starts ReadyGo again on each
    /// running frame.
    /// </summary>
    bool b_ready = false;

    /// <summary>
    /// Arcade map index of the final stage; the label adds one, so this index shows as "Stage 20".
    /// </summary>
    int lastStageIndex = 19;

    /// <summary>
    /// Sets the starting level before Start can raise it to 3 for challenge mode.
    /// </summary>
    void Awake()
    {
        StageBackground = GameObject.Find("Background_").GetComponent<RanBackground>();
        level = 1;
        levelLength = 3;

    }

    /// <summary>
    /// Reads the mode and the notice positions, then sets mode-specific text, colours, background
    /// particle and BGM instance. It then hides every weather particle and resets the end-of-game
    /// and audio flags. It needs the mode to already be set on GameManager, and the starting stage
    /// hp to be readable on stage.stage1.
    /// </summary>
    void Start()
    {
        countLeftBoxText.gameObject.SetActive(false);

        gamemode = GameManager.Instance.mode;

        weatherState = WeatherState.Idle;
        ghostTimer = 0f;

        weatherNoticeText = weatherNotice.GetComponentInChildren<Text>();
        weatherNoticeStartPosition = weatherNotice.rectTransform.anchoredPosition;

        lightningNoticeText = lightningNotice.GetComponentInChildren<Text>();
        lightningNoticeStartPosition = lightningNotice.rectTransform.anchoredPosition;

        // A mode outside 1 to 3 runs no case, so no BGM instance or background particle is created
        // here.
        switch (gamemode)
        {
            //ArcadeMode;
            case 1:
                Text_time.gameObject.SetActive(false);
                // The map index is zero-based, so index 0 is labelled "Stage 1".
                Level.text = "Stage " + (GameManager.Instance.arcadeMapNum + 1).ToString();

                //For Final event
                if (GameManager.Instance.arcadeMapNum == lastStageIndex)
                {
                    Ready.color = new Color(1, 0.3764706f, 0);
                    Ready.text = "F i n a l\nS t a g e";
                    Text_mode.text = "Thank you for Playing";
                }
                else
                {
                    Text_mode.text = "Arcade Mode";
                }

                // Arcade mode always uses the first background particle, while the other modes
                // pick one at random; each one is paused until the music starts in Update.
                BackPaticle = Instantiate(backgroundparti[0], transform.position, Quaternion.identity);
                BackPaticle.Pause();
                // Random.Range with integers excludes the upper bound, so any index of InGameBGM
                // can be chosen and none past its end.
                bgmNumber = Random.Range(0, InGameBGM.Length);
                GameManager.Instance.BGM = RuntimeManager.CreateInstance(InGameBGM[bgmNumber]);
                break;
            //Timeless Mode;
            case 2:
                Level.gameObject.SetActive(true);
                Text_time.gameObject.SetActive(true);
                Text_mode.text = "Timeless Mode";
                Ready.color = new Color(1, 0f, 216f / 255f);
                Ready.text = "Timeless\nReady";

                BackPaticle = Instantiate(backgroundparti[Random.Range(0, backgroundparti.Length)], transform.position, Quaternion.identity);
                BackPaticle.Pause();
                bgmNumber = Random.Range(0, InGameBGM.Length);
                GameManager.Instance.BGM = RuntimeManager.CreateInstance(InGameBGM[bgmNumber]);
                break;
            //Challenge Mode
            case 3:
                Text_time.gameObject.SetActive(true);
                Text_mode.text = "CHALLENGE";
                Ready.color = new Color(1, 26f / 255f, 26f / 255f);
                Ready.text = "Challenge\nReady";

                // Challenge mode starts the character with a single hp, so the first hp loss ends
                // the session.
                chara.hp = 1;

                BackPaticle = Instantiate(backgroundparti[Random.Range(0, backgroundparti.Length)], transform.position, Quaternion.identity);
                BackPaticle.Pause();
                bgmNumber = Random.Range(0, InGameBGM.Length);
                GameManager.Instance.BGM = RuntimeManager.CreateInstance(InGameBGM[bgmNumber]);

                level = 3;
                Level.color = new Color(1, 0, 0);

                break;
        }


        // Every weather particle starts inactive and stopped; WeatherChange activates only the
        // chosen one.
        for (int i = 0; i < weatherParticleArray.Length; ++i)
        {
            weatherParticleArray[i].gameObject.SetActive(false);
            weatherParticleArray[i].Stop();
        }

        // The parameter is looked up on whichever BGM instance the switch just created, so this
        // lookup must come after the switch.
        GameManager.Instance.BGM.getParameter("Change", out Change);

        // Start-up value only; Update replaces it from the stage's fullhp on every running frame.
        fullhp = stage.stage1.hp;
    

        game_End = false;
        game_over = false;
        game_clear = false;

        audioplayer = true;
        audiostate = false;
        songtitle = true;
        gameEndsound = true;
        b_stay = true;

        Fever.gameObject.SetActive(false);


        combosize = 0.9f;

        turn = 0;
        trans = 1.0f;

    }

    /// <summary>
    /// Each frame handles the end-of-game hand-off and, once the TimeManager reports a start, the
    /// audio, HUD, combo and event updates. It then updates the timeless level, the sliders, the
    /// clear and game-over checks and the Android back key, which run even before the start signal.
    /// </summary>
    void Update()
    {
        // Stay waits 1.8 s before showing results, so touch is turned off at once to stop play
        // during that wait.
        if (game_End)
        {
            chara.touch = false;

            if (b_stay)
            {
                StartCoroutine(Stay());
                b_stay = false;
            }


        }

        // Audio start: audiostate begins false, so the first running frame with timeScale 1 takes
        // the unpause branch and sets it true. The next frame then takes the first branch, which
        // starts the BGM and the background particle once.
        if (Camera.main.GetComponent<TimeManager>().GetStart() == true)
        {

            if (audioplayer == true && audiostate == true)
            {
                GameManager.Instance.BGM.start();
                audiostate = true;
                audioplayer = false;

                BackPaticle.Play();

            }
            else if (Time.timeScale == 0)
            {
                // Pause and resume are sent only on a change: timeScale 0 pauses BGM and SFX if
                // they were playing, and timeScale 1 resumes them if they were paused.
                if (audiostate == true)
                {
                    GameManager.Instance.BGM.setPaused(true);
                    GameManager.Instance.SFX.setPaused(true);

                }
                audiostate = false;
            }
            else if (Time.timeScale == 1)
            {
                if (audiostate == false)
                {
                    GameManager.Instance.BGM.setPaused(false);
                    GameManager.Instance.SFX.setPaused(false);
                }
                audiostate = true;

            }

            // Hides the ready text 0.8 s after the first running frame; see ReadyGo.
            if (!b_ready)
            {
                StartCoroutine(ReadyGo());
            }


            // The song title is set and faded in once, on the first running frame.
            if (songtitle == true)
            {
                SongTitleText();
                StartCoroutine("FadeInSongTitle");
                songtitle = false;
            }


            //콤보 수 받아오기
            combo = chara.GetCombo();

            //fever
            if (chara.b_fever)
            {
                // During fever the label gets a new random opaque colour every frame.
                Fever.gameObject.SetActive(true);
                Fever.color = new Color(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), Random.Range(0f, 1f), 1);

            }
            else
            {
                Fever.gameObject.SetActive(false);
            }
            // Runs after the random colour above, so while b_feverEnding is set the label is drawn
            // white with a pulsing alpha instead.
            if (b_feverEnding)
            {
                Transparence(Fever);
            }

            // The BGM parameter is set to 2 at 200 or more, 1 from 100 to 199, and 0 only at zero.
            // From 1 to 99 it keeps its last value, so a combo that falls from 150 to 50 keeps 1
            // until the combo resets to 0.
            if (combo >= 200)
            {
                Change.setValue(2f);
            }
            else if (combo >= 100)
            {
                Change.setValue(1f);
            }
            else if (combo == 0)
            {
                Change.setValue(0f);
            }

            // A positive combo updates the label's colour, size and text. A count divisible by 10
            // gets size 100, such as 20, and any other count gets 90, such as 21.
            if (combo >= 1)
            {
                ComboColorChange();
                if (combo % 10 == 0) comboLabel.fontSize = 100;
                else comboLabel.fontSize = 90;

                //콤보값에 따른 콤보 글씨 설정, 무지개색 조건 추가
                if (combo % 50 == 0 && !game_End)
                    comboLabel.color = new Color(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), Random.Range(0f, 1f), comboOpacity);

                // Opacity rises by 9 per second until it passes 1, so it can end slightly above 1.
                if (comboOpacity <= 1.0f)
                {
                    comboOpacity += 9 * Time.deltaTime;
                }

                // While the label is enlarged it shrinks by 10% per frame until it falls below
                // 1.1, e.g. 1.5 gives 1.35, 1.215, then 1.0935 and stops.
                if (comboLabel.rectTransform.localScale.x >= 1.1f)
                {
                    comboLabel.rectTransform.localScale *= combosize;
                }
                comboLabel.text = combo + " Combo!";
            }
            else if (combo == 0)
            {
                comboLabel.text = string.Empty;
            }
            // The timer is frozen from the game-end frame, so the result screens and records use
            // the time at which the session ended.
            if (!game_End)
                playTime += Time.deltaTime;
            // Formats two-digit seconds and hundredths with the dot replaced by a colon, e.g. 75.5
            // gives "75.50" and then "75:50". It is not a minutes display.
            timestr = playTime.ToString("00.00");
            timestr = timestr.Replace(".", ":");
            Text_time.text = timestr;
            fullhp = stage.stage1.fullhp;
            // Worked example: fullhp 200 and 50 hp left gives (200 - 50) / 200 * 100 = 75, shown
            // as "75.00%".
            lefthp = (fullhp - stage.stage1.hp) / fullhp * 100;
            Boxhp.fontStyle = FontStyle.Bold;
            Boxhp.text = lefthp.ToString("N2") + "%";

            BreakBoxes.text = breakBoxes.ToString();

            // Weather and ghost events run only outside arcade mode.
            if (gamemode != 1)
            {
                WeatherChange();
                GhostCreate();
            }


            //When ArcadeMode : Count Left Blocks
            if(gamemode == 1)
            {
                //If the Ending stage, do count left box.
                if(GameManager.Instance.arcadeMapNum == lastStageIndex)
                {
                    // On the final arcade stage the remaining-box counter appears once ten or
                    // fewer boxes are left.
                    if (stage.countLeftBox <= 10) //10개 남았을 때, 숫자 등장
                    {
                        countLeftBoxText.gameObject.SetActive(true);
                        countLeftBoxText.text = stage.countLeftBox.ToString();
                    }
                    
                }
            }
        }
        // Timeless level depends on elapsed time only: level 2 (gold) from 60 s and level 3 (red)
        // from 120 s. Below 60 s it stays at the level set in Awake.
        if (gamemode == 2)
        { //Timeless mode
            if (playTime >= 120)
            {
                level = 3;
                Level.color = new Color(1, 0, 0);
            }
            else if (playTime >= 60)
            {
                level = 2;
                Level.color = new Color(1, 215f / 255f, 0);
            }
        }

        // Arcade mode keeps the "Stage N" label written in Start, and the other modes show the
        // level number.
        if (gamemode != 1)
        {
            Level.text = "Lv." + level.ToString();
        }

        lifePanel.UpdateLife(chara.hp);
        BoxHPSlider.value = lefthp;
        // Fever fill as a percentage of the character's fever time, e.g. timer 3 of base 6 gives
        // 50.
        FeverSlider.value = (chara.feverTimer / chara.feverBaseTime) * 100f;

        if (!chara.b_fever)
        {
            BoxHPSlider.gameObject.SetActive(true);
            FeverSlider.gameObject.SetActive(false);
        }
        else
        {
            BoxHPSlider.gameObject.SetActive(false);
            FeverSlider.gameObject.SetActive(true);
        }

        // Checked every frame while arcadeClear holds, so the rank and result sound are chosen
        // again each frame until Stay plays one.
        if (gamemode == 1 && stage.arcadeClear)
        {
            if (GameManager.Instance.arcadeMapNum == lastStageIndex)
            {
                Text_mode.color = new Color(1, 0, 1);
                Text_mode.text = "Unbelievable!!!";
                Ready.color = new Color(1, 1, 1);
                Ready.text = "VICTORY";
                Ready.gameObject.SetActive(true);
            }
            game_End = true;
            game_clear = true;

            MaxCombo.text = chara.maxcombo.ToString();
            ResultTime.text = timestr;

            //Game SFX
            GameResultSound.release();
            // Miss counts 0 through 4 each select the rank sprite with the same index; 0 plays the
            // perfect sound, 1 the great sound and 2 to 4 the good sound.
            if(chara.miss == 0)
            {
                ClearRank.sprite = ClearRankSprites[0];
                GameResultSound = FMODUnity.RuntimeManager.CreateInstance(PerfectSound);

            }
            else if (chara.miss == 1)
            {
                ClearRank.sprite = ClearRankSprites[1];
                GameResultSound = FMODUnity.RuntimeManager.CreateInstance(GreatSound);
            }
            else if(chara.miss == 2)
            {
                ClearRank.sprite = ClearRankSprites[2];
                GameResultSound = FMODUnity.RuntimeManager.CreateInstance(GoodSound);
            }
            else if (chara.miss == 3)
            {
                ClearRank.sprite = ClearRankSprites[3];
                GameResultSound = FMODUnity.RuntimeManager.CreateInstance(GoodSound);
            }
            else if (chara.miss == 4)
            {
                ClearRank.sprite = ClearRankSprites[4];
                GameResultSound = FMODUnity.RuntimeManager.CreateInstance(GoodSound);
            }
        }

        // This check runs every frame, so the result sound instance is chosen anew each frame
        // while hp stays at or below zero, and the one before is released; Stay plays whichever
        // one is set when it fires.
        if (chara.hp <= 0)
        {
            BreakBoxesCountText.text = breakBoxes.ToString();
            GameResultSound.release();
            if (gamemode == 1)
            {
                BreakBoxesCountGUI.gameObject.SetActive(false);
                GameResultSound = FMODUnity.RuntimeManager.CreateInstance(GameOverSound);
            }
            else if (gamemode == 2)
            {
                BreakBoxesCountGUI.gameObject.SetActive(true);

                // Timeless rank steps every 60 s: 300 s or more is rank 0, and anything under 60 s
                // is rank 5 with the game-over sound. For example, 200 s falls in the 180 band,
                // giving rank 2 and the great sound.
                if (playTime >= 300)
                {
                    GameOverRank.sprite = ClearRankSprites[0];
                    GameResultSound = FMODUnity.RuntimeManager.CreateInstance(PerfectSound);

                }
                else if (playTime >= 240)
                {
                    GameOverRank.sprite = ClearRankSprites[1];
                    GameResultSound = FMODUnity.RuntimeManager.CreateInstance(GreatSound);
                }
                else if (playTime >= 180)
                {
                    GameOverRank.sprite = ClearRankSprites[2];
                    GameResultSound = FMODUnity.RuntimeManager.CreateInstance(GreatSound);
                }
                else if (playTime >= 120)
                {
                    GameOverRank.sprite = ClearRankSprites[3];
                    GameResultSound = FMODUnity.RuntimeManager.CreateInstance(GoodSound);
                }
                else if (playTime >= 60)
                {
                    GameOverRank.sprite = ClearRankSprites[4];
                    GameResultSound = FMODUnity.RuntimeManager.CreateInstance(GoodSound);
                }
                else if (playTime < 60)
                {
                    GameOverRank.sprite = ClearRankSprites[5];
                    GameResultSound = FMODUnity.RuntimeManager.CreateInstance(GameOverSound);
                }
            }
            else if (gamemode == 3)
            {
                BreakBoxesCountGUI.gameObject.SetActive(true);
                // Challenge rank is based on max combo: 500, 300, 200, 100 and 50 are the lower
                // bounds of ranks 0 to 4, and anything under 50 is rank 5 with the game-over
                // sound.
                if (chara.maxcombo >= 500)
                {
                    GameOverRank.sprite = ClearRankSprites[0];
                    GameResultSound = FMODUnity.RuntimeManager.CreateInstance(PerfectSound);

                }
                else if (chara.maxcombo >= 300)
                {
                    GameOverRank.sprite = ClearRankSprites[1];
                    GameResultSound = FMODUnity.RuntimeManager.CreateInstance(GreatSound);
                }
                else if (chara.maxcombo >= 200)
                {
                    GameOverRank.sprite = ClearRankSprites[2];
                    GameResultSound = FMODUnity.RuntimeManager.CreateInstance(GreatSound);
                }
                else if (chara.maxcombo >= 100)
                {
                    GameOverRank.sprite = ClearRankSprites[3];
                    GameResultSound = FMODUnity.RuntimeManager.CreateInstance(GoodSound);
                }
                else if (chara.maxcombo >= 50)
                {
                    GameOverRank.sprite = ClearRankSprites[4];
                    GameResultSound = FMODUnity.RuntimeManager.CreateInstance(GoodSound);
                }
                else if (chara.maxcombo < 50)
                {
                    GameOverRank.sprite = ClearRankSprites[5];
                    GameResultSound = FMODUnity.RuntimeManager.CreateInstance(GameOverSound);
                }
            }

            MaxCombo_f.text = chara.maxcombo.ToString();
            ResultTime_f.text = timestr;

            game_End = true;
            game_over = true;

            // Clear also removes the particles already emitted, so the background is empty behind
            // the fail screen.
            BackPaticle.Stop();
            BackPaticle.Clear();
        }

        // On Android the back key sends the player to the menu on any frame it is held.
        if (Application.platform == RuntimePlatform.Android)
        {
            // GetKey is true on every frame the key is held, so ToMenu can be called on several
            // consecutive frames.
            if (Input.GetKey(KeyCode.Escape))
            {
                GameManager.Instance.GetComponent<ChangeSceneButton>().ToMenu();
                
            }
        }
    }


    //StageClear . Fail.
    IEnumerator Stay()
    {
        // The delay lets the last frames of play show before the result panel and sound appear.
        yield return new WaitForSeconds(1.8f);

        if (game_clear == true)
        {
            ClearGUI.SetActive(true);
        }
        else if (game_over == true)
        {
            // Only a failure stops the BGM here, with a fade-out; after a clear the music keeps
            // playing under the clear panel.
            GameManager.Instance.BGM.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            FailGUI.SetActive(true);
        }
        // Plays the result sound chosen by Update at the volume stored on GameManager, and clears
        // the flag so it is started once.
        if(gameEndsound == true)
        {
            GameResultSound.setVolume(GameManager.Instance.sfxVolume);
            GameResultSound.start();
            gameEndsound = false;
        }


        // Both totals gain this session's max combo. PlayerPrefs.GetInt returns 0 for a missing
        // key, so the first session starts from zero.
        PlayerPrefs.SetInt("ComboPoint", (PlayerPrefs.GetInt("ComboPoint") + chara.maxcombo));
        PlayerPrefs.SetInt("TotalComboPoint", (PlayerPrefs.GetInt("TotalComboPoint") + chara.maxcombo));

        // Progress 100 marks the achievement as complete; each check reads the saved total, so it
        // runs on every session end and reports again once the total is past its threshold.
        if (PlayerPrefs.GetInt("ComboPoint") >= 444)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_01", 100, null);
        }

        //Max Combo SUM * 10000;
        if (PlayerPrefs.GetInt("TotalComboPoint") >= 10000)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_02", 100, null);
        }

        if (PlayerPrefs.GetInt("TotalComboPoint") >= 999)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_03", 100, null);
        }

        if (PlayerPrefs.GetInt("TotalComboPoint") >= 1010)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_04", 100, null);
        }

        if (PlayerPrefs.GetInt("HitCount") >= 10000)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_05", 100, (bool success) =>
            {
                // handle success or failure
            });
        }
        if (PlayerPrefs.GetInt("HitCount") >= 5000)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_06", 100, (bool success) =>
            {
                // handle success or failure
            });
        }
        if (PlayerPrefs.GetInt("HitCount") >= 1000)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_07", 100, (bool success) =>
            {
                // handle success or failure
            });
        }
        if (PlayerPrefs.GetInt("BreakBoxCount") >= 100)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_08", 100, null);
        }
        if (PlayerPrefs.GetInt("BreakBoxCount") >= 1000)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_09", 100, null);
        }


        // Per-mode records: arcade counts clears and unlocks stages, timeless keeps the best time,
        // and challenge keeps the best max combo. Each new record is reported to the Play Games
        // leaderboard.
        switch (gamemode)
        {

            case 1:

                if (game_clear==true)
                {
                    // The clear counter goes up by one per cleared arcade stage, and the new total
                    // is sent as the leaderboard score.
                    PlayerPrefs.SetInt("Acade_ClearNum", (PlayerPrefs.GetInt("Acade_ClearNum") + 1));
                    //리더보드에 반영
                    PlayGamesPlatform.Instance.ReportScore(PlayerPrefs.GetInt("Acade_ClearNum"), "YOUR_LEADERBOARD_ID_01", (bool success) =>
                    {
                        // handle success or failure
                    });

                }
                // Reads the saved total, so a failed session also reports this once any stage has
                // ever been cleared.
                if (PlayerPrefs.GetInt("Acade_ClearNum") >= 1)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_10", 100, null);
                }


                if (game_clear && GameManager.Instance.arcadeMapNum == lastStageIndex)
                {//if arcade mode cleard
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_11", 100, null);
                }
                // A clear unlocks the next stage only when this stage is at or past the current
                // unlock index, e.g. clearing stage index 4 with LockArcade 4 sets it to 5.
                if (game_clear && GameManager.Instance.arcadeMapNum >= PlayerPrefs.GetInt("LockArcade"))
                {
                    PlayerPrefs.SetInt("LockArcade", GameManager.Instance.arcadeMapNum + 1);
                }
                break;
            case 2:
                // Only a longer time than the stored best is saved. It is reported as whole
                // seconds, e.g. 187.6 s is sent as 187.
                if (playTime > PlayerPrefs.GetFloat("Timeless_HighestTime"))
                {
                    PlayerPrefs.SetFloat("Timeless_HighestTime", playTime);
                    // The cast to long drops the fractional seconds before the time is reported as
                    // a leaderboard score.
                    PlayGamesPlatform.Instance.ReportScore((long)PlayerPrefs.GetFloat("Timeless_HighestTime"), "YOUR_LEADERBOARD_ID_02", (bool success) =>
                    {
                        // handle success or failure
                    });
                }
                if (PlayerPrefs.GetFloat("Timeless_HighestTime") >= 60f)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_12", 100, null);
                }
                if (playTime >= 180)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_13", 100, null);
                }
                if (playTime >= 240)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_14", 100, null);
                }
                if (playTime >= 300)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_15", 100, null);
                }
                break;
            case 3:
                // Only a higher max combo than the stored best is saved and reported.
                if (chara.maxcombo > PlayerPrefs.GetInt("Challenge_HighestCombo"))
                {
                    PlayerPrefs.SetInt("Challenge_HighestCombo", chara.maxcombo);
                    PlayGamesPlatform.Instance.ReportScore(PlayerPrefs.GetInt("Challenge_HighestCombo"), "YOUR_LEADERBOARD_ID_03", (bool success) =>
                    {
                        // handle success or failure
                    });
                }

                if (chara.maxcombo >= 50)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_16", 100, null);
                }
                if (chara.maxcombo >= 200)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_17", 100, null);
                }
                if (chara.maxcombo >= 300)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_18", 100, null);
                }
                if (chara.maxcombo >= 500)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_19", 100, null);
                }
                break;
        }

        // Writes all PlayerPrefs changes made above to storage.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Colour tiers by combo, checked from the top: 120 or more, 100, 70, 50, 30, 10, and white
    /// below 10. Alpha is always comboOpacity, so 75 falls in the 70 tier.
    /// </summary>
    void ComboColorChange()
    {
        if (combo >= 120)
        {
            comboLabel.color = new Color(255f, 0, 0, comboOpacity);
        }
        else if (combo >= 100)
        {
            comboLabel.color = new Color(255f / 255f, 0, 181f / 255f, comboOpacity);
        }
        else if (combo >= 70)
        {
            comboLabel.color = new Color(167f / 255f, 0f, 255f / 255f, comboOpacity);
        }
        else if (combo >= 50)
        {
            comboLabel.color = new Color(0, 10f / 255f, 255f / 255f, comboOpacity);
        }
        else if (combo >= 30)
        {
            comboLabel.color = new Color(0, 255f / 255f, 55f / 255f, comboOpacity);
        }
        else if (combo >= 10)
        {
            comboLabel.color = new Color(220f / 255f, 255f / 255f, 0, comboOpacity);
        }
        else
        {
            comboLabel.color = new Color(1f, 1f, 1f, comboOpacity);
        }
    }

    /// <summary>
    /// The index follows the order of InGameBGM; an index with no case, such as 14 or higher,
    /// leaves the title text as it was.
    /// </summary>
    void SongTitleText()
    {
        switch (bgmNumber)
        {
            case 0:
                SongTitle.text = "Robert Gasser - rob gasser - happy";
                break;
            case 1:
                SongTitle.text = "NIVIRO - Flares [NCS Release]";
                break;
            case 2:
                SongTitle.text = "NIVIRO - Sapphire (Radio Edit)";
                break;
            case 3:
                SongTitle.text = "NIVIRO - The Guardian Of Angels (Radio Edit)";
                break;
            case 4:
                SongTitle.text = "Rameses B - Story";
                break;
            case 5:
                SongTitle.text = "RetroVision & Domastic - SICC (Radio Edit)";
                break;
            case 6:
                SongTitle.text = "RetroVision - Campfire (Radio Edit)";
                break;
            case 7:
                SongTitle.text = "RetroVision - Puzzle [NCS Release]";
                break;
            case 8:
                SongTitle.text = "눈이오면  -  tido kang";
                break;
            case 9:
                SongTitle.text = "Gemini (쌍둥이 자리) - Tido Kang";
                break;
            case 10:
                SongTitle.text = " Alone ( New Age Piano Music - Alone ) | Tido Kang";
                break;
            case 11:
                SongTitle.text = "Cute Music - Waterdrop Tido_Kang";
                break;
            case 12:
                SongTitle.text = "RetroVision - Puzzle VIP";
                break;
            case 13:
                SongTitle.text = "Tobu & Itro - Sunburst [NCS Release]";
                break;

            default:
                break;
        }

    }

    /// <summary>
    /// Alpha rises from 0 to about 1 in 0.1 steps, one step per frame.
    /// </summary>
    IEnumerator FadeInSongTitle()
    {
        for (float i = 0; i <= 1f; i += 0.1f)
        {
            SongTitle.color = new Color(1, 1, 1, i);
            yield return null;
        }
    }

    /// <summary>
    /// Each call moves the alpha one step toward 0 or 1 and reverses at the ends, so repeated calls
    /// pulse the text. With transSize 2 a full fade from 1 to 0 takes about 0.5 s. The text colour
    /// is forced to white.
    /// </summary>
    public void Transparence(Text t)
    {
        switch (turn)
        {
            case 0:
                trans -= transSize * Time.deltaTime;
                t.color = new Color(1, 1, 1, trans);
                if (trans <= 0f) turn = 1;
                break;
            case 1:
                trans += transSize * Time.deltaTime;
                t.color = new Color(1, 1, 1, trans);
                if (trans >= 1f)
                {
                    turn = 0;
                }
                break;
        }
    }



    /// <summary>
    /// Called every running frame outside arcade mode. After 30 s of play, once the cycle timer is
    /// at zero and nothing is running, it starts one random weather for 10 s, stops the background
    /// particle and rolls a 15 to 29 s gap. When the weather ends it resets weatherState to Idle,
    /// restarts the background particle and slides the notice back.
    /// </summary>
    public void WeatherChange()
    {
        // The cycle timer starts at zero, so the first weather begins on the first call after 30 s
        // of play.
        if (playTime > 30f && weatherCycleTime <= 0f && !b_weatherStreaming)
        {
            // The integer Random.Range excludes the upper bound, so each index of
            // weatherParticleArray can be chosen.
            int particleIndex = Random.Range(0, weatherParticleArray.Length);
            if (particleIndex == 0)
            {
                weatherNoticeText.text = "- Snowing -\nBox Freeze";
                WeatherParticle = weatherParticleArray[0];
                WeatherParticle.gameObject.SetActive(true);
                WeatherParticle.Play();
                // Snow sets its state through WeatherDestroySnow after a short delay rather than
                // here, while the other weathers set weatherState at once.
                weatherStreamingTime = 10f;
                StartCoroutine(WeatherDestroySnow());
                Debug.Log("Weather : Snow - Boxes Frozen");
            }

            else if (particleIndex == 1)
            {
                weatherNoticeText.text = "- Raining -\nSpeed Down↓";
                weatherState = WeatherState.Rain;
                WeatherParticle = weatherParticleArray[1];
                WeatherParticle.gameObject.SetActive(true);
                WeatherParticle.Play();
                weatherStreamingTime = 10f;
                StartCoroutine(WeatherDestroy10f());
                Debug.Log("Weather : Rain - Speed Down");
            }
            else if (particleIndex == 2)
            {
                weatherNoticeText.text = "- Fog -\nCharacter Invisible";
                weatherState = WeatherState.Fog;
                WeatherParticle = weatherParticleArray[2];
                WeatherParticle.gameObject.SetActive(true);
                WeatherParticle.Play();
                weatherStreamingTime = 10f;
                StartCoroutine(WeatherDestroy10f());
                Debug.Log("Weather : Fog - Invisible");
            }
            else if (particleIndex == 3)
            {
                weatherNoticeText.text = "- Wind -\nSpeed Up↑";
                weatherState = WeatherState.Wind;
                WeatherParticle = weatherParticleArray[3];
                WeatherParticle.gameObject.SetActive(true);
                WeatherParticle.Play();
                weatherStreamingTime = 10f;
                StartCoroutine(WeatherDestroy10f());
                Debug.Log("Weather : Wind(leaves) - Speed Up");
            }


            // Set after any roll, which keeps a second weather from starting while this one runs.
            b_weatherStreaming = true;
            BackPaticle.Stop();

            // Integer Random.Range gives a whole number from 15 to 29 seconds. It only counts down
            // after the weather ends, so the gap between weather starts is 10 s plus this value.
            weatherCycleTime = Random.Range(15, 30);
        }

        // Weather over: the cycle countdown resumes and the notice slides back to its start.
        if (weatherStreamingTime <= 0)
        {
            b_weatherStreaming = false;
            weatherState = WeatherState.Idle;
            if (weatherCycleTime > 0f)
            {
                weatherCycleTime -= Time.deltaTime;
            }
            if (!BackPaticle.isPlaying)
            {
                BackPaticle.Play();
            }
            //Notice Widget State
            weatherNotice.rectTransform.anchoredPosition = Vector3.Lerp(weatherNotice.rectTransform.anchoredPosition, weatherNoticeStartPosition, 15f * Time.deltaTime);
        }
        else
        {
            // While weather runs the notice slides toward x mirrored across zero, e.g. start x 300
            // targets -300, and the remaining weather time counts down.
            weatherNotice.rectTransform.anchoredPosition = Vector3.Lerp(weatherNotice.rectTransform.anchoredPosition, weatherNoticeStartPosition + new Vector3(weatherNoticeStartPosition.x * -2, 0, 0), 10f * Time.deltaTime);
            weatherStreamingTime -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Snow becomes active after 0.5 s and its particle stops emitting at 8 s. It is hidden at 10
    /// s, which matches the 10 s weather time set in WeatherChange.
    /// </summary>
    IEnumerator WeatherDestroySnow()
    {
        yield return new WaitForSeconds(0.5f);
        weatherState = WeatherState.Snow;
        yield return new WaitForSeconds(7.5f);
        WeatherParticle.Stop();
        yield return new WaitForSeconds(2f);
        WeatherParticle.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stops and hides the particle as soon as the 10 s weather time ends, with no fade.
    /// </summary>
    IEnumerator WeatherDestroy10f()
    {
        yield return new WaitForSeconds(10f);
        WeatherParticle.Stop();
        WeatherParticle.gameObject.SetActive(false);
    }

    //Chracater will be ghost during 10 seconds; CreatureAppear UI
    public void GhostCreate()
    {
        // After 60 s of play, with the timer at zero and no event pending, plays the lightning
        // sound, shows the notice, starts a thunder-and-ghost sequence and sets the next gap. A
        // combo of 1000 or more starts a second sequence at the same time.
        if (playTime > 60f && ghostTimer <= 0f && !b_ghostCreate)
        {
            //Play Lightning Sound
            GameManager.Instance.SFX = RuntimeManager.CreateInstance(LightningSound);
            GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
            GameManager.Instance.SFX.start();
            GameManager.Instance.SFX.release();
            lightningNoticeText.text = "- Lightning -\nCharacter Ghost";

            //Thunder2 + Ghost
            StartCoroutine(ThunderNGhost());

            // At 1000 or more a second sequence is started alongside the first.
            if (combo >= 1000)
            {

                StartCoroutine(ThunderNGhost());


            }

            b_ghostCreate = true;
            // Integer Random.Range gives 35 to 59 seconds until the next event.
            ghostTimer = Random.Range(35, 60);

        }
        // While the timer runs, the notice slides out for its first 2 s and then slides back,
        // driven by b_lightningDisAppearNotice.
        if (playTime > 60f && ghostTimer > 0f)
        {
            //Notice Animation
            if (!b_lightningDisAppearNotice)
            {
                lightningNotice.rectTransform.anchoredPosition = Vector3.Lerp(lightningNotice.rectTransform.anchoredPosition, lightningNoticeStartPosition + new Vector3(lightningNoticeStartPosition.x * -2, 0, 0), 10f * Time.deltaTime);
            }
            if (b_lightningDisAppearNotice)
            {
                lightningNotice.rectTransform.anchoredPosition = Vector3.Lerp(lightningNotice.rectTransform.anchoredPosition, lightningNoticeStartPosition, 15f * Time.deltaTime);
            }

            ghostTimer -= Time.deltaTime;

        }

        // Clearing the flag when the timer runs out lets the first check start the next event on
        // the following call.
        if (ghostTimer <= 0f)
        {
            b_ghostCreate = false;
        }

    }

    /// <summary>
    /// Keeps the lightning notice shown for 2 s before it slides back.
    /// </summary>
    IEnumerator ThunderNoticeTimer()
    {
        b_lightningDisAppearNotice = false;
        yield return new WaitForSeconds(2f);
        b_lightningDisAppearNotice = true;
    }

    /// <summary>
    /// The strike appears at the world origin, the ghost appears 0.1 s later, and the strike is
    /// removed 0.5 s after that. The ghost stays 9.5 s more, about 10 s in all, then leaves a
    /// disappear effect at its last position and is destroyed.
    /// </summary>
    IEnumerator ThunderNGhost()
    {
        StartCoroutine(ThunderNoticeTimer());

        // The -90 degree rotation about x is applied to the strike particle when it is created.
        ParticleSystem thunderStrike = Instantiate(ThunderStrike, new Vector3(0, 0, 0), Quaternion.Euler(-90f, 0f, 0f));
        yield return new WaitForSeconds(0.1f);
        GameObject ghost = Instantiate(Ghost, new Vector3(0, 0, 0), Quaternion.identity);
        yield return new WaitForSeconds(0.5f);
        Destroy(thunderStrike.gameObject);
        yield return new WaitForSeconds(9.5f);

        // The effect is placed at the ghost's current position, so it appears wherever the ghost
        // has moved.
        Instantiate(GhostDisappearEffect, ghost.transform.position, Quaternion.identity);
        Destroy(ghost);


    }

    /// <summary>
    /// Shows "Good Luck" on the final arcade stage and "Go!" at size 120 otherwise. It then hides
    /// the ready text after 0.8 s and sets b_ready, which stops Update from starting it again.
    /// </summary>
    IEnumerator ReadyGo ()
    {
        //For Final Stage.
        if (gamemode == 1 && GameManager.Instance.arcadeMapNum == lastStageIndex)
        {
            Ready.text = "<color=#FFFFFF>Good Luck</color>";
        }
        else
        {
            Ready.fontSize = 120;
            Ready.text = "<color=#FFFFFF>Go!</color>";
        }


        // Each copy started before b_ready flips runs its own 0.8 s wait, and each then hides the
        // same text.
        if (!b_ready)
        {

            yield return new WaitForSeconds(0.8f);
            b_ready = true;
            Ready.gameObject.SetActive(false);

        }
        
    }
}
