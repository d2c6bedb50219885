/*
 * Pins the thresholds behind the play-through tests: ranks and result sounds, shop prices, stage
 * unlocks, speed tiers, combo colours, music changes, weather, box events and fever. Most cases
 * push a value straight into the game, either through a public field or a private one set by
 * reflection, then let a frame or a short wait pass before reading the outcome. The helpers below
 * supply the three-miss game over, the result sound and a distance between positions.
 */
using FMOD.Studio;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and thresholds that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Arcade and Timeless start with three lives, so three wall touches end the round; the last
    /// wait gives the result panel time to appear.
    /// </summary>
    static void LoseAllLives() => Run("touch wall", "wait 0.1", "touch wall", "wait 0.1", "touch wall", "wait 1.8");

    /// <summary>
    /// Reads the private result sound through reflection.
    /// </summary>
    static EventInstance ResultSound(GameControll game) => (EventInstance)Field(game, "GameResultSound").GetValue(game);

    static float Distance(Vector3 a, Vector3 b)
    {
        Vector3 d = a - b;
        // Straight-line distance between two positions, used to measure how far the character
        // moved in one step.
        return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }

    [Theory]
    [InlineData(0, "rankS", "event:/SFX/Perfect")]
    [InlineData(2, "rankB", "event:/SFX/Good")]
    public void Arcade_clear_ranks_by_misses(int misses, string rank, string sound)
    {
        // With no misses the clear is rank S with Perfect; with two it is rank B with Good.
        Arcade(0);
        for (int i = 0; i < misses; i++) Run("touch wall", "wait 0.1");
        for (int i = 0; i < 20 && !Find<StageLoop>().arcadeClear; i++) Hit();
        Run("wait 1.8");
        GameControll game = Find<GameControll>();
        Assert.Equal(rank, game.ClearRank.sprite.name);
        Assert.Equal(sound, ResultSound(game).Path);
    }

    [Theory]
    [InlineData(59f, "rankF", "event:/SFX/GameOver")]
    [InlineData(60f, "rankD", "event:/SFX/Good")]
    [InlineData(180f, "rankB", "event:/SFX/Great")]
    [InlineData(240f, "rankA", "event:/SFX/Great")]
    [InlineData(300f, "rankS", "event:/SFX/Perfect")]
    public void Timeless_game_over_ranks_by_time(float seconds, string rank, string sound)
    {
        Mode("TimeLess");
        GameControll game = Find<GameControll>();
        // Sets the private play time directly so the rank can be read without waiting minutes.
        Field(game, "playTime").SetValue(game, seconds);
        LoseAllLives();
        Assert.Equal(rank, game.GameOverRank.sprite.name);
        Assert.Equal(sound, ResultSound(game).Path);
    }

    [Theory]
    [InlineData(50, "rankD", "event:/SFX/Good")]
    [InlineData(100, "rankC", "event:/SFX/Good")]
    [InlineData(200, "rankB", "event:/SFX/Great")]
    [InlineData(300, "rankA", "event:/SFX/Great")]
    [InlineData(500, "rankS", "event:/SFX/Perfect")]
    public void Challenge_game_over_ranks_by_max_combo(int maxCombo, string rank, string sound)
    {
        Mode("Challenge");
        // Sets the best combo of the round before the single miss ends it, and that value is also
        // saved as the best.
        Character.maxcombo = maxCombo;
        Run("touch wall", "wait 1.8");
        GameControll game = Find<GameControll>();
        Assert.Equal(rank, game.GameOverRank.sprite.name);
        Assert.Equal(sound, ResultSound(game).Path);
        Assert.Equal(maxCombo, PlayerPrefs.GetInt("Challenge_HighestCombo"));
    }

    [Theory]
    [InlineData("ShopCharaters.SelectCharacter1", "SoldCharacter1", 200, false)]
    [InlineData("ShopTailEffects.ShopTailEffect1", "SoldTail1", 1000, false)]
    [InlineData("ShopTailEffects.ShopTailEffect1", "SoldTail1", 1001, true)]
    [InlineData("ShopHitEffects.SelectHitEffect6", "SoldHitEffect6", 1500, false)]
    [InlineData("ShopHitEffects.SelectHitEffect6", "SoldHitEffect6", 1501, true)]
    public void Shop_buys_only_when_the_points_are_above_the_price(string button, string sold, int points, bool bought)
    {
        // The points must be above the price: 1000 does not buy a 1000 tail and 1001 does, leaving
        // 1001 - 1000 = 1; character 1 at 200 fails with exactly 200.
        PlayerPrefs.SetInt("ComboPoint", points);
        ToMenu();
        Run("click ChangeSceneButton.ToShop", "wait 0", "click " + button);
        Assert.Equal(bought ? 1 : 0, PlayerPrefs.GetInt(sold));
        Assert.Equal(bought ? 1 : points, PlayerPrefs.GetInt("ComboPoint"));
        Assert.Equal(bought ? "event:/SFX/Purchase" : "event:/SFX/FailPurchase", GameManager.Instance.SFX.Path);
    }

    [Theory]
    [InlineData(0, 1, false)]
    [InlineData(1, 1, true)]
    [InlineData(18, 19, false)]
    [InlineData(19, 19, true)]
    public void A_stage_is_open_up_to_the_unlocked_index(int unlocked, int stage, bool open)
    {
        // Stages up to the unlocked index are open; buttons and stage names count from 1, so stage
        // 19 is StageButton20 and Stage 20.
        PlayerPrefs.SetInt("LockArcade", unlocked);
        ToMenu();
        Run("click MenuController.ArcadeSelectPanelShow", "click MenuController.SelectMapNum" + stage);
        Assert.Equal(open ? "map" + stage : "lock", Sprite("StageButton" + (stage + 1)));
        Assert.Equal(open ? "Stage " + (stage + 1) : "", Text("StageName"));
    }

    [Theory]
    [InlineData("Arcade", 0, 29, 4.5f)]
    [InlineData("Arcade", 0, 60, 5.3f)]
    [InlineData("Arcade", 0, 500, 6.5f)]
    [InlineData("Arcade", 19, 500, 7.3f)]
    [InlineData("TimeLess", 0, 70, 5.6f)]
    [InlineData("TimeLess", 0, 700, 8.0f)]
    [InlineData("Challenge", 0, 0, 5.2f)]
    public void Speed_tiers_follow_the_max_combo(string mode, int stage, int maxCombo, float speed)
    {
        // Unlocks the stage so Arcade can choose it; the setting does no harm in the other modes.
        PlayerPrefs.SetInt("LockArcade", stage);
        if (mode == "Arcade") Arcade(stage);
        else Mode(mode);
        Character.maxcombo = maxCombo;
        Run("wait 0");
        // One frame after setting the best combo, the speed matches its tier, e.g. arcade stage 0
        // goes from 4.5 at 29 to 5.3 at 60 and 6.5 at 500.
        Assert.Equal(speed, Character.speed, 3);
    }

    [Theory]
    [InlineData(9, 1f, 1f, 1f, 90)]
    [InlineData(10, 220f / 255f, 1f, 0f, 100)]
    [InlineData(30, 0f, 1f, 55f / 255f, 100)]
    [InlineData(51, 0f, 10f / 255f, 1f, 90)]
    [InlineData(70, 167f / 255f, 0f, 1f, 100)]
    [InlineData(101, 1f, 0f, 181f / 255f, 90)]
    [InlineData(120, 255f, 0f, 0f, 100)]
    public void The_combo_label_colour_and_size_follow_the_combo(int combo, float r, float g, float b, int size)
    {
        Arcade(0);
        // Sets the combo directly; one frame later the label shows its text, colour and size for
        // that combo.
        Character.combo = combo;
        Run("wait 0");
        GameControll game = Find<GameControll>();
        Assert.Equal(combo + " Combo!", game.comboLabel.text);
        Assert.Equal(r, game.comboLabel.color.r, 3);
        Assert.Equal(g, game.comboLabel.color.g, 3);
        Assert.Equal(b, game.comboLabel.color.b, 3);
        Assert.Equal(size, game.comboLabel.fontSize);
    }

    [Fact]
    public void The_music_changes_at_100_and_200_combo_and_goes_back_only_at_zero()
    {
        Arcade(0);
        EventInstance music = GameManager.Instance.BGM;
        // Rising to 100 gives 1 and dropping to 99 keeps it; 200 gives 2, then 150 gives 1, and
        // only 0 brings it back to 0.
        foreach ((int combo, float change) in new[] { (100, 1f), (99, 1f), (200, 2f), (150, 1f), (0, 0f) })
        {
            Character.combo = combo;
            Run("wait 0");
            Assert.Equal(change, music.Parameters["Change"]);
        }
    }

    [Fact]
    public void First_launch_defaults_are_given_on_the_first_launch_only()
    {
        ToMenu();
        // Changes a volume, then launches again in the same folder: the launch count rises to 2
        // and the saved 0.3 is kept and applied, not reset to the default.
        Run("click ChangeSceneButton.ToOption", "wait 0", "slider BGMSlider 0.3", "wait 0.2");
        Commands.Start();
        Run("wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("GamePlayNum"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("BGMVolume"));
        Assert.Equal(0.3f, GameManager.Instance.BGM.Volume);
    }

    [Fact]
    public void A_lost_round_stops_the_character_shows_the_fail_panel_and_unlocks_nothing()
    {
        PlayerPrefs.SetInt("LockArcade", 19);
        Arcade(19);
        LoseAllLives();
        Assert.NotNull(Named("FailGUI"));
        // After a lost round the character sprite stops turning, the last stage stays the highest
        // unlocked and its achievement is not granted.
        Assert.Equal(0f, Named("CharacterSprite").GetComponent<CharacterRotation>().rotate);
        Assert.Equal(19, PlayerPrefs.GetInt("LockArcade"));
        Assert.DoesNotContain("YOUR_ACHIEVEMENT_ID_11", PlayGamesPlatform.Instance.Achievements.Keys);

        // Replay restarts the same stage with the fail panel gone.
        Run("click ChangeSceneButton.AcadeMode_ReGame", "wait 0");
        Assert.Equal("Stage 20", Text("Level"));
        Assert.Null(Named("FailGUI"));
    }

    [Fact]
    public void The_final_stage_has_its_own_texts_and_counts_down_the_last_ten_boxes()
    {
        PlayerPrefs.SetInt("LockArcade", 19);
        ToMenu();
        // The final stage shows its own texts before and after the start tap, and the count of
        // boxes left appears only after eight hits, showing 10.
        Run("click MenuController.SelectMapNum19", "click MenuController.SelectMapNum19", "wait 0");
        Assert.Equal("F i n a l\nS t a g e", Text("Ready"));
        Assert.Equal("Thank you for Playing", Text("Mode"));
        Run("wait 0.6", "tap");
        Assert.Equal("<color=#FFFFFF>Good Luck</color>", Text("Ready"));
        Assert.Null(Named("CountLeftBox"));
        Hit(8);
        Assert.Equal("10", Text("CountLeftBox"));
    }

    [Theory]
    [InlineData(WeatherState.Idle, 4.5f, true, false)]
    [InlineData(WeatherState.Snow, 4.5f, false, false)]
    [InlineData(WeatherState.Rain, 3.6f, true, false)]
    [InlineData(WeatherState.Fog, 4.5f, true, true)]
    [InlineData(WeatherState.Wind, 5.5f, true, false)]
    public void Weather_stops_the_box_changes_the_speed_or_fades_the_character(WeatherState weather, float speed, bool boxTurns, bool fades)
    {
        // Arcade has no weather of its own, so the state set here stays.
        Arcade(0);
        // Sets the weather, then measures one step of movement; the test takes one step as 1/60 s,
        // so a speed of 4.5 is 0.075 units per step.
        Find<GameControll>().weatherState = weather;
        Run("wait 1");
        Vector3 at = Named("Character").transform.position;
        // Snow holds the box still, rain slows the character to 3.6, wind speeds it to 5.5, and
        // fog fades the character sprite.
        float turn = Box.transform.eulerAngles.z;
        Run("wait 0");
        Assert.Equal(speed / 60, Distance(at, Named("Character").transform.position), 3);
        Assert.Equal(boxTurns, turn != Box.transform.eulerAngles.z);
        Assert.Equal(fades, Named("CharacterSprite").GetComponent<SpriteRenderer>().color.a < 1);
    }

    [Theory]
    [InlineData(2, 2, -80f)]
    [InlineData(2, 3, -160f)]
    [InlineData(3, 2, 0f)]
    [InlineData(3, 4, 60f)]
    [InlineData(4, 1, 90f)]
    public void Box_events_change_the_spin_at_their_combos(int stage, int hits, float rotatespeed)
    {
        // Each case plays one stage and reads the box's spin after a given number of hits, e.g.
        // stage 2 gives -80 after two hits and -160 after three.
        PlayerPrefs.SetInt("LockArcade", stage);
        Arcade(stage);
        Hit(hits);
        Run("wait 0.1");
        Assert.Equal(rotatespeed, Box.rotatespeed, 3);
    }

    [Fact]
    public void Box_events_shake_and_scale_the_box_and_show_its_afterimage()
    {
        PlayerPrefs.SetInt("LockArcade", 4);
        Arcade(0);
        // Moves the box's parent to x = 1; a box kept near world x = 0 then sits near local x =
        // -1, and its shake keeps it off exactly -1.
        Named("Stage Loop").transform.position = new Vector3(1, 0, 0);
        Hit(3);
        Hit();
        Run("wait 0.1");
        Assert.NotEqual(-1f, Box.transform.localPosition.x);
        Assert.InRange(Box.transform.position.x, -0.1f, 0.1f);
        // The fifth hit shrinks the box to about 0.85 within a second.
        Hit();
        Run("wait 1");
        Assert.InRange(Box.transform.localScale.x, 0.83f, 0.87f);

        // Back to the menu to play stage 4, where two hits show an afterimage that is gone 1.2 s
        // later.
        Run("key Escape", "click MenuController.SelectMapNum4", "click MenuController.SelectMapNum4", "wait 0.6", "tap");
        Assert.Null(Named("AfterImage"));
        Hit(2);
        Run("wait 0.1");
        Assert.NotNull(Named("AfterImage"));
        Run("wait 1.2");
        Assert.Null(Named("AfterImage"));
    }

    [Fact]
    public void Fever_comes_at_every_fever_combo_outside_arcade()
    {
        Mode("TimeLess");
        // Ten hits outside arcade bring fever: faster music, the fever slider in place of the box
        // hp slider, and a step longer than 4.8 / 60 = 0.08 units.
        Hit(10);
        Run("wait 1");
        Vector3 at = Named("Character").transform.position;
        Run("wait 0");
        Assert.True(Character.b_fever);
        Assert.Equal(1.1f, GameManager.Instance.BGM.Pitch);
        Assert.NotNull(Named("Fever"));
        Assert.NotNull(Named("FeverSlider"));
        Assert.Null(Named("BoxHPSlider"));
        Assert.True(Distance(at, Named("Character").transform.position) > 4.8f / 60);

        // A new launch in arcade mode gets no fever from the same ten hits.
        Commands.Start();
        Arcade(0);
        Hit(10);
        Assert.False(Character.b_fever);
    }

    [Fact]
    public void The_menu_button_restarts_the_music_the_other_keeps_it_and_back_and_quit_work()
    {
        ToMenu();
        EventInstance music = GameManager.Instance.BGM;
        // The continue-sound button keeps the same music event playing, while the menu button
        // stops it and starts the Main music again.
        Run("click ChangeSceneButton.ToMenuContinueSound");
        Assert.Equal(music, GameManager.Instance.BGM);
        Assert.True(music.Playing);
        Run("click ChangeSceneButton.ToMenu");
        Assert.False(music.Playing);
        Assert.Equal("event:/BGM/Main", GameManager.Instance.BGM.Path);
        Assert.True(GameManager.Instance.BGM.Playing);

        // Escape during a round goes back to the menu, and the quit button quits.
        Run("click MenuController.SelectMapNum0", "click MenuController.SelectMapNum0", "wait 0.1", "key Escape");
        Assert.Equal("Menu", Engine.SceneName);
        Run("click ChangeSceneButton.QuitGame");
        Assert.True(Engine.Quitting);
    }
}
