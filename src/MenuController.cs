/*
 * Drives the mode menu: it shows the chosen character and saved combo points, opens and closes the
 * guide and arcade stage panels, and paints stage buttons as unlocked up to the saved LockArcade
 * index. Sounds and the stage choice go through the persistent GameManager singleton, so that
 * object must exist before this Start runs. Stage buttons work in two taps: the first tap on an
 * unlocked stage plays the button sound, stores its index in GameManager.arcadeMapNum and shows
 * its picture, and a second tap on the same stage calls Mode_Acade_Button on the ChangeSceneButton
 * component of the GameManager object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    public GameObject Guide; //게임방법
    public GameObject ArcadeSelectPanel; //아케이드 플래이시 선택 판넬
    /// <summary>
    /// Its Image is cached in Start and shows the picture of whichever stage was last selected.
    /// </summary>
    public GameObject ArcadeSelectPanelBackground;
    /// <summary>
    /// Shows a one-based label, so the stage at index 0 reads Stage 1.
    /// </summary>
    public Text StageName;

    //모드선택화면
    public Image CharaIamge; //모드메뉴 하단에 보이는 살아있는 캐릭터
    /// <summary>
    /// Filled once in Start from PlayerPrefs, not refreshed while the menu stays open.
    /// </summary>
    public Text ComboPoint;

    //아케이드모드 선택화면
    public Sprite LockImage;
    /// <summary>
    /// Indexed by stage number, so it needs an entry for every unlocked index that the buttons or
    /// the select methods use.
    /// </summary>
    public Sprite[] ArcadeMaps;

    private Image arcadeBackgroundImage;
    /// <summary>
    /// Element i is the button of stage i; the array length sets how many buttons the Start loop
    /// paints.
    /// </summary>
    public Image[] ArcadeButtonImages;
    /// <summary>
    /// Each select method assigns it before the unlock check, so it holds the last tapped index
    /// even when that stage is locked.
    /// </summary>
    private int arcadeIndex = 0;    

    /// <summary>
    /// Degrees per second around z; 90 gives one full turn every 4 seconds.
    /// </summary>
    public float rotationSpeed; //캐릭터 이동 시 회전 속도

    void Start()
    {
        // -1 matches no stage index, so after the menu loads the first tap on any stage only
        // selects it and cannot launch it.
        GameManager.Instance.arcadeMapNum = -1;

        // Puts the shared BGM instance back to normal pitch each time the menu starts, whatever
        // pitch it had.
        GameManager.Instance.BGM.setPitch(1.0f);

        // Cached once here; the select methods rely on it, so they must not run before Start.
        arcadeBackgroundImage = ArcadeSelectPanelBackground.GetComponent<Image>();

        // GameManager.Awake increments GamePlayNum on every launch, so this passes once Awake has
        // run and reports full progress on the first achievement.
        if (PlayerPrefs.GetInt("GamePlayNum") >= 1)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_1", 100.0f, null);
        }
        // Passes from the tenth counted launch on.
        if (PlayerPrefs.GetInt("GamePlayNum") >= 10)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_2", 100.0f, null);
        }

        // Starts hidden; ArcadeSelectPanelShow is the method here that opens it.
        ArcadeSelectPanel.gameObject.SetActive(false);

        // GameManager.character comes from PlayerPrefs Character, 0 when never saved, and must be
        // a valid index into GameManager.Characters.
        CharaIamge.GetComponent<Image>().sprite = GameManager.Instance.Characters[GameManager.Instance.character];
        ComboPoint.text = PlayerPrefs.GetInt("ComboPoint").ToString();
        
        for(int i = 0; i < ArcadeButtonImages.Length; i++)
        {
            // LockArcade is the highest unlocked index, set to 0 on the first launch; with
            // LockArcade 2, buttons 0 to 2 show their maps and every later button shows LockImage.
            if(i <= PlayerPrefs.GetInt("LockArcade"))
            {
                ArcadeButtonImages[i].sprite = ArcadeMaps[i];
            }
            else
            {
                ArcadeButtonImages[i].sprite = LockImage;
            }
        }
    }

    private void Update()
    {
        // Scaling by deltaTime keeps the turn rate the same at any frame rate.
        CharaIamge.transform.Rotate(0, 0, rotationSpeed * Time.deltaTime); //캐릭터 회전
    }

    //Guide Button---------------------------------------------
    public void GuideShow()
    {
        // Each press creates a new FMOD event from DefaultButtonSound, applies sfxVolume, starts
        // it and releases it at once, so FMOD frees it when playback ends; the handle replaces
        // GameManager.SFX, whose volume GameManager.Update keeps setting each frame.
        GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
        GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
        GameManager.Instance.SFX.start();
        GameManager.Instance.SFX.release();
        Guide.gameObject.SetActive(true);

    }
    public void GuideQuit()
    {
        // Same one-shot sound as GuideShow, played before the guide closes.
        GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
        GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
        GameManager.Instance.SFX.start();
        GameManager.Instance.SFX.release();
        Guide.gameObject.SetActive(false);
    }



    /// <summary>
    /// Opening the panel keeps GameManager.arcadeMapNum, so a stage picked earlier in this menu
    /// launches on its next single tap.
    /// </summary>
    public void ArcadeSelectPanelShow()
    {
        GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
        GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
        GameManager.Instance.SFX.start();
        GameManager.Instance.SFX.release();
        ArcadeSelectPanel.gameObject.SetActive(true);

    }
    /// <summary>
    /// Closing does not clear arcadeMapNum or the background picture; both keep the last selection.
    /// </summary>
    public void ArcadeSelectPanelQuit()
    {
        GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
        GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
        GameManager.Instance.SFX.start();
        GameManager.Instance.SFX.release();
        ArcadeSelectPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// All twenty SelectMapNum methods share this flow and differ only in the index; index 0 is
    /// open from the first launch, since LockArcade starts at 0.
    /// </summary>
    public void SelectMapNum0()
    {
        arcadeIndex = 0;

        // A locked stage ends the call with no sound, label or selection change.
        if(arcadeIndex <= PlayerPrefs.GetInt("LockArcade"))
        {
            // Set before the branch, so both a first and a second tap update the label.
            StageName.text = "Stage " + (arcadeIndex + 1).ToString();

            // Matches only when this stage was the previous successful pick.
            if (GameManager.Instance.arcadeMapNum == arcadeIndex)
            {
                // The button sound is skipped on this path; ChangeSceneButton must be attached to
                // the GameManager object.
                GameManager.Instance.GetComponent<ChangeSceneButton>().Mode_Acade_Button();
                return;
            }
            else
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();

                // Storing the index is what arms the second tap; taps on 0, then 1, then 0 never
                // launch, since each changes the pick.
                GameManager.Instance.arcadeMapNum = arcadeIndex;
                arcadeBackgroundImage.sprite = ArcadeMaps[arcadeIndex];
            }            
        }  
    }
    /// <summary>
    /// With LockArcade 1, a first tap labels Stage 2 and selects it, and an immediate second tap
    /// launches it.
    /// </summary>
    public void SelectMapNum1()
    {
        arcadeIndex = 1;

        if (arcadeIndex <= PlayerPrefs.GetInt("LockArcade"))
        {
            StageName.text = "Stage " + (arcadeIndex + 1).ToString();

            if (GameManager.Instance.arcadeMapNum == arcadeIndex)
            {
                GameManager.Instance.GetComponent<ChangeSceneButton>().Mode_Acade_Button();
                return;
            }
            else
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();

                GameManager.Instance.arcadeMapNum = arcadeIndex;
                arcadeBackgroundImage.sprite = ArcadeMaps[arcadeIndex];
            }
        }
    }
    /// <summary>
    /// With LockArcade 5 and arcadeMapNum already 2, the match calls Mode_Acade_Button without the
    /// sound or a background change.
    /// </summary>
    public void SelectMapNum2()
    {
        arcadeIndex = 2;

        if (arcadeIndex <= PlayerPrefs.GetInt("LockArcade"))
        {
            StageName.text = "Stage " + (arcadeIndex + 1).ToString();

            if (GameManager.Instance.arcadeMapNum == arcadeIndex)
            {
                GameManager.Instance.GetComponent<ChangeSceneButton>().Mode_Acade_Button();
                return;
            }
            else
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();

                GameManager.Instance.arcadeMapNum = arcadeIndex;
                arcadeBackgroundImage.sprite = ArcadeMaps[arcadeIndex];
            }
        }
    }
    /// <summary>
    /// If stage 1 was selected and stage 3 is tapped, arcadeMapNum becomes 3 and the background
    /// shows ArcadeMaps[3]; one more tap on 3 launches.
    /// </summary>
    public void SelectMapNum3()
    {
        arcadeIndex = 3;

        if (arcadeIndex <= PlayerPrefs.GetInt("LockArcade"))
        {
            StageName.text = "Stage " + (arcadeIndex + 1).ToString();

            if (GameManager.Instance.arcadeMapNum == arcadeIndex)
            {
                GameManager.Instance.GetComponent<ChangeSceneButton>().Mode_Acade_Button();
                return;
            }
            else
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();

                GameManager.Instance.arcadeMapNum = arcadeIndex;
                arcadeBackgroundImage.sprite = ArcadeMaps[arcadeIndex];
            }
        }
    }
    /// <summary>
    /// With LockArcade 3 this stage is locked: arcadeIndex becomes 4, but StageName, arcadeMapNum
    /// and the background keep their earlier values.
    /// </summary>
    public void SelectMapNum4()
    {
        arcadeIndex = 4;

        if (arcadeIndex <= PlayerPrefs.GetInt("LockArcade"))
        {
            StageName.text = "Stage " + (arcadeIndex + 1).ToString();

            if (GameManager.Instance.arcadeMapNum == arcadeIndex)
            {
                GameManager.Instance.GetComponent<ChangeSceneButton>().Mode_Acade_Button();
                return;
            }
            else
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();

                GameManager.Instance.arcadeMapNum = arcadeIndex;
                arcadeBackgroundImage.sprite = ArcadeMaps[arcadeIndex];
            }
        }
    }

    /// <summary>
    /// Label reads Stage 6; open once LockArcade is 5 or more.
    /// </summary>
    public void SelectMapNum5()
    {
        arcadeIndex = 5;

        if (arcadeIndex <= PlayerPrefs.GetInt("LockArcade"))
        {
            StageName.text = "Stage " + (arcadeIndex + 1).ToString();

            if (GameManager.Instance.arcadeMapNum == arcadeIndex)
            {
                GameManager.Instance.GetComponent<ChangeSceneButton>().Mode_Acade_Button();
                return;
            }
            else
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();

                GameManager.Instance.arcadeMapNum = arcadeIndex;
                arcadeBackgroundImage.sprite = ArcadeMaps[arcadeIndex];
            }
        }
    }
    /// <summary>
    /// LockArcade is read from PlayerPrefs on every tap, so a value saved while the menu is open
    /// unlocks this stage at once, though its button keeps LockImage until the next Start.
    /// </summary>
    public void SelectMapNum6()
    {
        arcadeIndex = 6;

        if (arcadeIndex <= PlayerPrefs.GetInt("LockArcade"))
        {
            StageName.text = "Stage " + (arcadeIndex + 1).ToString();

            if (GameManager.Instance.arcadeMapNum == arcadeIndex)
            {
                GameManager.Instance.GetComponent<ChangeSceneButton>().Mode_Acade_Button();
                return;
            }
            else
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();

                GameManager.Instance.arcadeMapNum = arcadeIndex;
                arcadeBackgroundImage.sprite = ArcadeMaps[arcadeIndex];
            }
        }
    }
    /// <summary>
    /// The background lookup uses index 7, so ArcadeMaps needs at least eight entries.
    /// </summary>
    public void SelectMapNum7()
    {
        arcadeIndex = 7;

        if (arcadeIndex <= PlayerPrefs.GetInt("LockArcade"))
        {
            StageName.text = "Stage " + (arcadeIndex + 1).ToString();

            if (GameManager.Instance.arcadeMapNum == arcadeIndex)
            {
                GameManager.Instance.GetComponent<ChangeSceneButton>().Mode_Acade_Button();
                return;
            }
            else
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();

                GameManager.Instance.arcadeMapNum = arcadeIndex;
                arcadeBackgroundImage.sprite = ArcadeMaps[arcadeIndex];
            }
        }
    }
    /// <summary>
    /// Once selected, every further tap on this stage while the menu is open takes the launch
    /// branch, since arcadeMapNum stays 8.
    /// </summary>
    public void SelectMapNum8()
    {
        arcadeIndex = 8;

        if (arcadeIndex <= PlayerPrefs.GetInt("LockArcade"))
        {
            StageName.text = "Stage " + (arcadeIndex + 1).ToString();

            if (GameManager.Instance.arcadeMapNum == arcadeIndex)
            {
                GameManager.Instance.GetComponent<ChangeSceneButton>().Mode_Acade_Button();
                return;
            }
            else
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();

                GameManager.Instance.arcadeMapNum = arcadeIndex;
                arcadeBackgroundImage.sprite = ArcadeMaps[arcadeIndex];
            }
        }
    }
    /// <summary>
    /// Label Stage 10; open when LockArcade is 9 or more.
    /// </summary>
    public void SelectMapNum9()
    {
        arcadeIndex = 9;

        if (arcadeIndex <= PlayerPrefs.GetInt("LockArcade"))
        {
            StageName.text = "Stage " + (arcadeIndex + 1).ToString();

            if (GameManager.Instance.arcadeMapNum == arcadeIndex)
            {
                GameManager.Instance.GetComponent<ChangeSceneButton>().Mode_Acade_Button();
                return;
            }
            else
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();

                GameManager.Instance.arcadeMapNum = arcadeIndex;
                arcadeBackgroundImage.sprite = ArcadeMaps[arcadeIndex];
            }
        }
    }
    /// <summary>
    /// Start paints this stage's button only if ArcadeButtonImages has more than ten entries; this
    /// method needs ArcadeMaps[10] and LockArcade of 10 or more.
    /// </summary>
    public void SelectMapNum10()
    {
        arcadeIndex = 10;

        if (arcadeIndex <= PlayerPrefs.GetInt("LockArcade"))
        {
            StageName.text = "Stage " + (arcadeIndex + 1).ToString();

            if (GameManager.Instance.arcadeMapNum == arcadeIndex)
            {
                GameManager.Instance.GetComponent<ChangeSceneButton>().Mode_Acade_Button();
                return;
            }
            else
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();

                GameManager.Instance.arcadeMapNum = arcadeIndex;
                arcadeBackgroundImage.sprite = ArcadeMaps[arcadeIndex];
            }
        }
    }
    /// <summary>
    /// No sound instance is created on the launch branch, so GameManager.SFX keeps the handle from
    /// the previous press.
    /// </summary>
    public void SelectMapNum11()
    {
        arcadeIndex = 11;

        if (arcadeIndex <= PlayerPrefs.GetInt("LockArcade"))
        {
            StageName.text = "Stage " + (arcadeIndex + 1).ToString();

            if (GameManager.Instance.arcadeMapNum == arcadeIndex)
            {
                GameManager.Instance.GetComponent<ChangeSceneButton>().Mode_Acade_Button();
                return;
            }
            else
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();

                GameManager.Instance.arcadeMapNum = arcadeIndex;
                arcadeBackgroundImage.sprite = ArcadeMaps[arcadeIndex];
            }
        }
    }
    /// <summary>
    /// Trace with LockArcade 12 and arcadeMapNum -1: sound plays, label becomes Stage 13,
    /// arcadeMapNum becomes 12, background shows ArcadeMaps[12].
    /// </summary>
    public void SelectMapNum12()
    {
        arcadeIndex = 12;

        if (arcadeIndex <= PlayerPrefs.GetInt("LockArcade"))
        {
            StageName.text = "Stage " + (arcadeIndex + 1).ToString();

            if (GameManager.Instance.arcadeMapNum == arcadeIndex)
            {
                GameManager.Instance.GetComponent<ChangeSceneButton>().Mode_Acade_Button();
                return;
            }
            else
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();

                GameManager.Instance.arcadeMapNum = arcadeIndex;
                arcadeBackgroundImage.sprite = ArcadeMaps[arcadeIndex];
            }
        }
    }
    /// <summary>
    /// arcadeMapNum lives on the persistent GameManager, so this pick outlasts the menu scene until
    /// the next menu Start sets it to -1.
    /// </summary>
    public void SelectMapNum13()
    {
        arcadeIndex = 13;

        if (arcadeIndex <= PlayerPrefs.GetInt("LockArcade"))
        {
            StageName.text = "Stage " + (arcadeIndex + 1).ToString();

            if (GameManager.Instance.arcadeMapNum == arcadeIndex)
            {
                GameManager.Instance.GetComponent<ChangeSceneButton>().Mode_Acade_Button();
                return;
            }
            else
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();

                GameManager.Instance.arcadeMapNum = arcadeIndex;
                arcadeBackgroundImage.sprite = ArcadeMaps[arcadeIndex];
            }
        }
    }
    /// <summary>
    /// Because the test uses &lt;=, LockArcade 14 is the smallest value that opens this stage.
    /// </summary>
    public void SelectMapNum14()
    {
        arcadeIndex = 14;

        if (arcadeIndex <= PlayerPrefs.GetInt("LockArcade"))
        {
            StageName.text = "Stage " + (arcadeIndex + 1).ToString();

            if (GameManager.Instance.arcadeMapNum == arcadeIndex)
            {
                GameManager.Instance.GetComponent<ChangeSceneButton>().Mode_Acade_Button();
                return;
            }
            else
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();

                GameManager.Instance.arcadeMapNum = arcadeIndex;
                arcadeBackgroundImage.sprite = ArcadeMaps[arcadeIndex];
            }
        }
    }
    /// <summary>
    /// arcadeIndex is read only inside these select methods, so a locked tap here changes nothing
    /// visible.
    /// </summary>
    public void SelectMapNum15()
    {
        arcadeIndex = 15;

        if (arcadeIndex <= PlayerPrefs.GetInt("LockArcade"))
        {
            StageName.text = "Stage " + (arcadeIndex + 1).ToString();

            if (GameManager.Instance.arcadeMapNum == arcadeIndex)
            {
                GameManager.Instance.GetComponent<ChangeSceneButton>().Mode_Acade_Button();
                return;
            }
            else
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();

                GameManager.Instance.arcadeMapNum = arcadeIndex;
                arcadeBackgroundImage.sprite = ArcadeMaps[arcadeIndex];
            }
        }
    }
    /// <summary>
    /// Label Stage 17; needs LockArcade 16 or more and ArcadeMaps[16].
    /// </summary>
    public void SelectMapNum16()
    {
        arcadeIndex = 16;

        if (arcadeIndex <= PlayerPrefs.GetInt("LockArcade"))
        {
            StageName.text = "Stage " + (arcadeIndex + 1).ToString();

            if (GameManager.Instance.arcadeMapNum == arcadeIndex)
            {
                GameManager.Instance.GetComponent<ChangeSceneButton>().Mode_Acade_Button();
                return;
            }
            else
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();

                GameManager.Instance.arcadeMapNum = arcadeIndex;
                arcadeBackgroundImage.sprite = ArcadeMaps[arcadeIndex];
            }
        }
    }
    /// <summary>
    /// Only a stored arcadeMapNum of 17 launches from here; a pick held for another stage is
    /// replaced instead.
    /// </summary>
    public void SelectMapNum17()
    {
        arcadeIndex = 17;

        if (arcadeIndex <= PlayerPrefs.GetInt("LockArcade"))
        {
            StageName.text = "Stage " + (arcadeIndex + 1).ToString();

            if (GameManager.Instance.arcadeMapNum == arcadeIndex)
            {
                GameManager.Instance.GetComponent<ChangeSceneButton>().Mode_Acade_Button();
                return;
            }
            else
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();

                GameManager.Instance.arcadeMapNum = arcadeIndex;
                arcadeBackgroundImage.sprite = ArcadeMaps[arcadeIndex];
            }
        }
    }
    /// <summary>
    /// Label Stage 19; the background needs ArcadeMaps to hold nineteen entries.
    /// </summary>
    public void SelectMapNum18()
    {
        arcadeIndex = 18;

        if (arcadeIndex <= PlayerPrefs.GetInt("LockArcade"))
        {
            StageName.text = "Stage " + (arcadeIndex + 1).ToString();

            if (GameManager.Instance.arcadeMapNum == arcadeIndex)
            {
                GameManager.Instance.GetComponent<ChangeSceneButton>().Mode_Acade_Button();
                return;
            }
            else
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();

                GameManager.Instance.arcadeMapNum = arcadeIndex;
                arcadeBackgroundImage.sprite = ArcadeMaps[arcadeIndex];
            }
        }
    }
    /// <summary>
    /// Highest index among the select methods: label Stage 20, needs LockArcade 19 or more and
    /// ArcadeMaps[19].
    /// </summary>
    public void SelectMapNum19()
    {
        arcadeIndex = 19;

        if (arcadeIndex <= PlayerPrefs.GetInt("LockArcade"))
        {
            StageName.text = "Stage " + (arcadeIndex + 1).ToString();

            if (GameManager.Instance.arcadeMapNum == arcadeIndex)
            {
                GameManager.Instance.GetComponent<ChangeSceneButton>().Mode_Acade_Button();
                return;
            }
            else
            {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
                GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
                GameManager.Instance.SFX.start();
                GameManager.Instance.SFX.release();

                GameManager.Instance.arcadeMapNum = arcadeIndex;
                arcadeBackgroundImage.sprite = ArcadeMaps[arcadeIndex];
            }
        }
    }
}
