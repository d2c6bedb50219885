using UnityEngine;
using GooglePlayGames;
using System;
using System.Collections;
using Pixelplacement;

/// <summary>
/// Persists across scene loads and holds saved progress, the chosen cosmetics, the audio event
/// instances and the volume levels that other scripts read through Instance.
/// </summary>
public class GameManager : MonoBehaviour
{
    //게임매니저는 싱글톤 인스턴스이다. => 인스턴스는 전역에서 생성되고(인덱스페이지는 던전포워드로 쓰고있다) 하이라키에 올라가도 파괴되지 않는다.
    private static GameManager instance = null;
    public static GameManager Instance
    {
        get
        {
            return instance;
        }
    }

    //싱글톤 인스턴스가 만들어지는 코드. 종료하거나 다른 씬으로 넘어가도 이사람을 파괴하지말아라 라는 뜻.
    private void Awake()
    {
        // A copy that already exists wins. Any later GameManager, such as one in a reloaded scene,
        // destroys itself at once and returns before it can touch PlayerPrefs.
        if (instance)
        {
            DestroyImmediate(this.gameObject);
            return;
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }

        // Runs on the first launch, when no launch count is stored yet. The count is incremented
        // below, so this block runs on one launch only.
        if (PlayerPrefs.GetInt("GamePlayNum") == 0)
        {
            PlayerPrefs.SetInt("SoldCharacter0", 1);
            PlayerPrefs.SetInt("SoldTail0", 1);
            PlayerPrefs.SetInt("SoldHitEffect0", 1);

            PlayerPrefs.SetFloat("BGMVolume", 0.8f);
            PlayerPrefs.SetFloat("SFXVolume", 0.8f);

            // 0 means only arcade stage index 0 is unlocked, because the menu compares stage
            // indices with <= against this value.
            PlayerPrefs.SetInt("LockArcade", 0);
        }
        character = PlayerPrefs.GetInt("Character");
        taileffect = PlayerPrefs.GetInt("Tail");
        hiteffect = PlayerPrefs.GetInt("HitEffect");

        // Saved immediately so the new count survives even if the app is killed before quitting
        // normally.
        PlayerPrefs.SetInt("GamePlayNum", PlayerPrefs.GetInt("GamePlayNum") + 1);
        Debug.Log("실행 횟수 " + PlayerPrefs.GetInt("GamePlayNum"));
        PlayerPrefs.Save();
    }


    private void Start()
    {
        //프레임을 60프레임으로 고정한다.
        Application.targetFrameRate = 60;
        // VSync is turned off so that the targetFrameRate of 60 takes effect.
        QualitySettings.vSyncCount = 0;  //게임의 프레임 속도를 모니터 갱신 속도와 동기화하는 VSync 기능을 해제한다.
        Shader.WarmupAllShaders();
        GC.Collect(); //사용하지 않는 메모리 반환.
        Input.multiTouchEnabled = false; //멀티터치 방지

        bgmVolume = PlayerPrefs.GetFloat("BGMVolume");
        sfxVolume = PlayerPrefs.GetFloat("SFXVolume");
        BGM.setVolume(bgmVolume);
        SFX.setVolume(sfxVolume);
        PlayerPrefs.Save();

        PlayGamesPlatform.Activate();
        StartCoroutine(StartStay());
        arcadeMapNum = 0;
    }

    private void Update()
    {
        // Applied every frame so a change to bgmVolume or sfxVolume, or a freshly created SFX
        // instance, picks up the current level.
        BGM.setVolume(bgmVolume);
        SFX.setVolume(sfxVolume);

        if (Input.GetKeyUp(KeyCode.Escape)) //esc키를 누르면, 누른 횟수 한번 증가.
        {
            exitCountValue++;
            if (!IsInvoking("disable_DoubleClick")) //disable함수가 작동하지 않으면, 0.3초 후에 disable_DoubleClick() 함수를 실행.
            {
                Invoke("disable_DoubleClick", 0.3f);
            }
        }
        // Two Escape releases within 0.3 s quit the app. A single press is forgotten when
        // disable_DoubleClick resets the count.
        if (exitCountValue == 2) //esc키 연타로 인해 횟수가 2번이되면, 지연 함수를 취소하고 게임을 종료.
        {
            CancelInvoke("disable_DoubleClick");
            Application.Quit();
        }
    }
    private void disable_DoubleClick() //esc키 횟수를 0으로 초기화.
    {
        exitCountValue = 0;
    }

    IEnumerator StartStay()
    {
        // Delays sign-in by 0.1 s so it starts after PlayGamesPlatform.Activate has run.
        yield return new WaitForSeconds(0.1f);

        //리더보드 인증
        if (Social.localUser.authenticated == false)
        {
            Social.localUser.Authenticate(success =>
            {
                if (success)
                {
                    return;
                }
                else
                {
                    return;
                }
            });
        }
    }

    public FMOD.Studio.EventInstance BGM;
    public FMOD.Studio.EventInstance SFX;

    public int acadeHighCombo;
    public int comboPoint;
    public int totalMaxCombo;
    public float totalTime;
    public int character;
    public int taileffect, hiteffect;

    public int mode = 1, level = 1;

    /// <summary>
    /// -1 means no arcade stage is selected yet. It is set on the menu's Start.
    /// </summary>
    public int arcadeMapNum = 0;

    public Sprite[] Characters;
    public GameObject[] TailEffects;
    public GameObject[] HitEffects;

    [FMODUnity.EventRef]
    public String MainBGM;

    [FMODUnity.EventRef]
    public String DefaultButtonSound;
    [FMODUnity.EventRef]
    public String ModeSelectButtonSound;

    public float bgmVolume, sfxVolume;  //0~1

    private uint exitCountValue; //esc키 횟수
}
