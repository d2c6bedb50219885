/*
 * Drives the game as a player would: each test issues text commands (waits, taps, touches, clicks,
 * keys, slider moves) through the shared helpers, then checks scenes, UI texts and sprites, saved
 * PlayerPrefs, FMOD events and Play Games scores and achievements. Every test starts from a fresh
 * engine at Title0 in its own temporary folder, and tests that call Commands.Start again reuse
 * that folder, so saved prefs carry over into the second launch. Some tests read or set private
 * game fields through the base class's Field helper to reach states that are slow to play into.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using FMOD.Studio;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job in shared/jobs.md, played from Title0 as a player would.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Scores and achievements as reported to the Play Games platform, keyed by their id strings;
    /// tests read them after a round or after the menu has reported stored bests.
    /// </summary>
    static IReadOnlyDictionary<string, long> Scores => PlayGamesPlatform.Instance.Scores;
    static IReadOnlyDictionary<string, double> Achievements => PlayGamesPlatform.Instance.Achievements;

    [Fact]
    public void Launch_gives_first_defaults_counts_launches_signs_in_and_quits_on_double_escape()
    {
        // Gives the first-launch defaults time to be written before they are read below.
        Run("wait 0.2");
        Assert.Equal(1, PlayerPrefs.GetInt("SoldCharacter0"));
        Assert.Equal(1, PlayerPrefs.GetInt("SoldTail0"));
        Assert.Equal(1, PlayerPrefs.GetInt("SoldHitEffect0"));
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("SFXVolume"));
        Assert.Equal(0.8f, GameManager.Instance.BGM.Volume);
        Assert.Contains(Engine.Prefs, p => p.Key == "LockArcade");
        Assert.Same(PlayGamesPlatform.Instance, Social.Active);
        Assert.True(Social.localUser.authenticated);

        // Going back to Title0 must keep the same GameManager, and only one must exist, so its
        // music and sound events live across scenes.
        GameManager first = GameManager.Instance;
        Run("click ChangeSceneButton.ToTitle", "wait 0");
        Assert.Same(first, GameManager.Instance);
        Assert.Single(Engine.FindAll<GameManager>());

        // Two Escapes with 0.5 s between them do not quit, but a third Escape straight after the
        // second does, so quitting needs two presses close together.
        Run("key Escape", "wait 0.5", "key Escape");
        Assert.False(Engine.Quitting);
        Run("key Escape");
        Assert.True(Engine.Quitting);

        // A second start in the same folder counts as a second launch, so GamePlayNum goes from 1
        // to 2.
        Commands.Start();
        Assert.Equal(2, PlayerPrefs.GetInt("GamePlayNum"));
    }

    [Fact]
    public void Title_animates_ignores_early_taps_then_fades_into_the_menu()
    {
        // Reads the title's moving parts part-way through its intro, so each one is still away
        // from its resting value or not yet fully visible.
        Run("wait 0.3");
        EventInstance title = GameManager.Instance.BGM;
        Assert.Equal("event:/BGM/Title", title.Path);
        Assert.True(title.Playing);
        float spin = Named("TitleCharacterSprite").transform.eulerAngles.z;
        Assert.NotEqual(0f, Named("TitleStage").transform.eulerAngles.z);
        Assert.NotEqual(0f, Named("TitleCharacter").transform.position.x);
        Assert.True(Named("TouchToStart").GetComponent<Text>().color.a < 1);
        Assert.True(Named("TitleFade").GetComponent<Image>().color.a < 1);

        // A tap 0.3 s in is ignored and the scene stays Title0, while the character sprite keeps
        // spinning; a tap 0.6 s in goes to the menu.
        Run("tap");
        Assert.Equal("Title0", Engine.SceneName);
        Assert.NotEqual(spin, Named("TitleCharacterSprite").transform.eulerAngles.z);
        Run("wait 0.3", "tap");
        Assert.Equal("Menu", Engine.SceneName);
        Assert.False(title.Playing);
        Assert.Equal("event:/BGM/Main", GameManager.Instance.BGM.Path);
        Assert.True(GameManager.Instance.BGM.Playing);
        Assert.Equal("event:/SFX/Button", GameManager.Instance.SFX.Path);
        Image fade = GameManager.Instance.GetComponent<Fading>().fadePanel;
        // One frame after the scene change the fade panel is almost opaque; 1.3 s later it is
        // clear.
        Run("wait 0");
        Assert.True(fade.color.a > 0.9f);
        Run("wait 1.3");
        Assert.Equal(0f, fade.color.a);
    }

    [Fact]
    public void Menu_opens_panels_ignores_locked_stages_and_starts_a_stage_on_the_second_tap()
    {
        // A combo point total saved before the menu opens must be the one the menu shows.
        PlayerPrefs.SetInt("ComboPoint", 42);
        ToMenu();
        Assert.Equal("42", Text("ComboPoint"));
        Assert.Equal("character0", Sprite("MenuCharacter"));
        float spin = Named("MenuCharacter").transform.eulerAngles.z;
        Assert.Contains("ACHIEVEMENT_ID_PLACEHOLDER_1", Achievements.Keys);

        EventInstance click = GameManager.Instance.SFX;
        // Any menu button plays a fresh click, so the SFX instance differs from the one saved
        // above.
        Run("click MenuController.GuideShow");
        Assert.NotNull(Named("Guide"));
        Assert.NotEqual(click, GameManager.Instance.SFX);
        Run("click MenuController.GuideQuit");
        Assert.Null(Named("Guide"));
        Assert.NotEqual(spin, Named("MenuCharacter").transform.eulerAngles.z);

        // With nothing unlocked, stage 0 shows its map and stage 1 shows the lock, and choosing a
        // locked stage leaves the name empty.
        Run("click MenuController.ArcadeSelectPanelShow");
        Assert.Equal("map0", Sprite("StageButton1"));
        Assert.Equal("lock", Sprite("StageButton2"));
        Run("click MenuController.SelectMapNum1");
        Assert.Equal("", Text("StageName"));
        // The first choice of an open stage only previews it and stays in the Menu scene; choosing
        // it again starts play even after the panel was closed in between, with mode 1 for arcade.
        Run("click MenuController.SelectMapNum0");
        Assert.Equal("Stage 1", Text("StageName"));
        Assert.Equal("map0", Sprite("ArcadeMapPreview"));
        Assert.Equal("Menu", Engine.SceneName);
        Run("click MenuController.ArcadeSelectPanelQuit");
        Assert.Null(Named("ArcadeSelectPanel"));
        Run("click MenuController.SelectMapNum0");
        Assert.Equal("Gameplay", Engine.SceneName);
        Assert.Equal(1, GameManager.Instance.mode);
    }

    [Fact]
    public void Arcade_round_scores_in_the_hit_window_misses_on_walls_clears_and_goes_on()
    {
        // Arcade(0) taps once more, so the clock is running when the checks start; the box starts
        // with 3 hp.
        Arcade(0);
        Assert.Equal("Stage 1", Text("Level"));
        Assert.Equal("Arcade Mode", Text("Mode"));
        Assert.Equal(3, Box.hp);

        Hit();
        Assert.Equal(1, Character.combo);
        Assert.Equal(2, Box.hp);
        Assert.Equal("event:/SFX/Hit", GameManager.Instance.SFX.Path);
        Assert.True(Camera.main.orthographicSize < 5);

        // A touch 0.25 s after its tap is not counted and leaves the combo at 1, while a touch
        // 0.15 s after its tap counts and brings it to 3.
        Run("tap", "wait 0.25", "touch box", "wait 0.1");
        Assert.Equal(1, Character.combo);
        Hit();
        Run("wait 0.1", "tap", "wait 0.15", "touch box");
        Assert.Equal(3, Character.combo);

        // Touching the wall clears the combo, costs one of the character's lives and shakes the
        // camera off z = -10, where it is back within a second.
        Run("touch wall");
        Assert.Equal(0, Character.combo);
        Assert.Equal(2, Character.hp);
        Assert.Equal("event:/SFX/Miss", GameManager.Instance.SFX.Path);
        Assert.NotEqual(-10f, Camera.main.transform.position.z, 3);
        Run("wait 1");
        Assert.Equal(-10f, Camera.main.transform.position.z, 3);

        // Hits until the stage reports a clear, capped at 20 so a broken rule fails the asserts
        // below instead of looping forever.
        for (int i = 0; i < 20 && !Find<StageLoop>().arcadeClear; i++) Hit();
        GameControll game = Find<GameControll>();
        // One miss in this round gives rank A and the Great result sound.
        Assert.Equal("rankA", game.ClearRank.sprite.name);
        Run("wait 1.8");
        Assert.NotNull(Named("ClearGUI"));
        Assert.Equal(Character.maxcombo.ToString(), Text("ClearMaxCombo"));
        Assert.Equal("3", Text("BreakBoxes"));
        // The result sound is a private field of the game controller, read through reflection.
        var sound = (EventInstance)Field(game, "GameResultSound").GetValue(game);
        Assert.Equal("event:/SFX/Great", sound.Path);
        Assert.True(sound.Playing);
        // The first clear counts one arcade clear, reports 1 to the leaderboard and unlocks stage
        // index 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Acade_ClearNum"));
        Assert.Equal(1, Scores["YOUR_LEADERBOARD_ID_01"]);
        Assert.Equal(1, PlayerPrefs.GetInt("LockArcade"));

        Run("click ChangeSceneButton.AcadeMode_Next_Button", "wait 0");
        Assert.Equal("Stage 2", Text("Level"));
    }

    [Fact]
    public void Timeless_round_draws_boxes_levels_up_brings_weather_and_lightning_and_keeps_the_best_time()
    {
        Mode("TimeLess");
        Assert.Equal("Timeless Mode", Text("Mode"));
        Assert.Equal("Lv.1", Text("Level"));
        // Each new box takes its base rotation from 60 or -70, and a box never has the same one as
        // the box before it.
        var speeds = new List<float> { Box.baserotation };
        for (int i = 0; i < 2; i++)
        {
            StageMove box = Box;
            while (Box == box) Hit();
            speeds.Add(Box.baserotation);
        }
        Assert.All(speeds, s => Assert.Contains(s, new[] { 60f, -70f }));
        Assert.NotEqual(speeds[0], speeds[1]);
        Assert.NotEqual(speeds[1], speeds[2]);

        // After 31 s the clock shows 31 and weather has started; at 61 s the level is 2 with a
        // lightning ghost, and at 121 s the level is 3.
        Run("wait 31");
        Assert.StartsWith("31:", Text("Time"));
        Assert.NotEqual(WeatherState.Idle, Find<GameControll>().weatherState);
        Assert.NotEqual("", Text("WeatherNoticeText"));
        Run("wait 30");
        Assert.Equal("Lv.2", Text("Level"));
        Assert.Equal("- Lightning -\nCharacter Ghost", Text("LightningNoticeText"));
        Assert.NotNull(Named("Ghost(Clone)"));
        Run("wait 60");
        Assert.Equal("Lv.3", Text("Level"));

        // Three misses end the round; the waits after the clock starts add to 31 + 30 + 60 = 121
        // s, plus 0.1 + 0.1 + 1.8 = 2 s for the misses, hence the range of 121 to 123 s.
        Run("touch wall", "wait 0.1", "touch wall", "wait 0.1", "touch wall", "wait 1.8");
        Assert.NotNull(Named("FailGUI"));
        Assert.Equal("rankC", Find<GameControll>().GameOverRank.sprite.name);
        float best = PlayerPrefs.GetFloat("Timeless_HighestTime");
        Assert.InRange(best, 121f, 123f);
        // The leaderboard gets the best time cut to whole seconds, e.g. 122.4 becomes 122.
        Assert.Equal((long)best, Scores["YOUR_LEADERBOARD_ID_02"]);

        Commands.Start();
        Mode("TimeLess");
        StageLoop loop = Find<StageLoop>();
        // Keeps only the first three entries of stageTips, and the boxes must still change within
        // 10 s each; running the loop as a task with a timeout turns a stuck draw into a failure
        // instead of a hang.
        loop.stageTips = loop.stageTips[..3];
        for (int i = 0; i < 2; i++)
        {
            StageMove box = Box;
            Assert.True(Task.Run(() => { while (Box == box) Hit(); }).Wait(TimeSpan.FromSeconds(10)));
        }
    }

    [Fact]
    public void Challenge_round_has_one_life_at_level_three_and_keeps_the_best_combo()
    {
        // Challenge starts at level 3 with one life, so a single wall touch ends it.
        Mode("Challenge");
        Assert.Equal("CHALLENGE", Text("Mode"));
        Assert.Equal("Lv.3", Text("Level"));
        Assert.NotNull(Named("Life1"));
        Assert.Null(Named("Life2"));

        // Three hits, then the miss, give rank F, and 3 is saved and reported as the best combo.
        Hit(3);
        Run("touch wall", "wait 1.8");
        Assert.NotNull(Named("FailGUI"));
        Assert.Equal("rankF", Find<GameControll>().GameOverRank.sprite.name);
        Assert.Equal(3, PlayerPrefs.GetInt("Challenge_HighestCombo"));
        Assert.Equal(3, Scores["YOUR_LEADERBOARD_ID_03"]);
    }

    [Fact]
    public void Every_round_shows_combo_lives_and_gauge_removes_ended_effects_and_counts_hits()
    {
        Arcade(0);
        // One frame in, the song title shows and a pointer has been spawned.
        Run("wait 0");
        Assert.NotEqual("", Text("SongTitle"));
        Assert.NotNull(Named("Pointer(Clone)"));

        Hit();
        GameControll game = Find<GameControll>();
        Assert.Equal("1 Combo!", Text("ComboLabel"));
        // At a combo of 1 the label has font size 90, and one hit on a 3 hp box puts the slider at
        // 100 / 3 ≈ 33.33.
        Assert.Equal(90, game.comboLabel.fontSize);
        Assert.Equal(33.33f, game.BoxHPSlider.value, 2);
        Assert.Contains("ACHIEVEMENT_COMBO_1_ID", Achievements.Keys);
        Assert.NotNull(Named("HitEffect0(Clone)"));
        // After 0.6 s both the hit effect and the pointer are gone.
        Run("wait 0.6");
        Assert.Null(Named("HitEffect0(Clone)"));
        Assert.Null(Named("Pointer(Clone)"));

        // Three hits in all give a hit count of 3 and break one box; the next box spins at 60 and
        // pops up in scale, settling back to 1 within 0.5 s.
        Hit(2);
        Assert.Equal(3, PlayerPrefs.GetInt("HitCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("BreakBoxCount"));
        Assert.Equal(60f, Box.rotatespeed);
        Assert.InRange(Box.transform.localScale.x, 1.01f, 1.29f);
        Run("wait 0.5");
        Assert.Equal(1f, Box.transform.localScale.x);

        // After one miss the life icons stop at Life2, and the music's Change parameter is back at
        // 0 with the combo cleared.
        Run("touch wall");
        Assert.NotNull(Named("Life2"));
        Assert.Null(Named("Life3"));
        Assert.Equal(0f, GameManager.Instance.BGM.Parameters["Change"]);
    }

    [Fact]
    public void Pause_stops_time_sound_and_taps_and_the_time_manager_stops_the_clock()
    {
        Mode("TimeLess");
        // Pausing sets the time scale to 0 and pauses both sound events; a tap and touch while
        // paused score nothing.
        Run("wait 0.4", "click Pause.PauseGame", "wait 0.1");
        Assert.NotNull(Named("PauseMenu"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(GameManager.Instance.BGM.Paused);
        Assert.True(GameManager.Instance.SFX.Paused);
        Run("tap", "touch box");
        Assert.Equal(0, Character.combo);

        Run("click Pause.PlayGame", "wait 0.1");
        Assert.Null(Named("PauseMenu"));
        Assert.False(GameManager.Instance.BGM.Paused);
        Hit();
        Assert.Equal(1, Character.combo);

        // The TimeManager's own pause freezes the clock text, and its play makes the clock move
        // again.
        Run("click TimeManager.PauseGame");
        string clock = Text("Time");
        Run("wait 0.5");
        Assert.Equal(clock, Text("Time"));
        Run("click TimeManager.PlayGame", "wait 0.5");
        Assert.NotEqual(clock, Text("Time"));
    }

    [Fact]
    public void Shop_switches_pages_buys_above_the_price_and_the_next_round_uses_the_equipped_item()
    {
        // With 250 points, character 1 priced at 200 can be bought, leaving 250 - 200 = 50, and
        // character 4 priced at 300 cannot.
        PlayerPrefs.SetInt("ComboPoint", 250);
        ToMenu();
        Run("click ChangeSceneButton.ToShop", "wait 1.1");
        Assert.Equal("Using", Text("CharacterPrice0"));
        Assert.Equal(new Color(1, 0, 0), Named("CharacterPrice0").GetComponent<Text>().color);
        Assert.Equal("200", Text("CharacterPrice1"));
        Assert.Equal("Combo Point : 250", Text("ComboPoint"));
        Assert.Equal(62, Find<EventSystem>().pixelDragThreshold);

        Run("click ShopCharaters.SelectCharacter4");
        Assert.Equal("event:/SFX/FailPurchase", GameManager.Instance.SFX.Path);
        Assert.Equal("300", Text("CharacterPrice4"));
        Run("click ShopCharaters.SelectCharacter1");
        Assert.Equal("Sold", Text("CharacterPrice1"));
        Assert.Equal(new Color(0, 0, 1), Named("CharacterPrice1").GetComponent<Text>().color);
        Assert.Equal(50, PlayerPrefs.GetInt("ComboPoint"));
        // Choosing a character already owned equips it: it shows Using, and the one used before
        // goes back to Sold.
        Run("click ShopCharaters.SelectCharacter1");
        Assert.Equal("Using", Text("CharacterPrice1"));
        Assert.Equal("Sold", Text("CharacterPrice0"));

        // Switching to the tail page shows only the tail slide and swaps the two page buttons'
        // sprites.
        Run("click ShopControll.ShopButtonTailEffect");
        Assert.NotNull(Named("TailSlide"));
        Assert.Null(Named("CharacterSlide"));
        Assert.Equal("tail_on", Sprite("TailEffectButton"));
        Assert.Equal("character_off", Sprite("CharacterButton"));
        Assert.Equal("Tail Effect", Text("ShopPage"));

        // Escape leaves the shop for the menu, and the next round draws the character just
        // equipped.
        Run("key Escape");
        Assert.Equal("Menu", Engine.SceneName);
        Run("click MenuController.SelectMapNum0", "click MenuController.SelectMapNum0", "wait 0");
        Assert.Equal("character1", Named("CharacterSprite").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void Options_show_save_and_apply_the_volumes_and_back_returns_to_the_menu()
    {
        ToMenu();
        Run("click ChangeSceneButton.ToOption", "wait 0");
        Assert.Equal(0.8f, Named("BGMSlider").GetComponent<Slider>().value);
        // Moving the sliders saves both volumes and applies the BGM volume at once; the SFX volume
        // is checked on the next scene's click sound.
        Run("slider BGMSlider 0.3", "slider SFXSlider 0.5", "wait 0.2");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("BGMVolume"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("SFXVolume"));
        Assert.Equal(0.3f, GameManager.Instance.BGM.Volume);
        Run("key Escape");
        Assert.Equal("Menu", Engine.SceneName);
        Assert.Equal(0.5f, GameManager.Instance.SFX.Volume);
    }

    [Theory]
    [InlineData("ToTitle", "Title0")]
    [InlineData("ToShop", "Shop")]
    [InlineData("ToOption", "Option")]
    [InlineData("ToMusicSelect", "MusicSelect")]
    [InlineData("ToCopyright", "Copyright")]
    [InlineData("ToMenuContinueSound", "Menu")]
    public void Navigation_buttons_open_their_scene_with_sound_fade_and_time_running(string button, string scene)
    {
        ToMenu();
        // Stopping time before the click shows that each navigation button sets the time scale
        // back to 1.
        Time.timeScale = 0;
        Run("click ChangeSceneButton." + button);
        Assert.Equal(scene, Engine.SceneName);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("event:/SFX/Button", GameManager.Instance.SFX.Path);
        Assert.True(GameManager.Instance.GetComponent<Fading>().fadePanel.color.a > 0.9f);
    }

    [Fact]
    public void Boards_report_the_stored_bests_and_show_boards_and_achievements()
    {
        PlayerPrefs.SetInt("Acade_ClearNum", 3);
        PlayerPrefs.SetFloat("Timeless_HighestTime", 75.9f);
        PlayerPrefs.SetInt("Challenge_HighestCombo", 42);
        ToMenu();
        // The board buttons print to the console, so output is captured here and the real writer
        // is restored in finally even when a click throws.
        TextWriter console = Console.Out;
        var shown = new StringWriter();
        Console.SetOut(shown);
        try
        {
            Run("click ChangeSceneButton.ShowLeaderboardUI", "click ChangeSceneButton.ShowAchievementUI");
        }
        finally
        {
            Console.SetOut(console);
        }
        // Stored bests are reported on opening the boards; the time 75.9 is reported as 75.
        Assert.Equal(3, Scores["YOUR_ACADE_LEADERBOARD_ID"]);
        Assert.Equal(75, Scores["YOUR_TIMELESS_LEADERBOARD_ID"]);
        Assert.Equal(42, Scores["YOUR_CHALLENGE_LEADERBOARD_ID"]);
        Assert.Contains("Play Games leaderboards:", shown.ToString());
        Assert.Contains("  YOUR_CHALLENGE_LEADERBOARD_ID 42", shown.ToString());
        Assert.Contains("  ACHIEVEMENT_ID_PLACEHOLDER_1 100%", shown.ToString());
    }

    [Fact]
    public void AudioManager_loops_one_of_its_clips()
    {
        Arcade(0);
        AudioManager audio = Find<AudioManager>();
        // The clip playing must be one of the manager's own clips, and it must loop.
        Assert.Contains(audio.bgmSound.clip, audio.bgm);
        Assert.True(audio.bgmSound.loop);
    }

    [Fact]
    public void StageCollider_spins_in_the_round_switches_speed_every_third_combo_and_leaves_at_its_hp()
    {
        ToMenu();
        // Starts stage 0 without the tap that starts the clock, so the hand-built collider can be
        // checked before play begins.
        Run("click MenuController.SelectMapNum0", "click MenuController.SelectMapNum0", "wait 0.6");
        StageCollider stage = new GameObject("StageCollider").AddComponent<StageCollider>();
        stage.chara = Character;
        stage.hp = 4;
        stage.rotatespeed = 30;
        stage.returnspeed = 90;
        Run("wait 0.1");
        // The collider does not turn until the first tap.
        Assert.Equal(0f, stage.transform.eulerAngles.z);

        Run("tap", "wait 0.1");
        Assert.NotEqual(0f, stage.transform.eulerAngles.z);
        // Its speed becomes the return speed of 90 after three combo hits, goes back to 30 on a
        // miss, and the fourth hit reaches its hp of 4 and destroys it, so the Unity object tests
        // as false.
        Hit(3);
        Assert.Equal(90f, stage.rotatespeed);
        Run("touch wall");
        Assert.Equal(30f, stage.rotatespeed);
        Hit();
        Assert.False(stage);
    }

    [Fact]
    public void TouchChangeImage_swaps_to_the_next_sprite()
    {
        ToMenu();
        // Touching the button swaps its sprite to the touched one.
        Run("click TouchChangeImage.ChangeImage");
        Assert.Equal("button_touched", Sprite("TouchButton"));
    }
}
