/*
 * Button handlers that move between scenes through the shared state on GameManager.Instance. Each
 * one stops or swaps the FMOD background music, plays a one-shot button sound, clears a zero time
 * scale, starts the fade and loads a scene by name. The mode buttons go through ToGameplay and
 * then store the chosen mode, and the arcade buttons step arcadeMapNum through the maps. The Play
 * Games section signs the user in on demand, then posts saved records or opens the leaderboard or
 * achievement views. Other scripts reach these handlers through this component on the GameManager
 * object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using FMODUnity;

public class ChangeSceneButton : MonoBehaviour
{
    #region Change_Scene
    /// <summary>
    /// Numbering starts at 1, so ACADE, TIMELESS and CHALLENGE are stored in GameManager.mode as 1,
    /// 2 and 3.
    /// </summary>
    enum MODE
    {
        ACADE = 1,
        TIMELESS,
        CHALLENGE
    };

    // タイトルシーンに遷移
    public void ToTitle()
    {
        // The music event is stopped with a fade-out and then released, so FMOD frees it once the
        // fade ends; its handle is not used again here.
        GameManager.Instance.BGM.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        GameManager.Instance.BGM.release();
        // One-shot pattern: create, apply the saved SFX volume, start, and release at once; FMOD
        // keeps playing a released instance until it finishes and then frees it.
        GameManager.Instance.SFX = RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
        GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
        GameManager.Instance.SFX.start();
        GameManager.Instance.SFX.release();

        // Time.timeScale carries across scene loads, so a paused game at scale 0 would open the
        // next scene frozen; it is set back to 1 first.
        if (Time.timeScale == 0.0f)
        {
            Time.timeScale = 1.0f;
        }
        // BeginFade(-1) is called on the Fading component of the GameManager object just before
        // the load.
        GameManager.Instance.GetComponent<Fading>().BeginFade(-1);
        SceneManager.LoadScene("Title0");
    }

    // ゲーム画面へ（ボタンクリック時にステージ選択を挟むのでAwake()では記述できなかった）
    public void ToGameplay()
    {
        // This route plays no button sound itself; the mode and arcade handlers play theirs before
        // calling it.
        GameManager.Instance.BGM.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        GameManager.Instance.BGM.release();
        if (Time.timeScale == 0.0f) 
        {
            Time.timeScale = 1.0f;
        }
        GameManager.Instance.GetComponent<Fading>().BeginFade(-1);
        SceneManager.LoadScene("Gameplay");
    }

    // メニュー画面へ
    public void ToMenu()
    {
        GameManager.Instance.BGM.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        GameManager.Instance.BGM.release();
        // Unlike the other routes, this one restarts the music: the old event is released and a
        // new MainBGM instance is started and stored, so later handlers stop that one.
        GameManager.Instance.BGM = RuntimeManager.CreateInstance(GameManager.Instance.MainBGM);
        GameManager.Instance.BGM.start();
        GameManager.Instance.SFX = RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
        GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
        GameManager.Instance.SFX.start();
        GameManager.Instance.SFX.release();

        // Both counters are reset here, so a run started from the menu begins from these values
        // and not from the last session's.
        GameManager.Instance.level = 1;
        if (Time.timeScale == 0.0f)
        {
            Time.timeScale = 1.0f;
        }
        GameManager.Instance.GetComponent<Fading>().BeginFade(-1);
        GameManager.Instance.arcadeMapNum = -1;
        SceneManager.LoadScene("Menu");
    }

    // メニュー画面へ行くボタンのみサウンドの指定が違うので別メソッド
    public void ToMenuContinueSound()
    {
        // GameManager.Instance.BGM is left untouched, so the current music keeps playing into the
        // menu; level is reset, but arcadeMapNum is not.
        GameManager.Instance.SFX = RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
        GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
        GameManager.Instance.SFX.start();
        GameManager.Instance.SFX.release();

        GameManager.Instance.level = 1;
        if (Time.timeScale == 0.0f)
        {
            Time.timeScale = 1.0f;
        }
        GameManager.Instance.GetComponent<Fading>().BeginFade(-1);
        SceneManager.LoadScene("Menu");
    }


    // ショップに行く
    public void ToShop()
    {
        GameManager.Instance.SFX = RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
        GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
        GameManager.Instance.SFX.start();
        GameManager.Instance.SFX.release();
        if (Time.timeScale == 0.0f)
        {
            Time.timeScale = 1.0f;
        }
        GameManager.Instance.GetComponent<Fading>().BeginFade(-1);
        SceneManager.LoadScene("Shop");
    }

    // オプション画面に行く
    public void ToOption()
    {
        GameManager.Instance.SFX = RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
        GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
        GameManager.Instance.SFX.start();
        GameManager.Instance.SFX.release();
        if (Time.timeScale == 0.0f)
        {
            Time.timeScale = 1.0f;
        }
        GameManager.Instance.GetComponent<Fading>().BeginFade(-1);
        SceneManager.LoadScene("Option");
    }

    public void ToMusicSelect()
    {
        GameManager.Instance.SFX = RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
        GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
        GameManager.Instance.SFX.start();
        GameManager.Instance.SFX.release();
        if (Time.timeScale == 0.0f)
        {
            Time.timeScale = 1.0f;
        }
        GameManager.Instance.GetComponent<Fading> ().BeginFade (-1);
        SceneManager.LoadScene("MusicSelect");
    }

    // 3モード試験実装（メニュー画面にボタンを配置済み）
    public void Mode_Acade_Button()
    {
        // The music is faded out first; ToGameplay then stops it again and releases it.
        GameManager.Instance.BGM.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        GameManager.Instance.SFX = RuntimeManager.CreateInstance(GameManager.Instance.ModeSelectButtonSound);
        GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
        GameManager.Instance.SFX.start();
        GameManager.Instance.SFX.release();
        // A single-scene LoadScene only switches at the end of the frame, so the mode assigned
        // after this call is already set when the Gameplay scene's scripts start.
        ToGameplay();
        GameManager.Instance.mode = (int)MODE.ACADE; //from enum
    }

    public void Mode_TimeLess_Button()
    {
        GameManager.Instance.BGM.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        GameManager.Instance.SFX = RuntimeManager.CreateInstance(GameManager.Instance.ModeSelectButtonSound);
        GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
        GameManager.Instance.SFX.start();
        GameManager.Instance.SFX.release();
        ToGameplay();
        GameManager.Instance.mode = (int)MODE.TIMELESS; //from enum
    }

    public void Mode_Challenge_Button()
    {
        GameManager.Instance.BGM.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        GameManager.Instance.SFX = RuntimeManager.CreateInstance(GameManager.Instance.ModeSelectButtonSound);
        GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
        GameManager.Instance.SFX.start();
        GameManager.Instance.SFX.release();
        ToGameplay();
        GameManager.Instance.mode = (int)MODE.CHALLENGE; //from enum
    }
    // AcadeModeクリア時の処理
    public void AcadeMode_Next_Button()
    {
        GameManager.Instance.SFX = RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
        GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
        GameManager.Instance.SFX.start();
        GameManager.Instance.SFX.release();
        // For example, finishing map 5 loads Gameplay and moves arcadeMapNum to 6, while at 19 or
        // above the run ends in ToMenu, which itself sets arcadeMapNum to -1.
        if (GameManager.Instance.arcadeMapNum >= 19)
        {
            GameManager.Instance.arcadeMapNum = 0;
            ToMenu();
        }
        else
        {
            ToGameplay();
            GameManager.Instance.mode = (int)MODE.ACADE; //from enum
            GameManager.Instance.arcadeMapNum += 1;

        }
    }

    public void AcadeMode_ReGame()
    {
        // The immediate stop cuts the music with no fade before the restart; mode and arcadeMapNum
        // are left as they are, so the same mode and map load again.
        GameManager.Instance.BGM.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
        GameManager.Instance.SFX = RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
        GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
        GameManager.Instance.SFX.start();
        GameManager.Instance.SFX.release();
        ToGameplay();
    }

    #endregion

    // 著作権ページ
    public void ToCopyright()
    {
        GameManager.Instance.SFX = RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
        GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
        GameManager.Instance.SFX.start();
        GameManager.Instance.SFX.release();
        if (Time.timeScale == 0.0f)
        {
            Time.timeScale = 1.0f;
        }
        GameManager.Instance.GetComponent<Fading>().BeginFade(-1);
        SceneManager.LoadScene("Copyright");
    }

    #region  Play_Service

    public void ShowLeaderboardUI()
    {
        // Sign-in runs asynchronously. On success its callback runs this again, so the reports
        // below wait for it.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    ShowLeaderboardUI();
                }
            });
            return;
        }

        // PlayerPrefs returns 0 for a missing key, so a record that was never saved is posted as
        // 0; the null callback means the outcome of each report is ignored.
        PlayGamesPlatform.Instance.ReportScore(
        PlayerPrefs.GetInt("Acade_ClearNum"),
        "YOUR_ACADE_LEADERBOARD_ID",
        null);

        // The Timeless time is a float that the cast to long truncates, so 123.9 is posted as 123.
        PlayGamesPlatform.Instance.ReportScore(
        (long)PlayerPrefs.GetFloat("Timeless_HighestTime"),
        "YOUR_TIMELESS_LEADERBOARD_ID",
        null);

        PlayGamesPlatform.Instance.ReportScore(
        PlayerPrefs.GetInt("Challenge_HighestCombo"),
        "YOUR_CHALLENGE_LEADERBOARD_ID",
        null);

        PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }

    public void ShowAchievementUI()
    {
        // If sign-in fails, the callback does nothing and no view opens; a user who is already
        // signed in gets the view directly.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Social.ShowAchievementsUI();
                }
            });
            return;
        }

        Social.ShowAchievementsUI();
    }
    #endregion
    
    public void QuitGame() {
        // Application.Quit has no effect when running inside the Unity editor.
        Application.Quit();
    }
}
