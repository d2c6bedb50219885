using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds each scene that the scripts load, with only the objects and fields that they look up or
/// use, wired as they expect. Art is a blank placeholder: a sprite or clip is just a name. Box hp,
/// speeds and counts are plain values of the example's choosing.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Title0", Title);
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("Gameplay", Gameplay);
        Engine.RegisterScene("Shop", Shop);
        Engine.RegisterScene("Option", Option);
        Engine.RegisterScene("MusicSelect", () => MainCamera());
        Engine.RegisterScene("Copyright", () => MainCamera());
    }

    static void Title()
    {
        GameObject manager = Make("GameManager");
        GameManager game = manager.AddComponent<GameManager>();
        game.Characters = Sprites("character", 20);
        game.TailEffects = Many(11, i => Effect("TailEffect" + i, true, 1).gameObject);
        game.HitEffects = Many(12, i => Effect("HitEffect" + i, false, 0.5f).gameObject);
        game.MainBGM = "event:/BGM/Main";
        game.DefaultButtonSound = "event:/SFX/Button";
        game.ModeSelectButtonSound = "event:/SFX/ModeSelect";
        manager.AddComponent<ChangeSceneButton>();
        // The fade panel is the manager's child, so it stays with it across scenes.
        manager.AddComponent<Fading>().fadePanel = Add<Image>("FadePanel", manager.transform);

        MainCamera();
        ToGameScene start = Add<ToGameScene>("ToGameScene");
        start.titlebgm = "event:/BGM/Title";
        start.mainbgm = game.MainBGM;

        TitleStageMove stage = Add<TitleStageMove>("TitleStage");
        stage.rotatespeed = 30;
        stage.accel = 5;
        stage.acceleration = 10;

        TitleMove character = Add<TitleMove>("TitleCharacter");
        character.speed = 3;
        character.acceleration = 5;
        GameObject look = Make("TitleCharacterSprite", character.transform);
        look.AddComponent<SpriteRenderer>().sprite = game.Characters[0];
        look.AddComponent<TitleCharacterRotation>().rotate = 180;
        Make("mid");

        Transparency blink = Add<Transparency>("TouchToStart");
        blink.text = blink.gameObject.AddComponent<Text>();
        blink.text.text = "Touch to Start";
        blink.transSize = 1;
        FadeInOut fade = Add<FadeInOut>("TitleFade");
        fade.fade = fade.gameObject.AddComponent<Image>();
    }

    static void Menu()
    {
        MainCamera();
        MenuController menu = Add<MenuController>("MenuController");
        menu.Guide = Make("Guide", null, false);
        Label("GuideText", menu.Guide.transform, "Tap as the character meets the box");
        menu.ArcadeSelectPanel = Make("ArcadeSelectPanel");
        Transform panel = menu.ArcadeSelectPanel.transform;
        menu.ArcadeSelectPanelBackground = Add<Image>("ArcadeMapPreview", panel).gameObject;
        menu.StageName = Label("StageName", panel);
        menu.ArcadeMaps = Sprites("map", 20);
        menu.ArcadeButtonImages = Many(20, i => Add<Image>("StageButton" + (i + 1), panel));
        menu.LockImage = new Sprite("lock");
        menu.CharaIamge = Add<Image>("MenuCharacter");
        menu.ComboPoint = Label("ComboPoint");
        menu.rotationSpeed = 90;

        TouchChangeImage button = Add<TouchChangeImage>("TouchButton");
        button.gameObject.AddComponent<Image>().sprite = new Sprite("button");
        button.NextSprite = new Sprite("button_touched");
    }

    static void Gameplay()
    {
        GameObject view = MainCamera();
        view.AddComponent<TimeManager>();
        CameraBeat beat = view.AddComponent<CameraBeat>();
        beat.basesize = beat.size = 5;
        beat.zoomsize = 4.8f;
        beat.beatsize = 6;
        view.AddComponent<CameraShake>();
        CameraChasing chasing = view.AddComponent<CameraChasing>();

        GameObject background = Make("Background_");
        background.AddComponent<SpriteRenderer>();
        RanBackground backgrounds = background.AddComponent<RanBackground>();
        backgrounds.timeless = Sprites("background", 20);

        StageLoop loop = Add<StageLoop>("Stage Loop");
        loop.stageTips = new[]
        {
            Box(3, 60),
            Box(4, -70, m => { m.a_ShakeBox = new[] { 1 }; m.a_Scale80per = new[] { 2 }; }),
            Box(4, 80, m => { m.a_AccelReverseRotate = new[] { 2 }; m.a_NoAccelHighSpeedRotate = new[] { 3 }; }),
            Box(5, 60, m => { m.a_Scale60per = new[] { 1 }; m.a_AccelStopRotate = new[] { 2 }; m.a_Scale100per = new[] { 3 }; m.a_AccelContinueRotate = new[] { 4 }; }),
            Box(5, -90, m => { m.a_NoAccelReverseRotate = new[] { 1 }; m.a_AccelHighSpeedRotate = new[] { 2 }; m.a_NoAccelStopRotate = new[] { 3 }; m.a_NoAccelContinueRotate = new[] { 4 }; }),
            Box(6, 100, m => m.b_afterImage = true),
        };
        // Three boxes a stage, twelve on the final one.
        loop.arcadeStageArray = Many(20, s => new ArcadeBoxArray { arcadeBoxTips = Many(s == 19 ? 12 : 3, b => loop.stageTips[(s + b) % 6]) });
        loop.scaleSpeed = 1;
        loop.CreateBoxSize = 1.3f;

        GameObject character = Make("Character");
        Move move = character.AddComponent<Move>();
        move.startrotate = 5;
        move.acceleration = 20;
        move.feverCombo = 10;
        move.feverTimer = 5;
        move.feverPlusSpeed = 0.5f;
        move.feverAutoPlusSpeed = 0.01f;
        move.transSpeed = 1;
        move.FeverStartSound = "event:/SFX/FeverStart";
        move.FeverEndSound = "event:/SFX/FeverEnd";
        move.stage = loop;
        move.background = backgrounds;
        move.miss_effect = Effect("MissEffect", false, 0.5f).gameObject;
        GameObject look = Make("CharacterSprite", character.transform);
        look.AddComponent<SpriteRenderer>();
        look.AddComponent<CharacterSprites>();
        look.AddComponent<CharacterRotation>().rotate = 360;
        chasing.player = character.transform;
        move.mid = Add<TargetMove>("mid").gameObject;

        GameControll game = Add<GameControll>("GameController");
        move.controller = game;
        game.chara = move;
        game.stage = loop;
        Transform hud = Make("HUD").transform;
        game.comboLabel = Label("ComboLabel", hud);
        game.Text_time = Label("Time", hud);
        game.Ready = Label("Ready", hud, "Ready");
        game.Boxhp = Label("BoxHP", hud);
        game.Text_mode = Label("Mode", hud);
        game.Level = Label("Level", hud);
        game.Fever = Label("Fever", hud, "FEVER!!");
        game.SongTitle = Label("SongTitle", hud);
        game.BreakBoxes = Label("BreakBoxes", hud);
        game.countLeftBoxText = Label("CountLeftBox", hud);
        game.BoxHPSlider = Add<Slider>("BoxHPSlider", hud);
        game.FeverSlider = Add<Slider>("FeverSlider", hud);
        game.lifePanel = Add<LifePanel>("LifePanel", hud);
        game.lifePanel.icons = Many(3, i => Add<Image>("Life" + (i + 1), game.lifePanel.transform).gameObject);
        game.weatherNotice = Notice("WeatherNotice", hud, 400);
        game.lightningNotice = Notice("LightningNotice", hud, 300);

        game.ClearGUI = Make("ClearGUI", hud, false);
        game.MaxCombo = Label("ClearMaxCombo", game.ClearGUI.transform);
        game.ResultTime = Label("ClearTime", game.ClearGUI.transform);
        game.ClearRank = Add<Image>("ClearRank", game.ClearGUI.transform);
        game.FailGUI = Make("FailGUI", hud, false);
        game.MaxCombo_f = Label("FailMaxCombo", game.FailGUI.transform);
        game.ResultTime_f = Label("FailTime", game.FailGUI.transform);
        game.GameOverRank = Add<Image>("FailRank", game.FailGUI.transform);
        game.BreakBoxesCountGUI = Make("BreakBoxesCount", game.FailGUI.transform);
        game.BreakBoxesCountText = Label("BreakBoxesCountText", game.BreakBoxesCountGUI.transform);
        game.ClearRankSprites = new[] { "rankS", "rankA", "rankB", "rankC", "rankD", "rankF" }.Select(n => new Sprite(n)).ToArray();

        game.comboOpacity = 1;
        game.transSize = 2;
        game.backgroundparti = Many(3, i => Effect("BackgroundParticle" + i, true, 5));
        game.weatherParticleArray = new[] { "Snow", "Rain", "Fog", "Wind" }.Select(n => Add<ParticleSystem>(n)).ToArray();
        game.InGameBGM = Many(14, i => "event:/BGM/Song" + i);
        game.PerfectSound = "event:/SFX/Perfect";
        game.GreatSound = "event:/SFX/Great";
        game.GoodSound = "event:/SFX/Good";
        game.GameOverSound = "event:/SFX/GameOver";
        game.ChallengeBgm = "event:/BGM/Challenge";
        game.LightningSound = "event:/SFX/Lightning";
        game.ThunderStrike = Effect("ThunderStrike", false, 0.5f);
        game.GhostDisappearEffect = Effect("GhostDisappear", false, 1);
        GameObject ghost = Make("Ghost");
        TitleMove ghostMove = ghost.AddComponent<TitleMove>();
        ghostMove.b_ghost = true;
        ghostMove.acceleration = 5;
        ghostMove.transSpeed = 1;
        Make("GhostSprite", ghost.transform).AddComponent<SpriteRenderer>();
        Engine.MakePrefab(ghost);
        game.Ghost = ghost;

        Pause pause = Add<Pause>("Pause");
        pause.PauseButtonSound = "event:/SFX/Pause";
        pause.pauseMenu = Make("PauseMenu", pause.transform, false);
        Label("PauseTitle", pause.pauseMenu.transform, "Pause");

        ParticleSystem pointer = Effect("Pointer", false, 0.3f);
        pointer.gameObject.AddComponent<SpriteRenderer>();
        Add<MouseDrag>("MouseDrag").Pointer = pointer.gameObject;

        AudioManager audio = Add<AudioManager>("AudioManager");
        audio.bgm = Many(3, i => new AudioClip("bgm" + i));
        audio.bgmSound = audio.gameObject.AddComponent<AudioSource>();
    }

    static void Shop()
    {
        MainCamera();
        GameObject shop = Make("Shop");
        ShopControll control = shop.AddComponent<ShopControll>();
        control.PurchaseSound = "event:/SFX/Purchase";
        control.UsingSound = "event:/SFX/Using";
        control.FailPurchaseSound = "event:/SFX/FailPurchase";
        control.ShopSelectButtonSound = "event:/SFX/ShopSelect";
        control.ComboPoint = Label("ComboPoint", shop.transform);
        control.ShopPageText = Label("ShopPage", shop.transform, "Character");
        control.ShopButtonCharacterOn = new Sprite("character_on");
        control.ShopButtonCharacterOff = new Sprite("character_off");
        control.ShopButtonTailEffectOn = new Sprite("tail_on");
        control.ShopButtonTailEffectOff = new Sprite("tail_off");
        control.ShopButtonHitEffectOn = new Sprite("hit_on");
        control.ShopButtonHitEffectOff = new Sprite("hit_off");
        control.ShopButtonItemButtonOn = new Sprite("item_on");
        control.ShopButtonItemButtonOff = new Sprite("item_off");
        control.CharacterButton = PageButton("CharacterButton", control.ShopButtonCharacterOn);
        control.TailEffectButton = PageButton("TailEffectButton", control.ShopButtonTailEffectOff);
        control.HitEffectButton = PageButton("HitEffectButton", control.ShopButtonHitEffectOff);
        control.ItemButton = PageButton("ItemButton", control.ShopButtonItemButtonOff);
        control.CharacterSlide = Make("CharacterSlide", shop.transform);
        control.TailSlide = Make("TailSlide", shop.transform, false);
        control.HitSlide = Make("HitSlide", shop.transform, false);
        control.ItemSlide = Make("ItemSlide", shop.transform, false);
        // A serialized private field, set as Unity's scene loader would.
        typeof(ShopControll).GetField("eventSystem", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(control, Add<EventSystem>("EventSystem"));

        shop.AddComponent<ShopCharaters>().CharacterPrices = Prices("CharacterPrice", control.CharacterSlide,
            0, 200, 200, 200, 300, 300, 300, 500, 500, 500, 700, 700, 700, 1000, 1000, 1000, 1200, 1500, 1500, 1500);
        shop.AddComponent<ShopTailEffects>().TailEffectPrices = Prices("TailEffectPrice", control.TailSlide,
            0, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000);
        shop.AddComponent<ShopHitEffects>().HitEffectPrices = Prices("HitEffectPrice", control.HitSlide,
            0, 1000, 1000, 1000, 1000, 1000, 1500, 1500, 1500, 1500, 1500, 1000);
    }

    static void Option()
    {
        MainCamera();
        ChangeSoundVolume volume = Add<ChangeSoundVolume>("ChangeSoundVolume");
        volume.BGMSlider = Add<Slider>("BGMSlider");
        volume.SFXSlider = Add<Slider>("SFXSlider");
    }

    static GameObject MainCamera()
    {
        GameObject view = Make("Main Camera");
        view.tag = "MainCamera";
        view.transform.localPosition = new Vector3(0, 0, -10);
        view.AddComponent<Camera>();
        return view;
    }

    /// <summary>A box prefab: hp, speed and its combo events, four edges tagged "box" and one wall part.</summary>
    static GameObject Box(int hp, float speed, Action<StageMove> events = null)
    {
        GameObject box = Make("Box");
        AfterImage afterImage = box.AddComponent<AfterImage>();
        StageMove move = box.AddComponent<StageMove>();
        move.hp = hp;
        move.baserotation = move.rotatespeed = speed;
        move.acceleration = 120;
        move.a_Scale60per = move.a_Scale80per = move.a_Scale100per = move.a_ShakeBox = Array.Empty<int>();
        move.a_AccelReverseRotate = move.a_NoAccelReverseRotate = move.a_AccelHighSpeedRotate = Array.Empty<int>();
        move.a_NoAccelHighSpeedRotate = move.a_AccelContinueRotate = move.a_NoAccelContinueRotate = Array.Empty<int>();
        move.a_AccelStopRotate = move.a_NoAccelStopRotate = move.a_ResetRotateSpeed = Array.Empty<int>();
        events?.Invoke(move);
        move.HitSound = "event:/SFX/Hit";
        move.MissSound = "event:/SFX/Miss";
        move.BreakBoxSound = "event:/SFX/BreakBox";
        move.ShakeBoxSound = "event:/SFX/ShakeBox";
        move.AccelHighSpeedSound = "event:/SFX/AccelHighSpeed";
        move.NoAccelHighSpeedSound = "event:/SFX/NoAccelHighSpeed";
        move.NoAccelStopSound = "event:/SFX/NoAccelStop";
        afterImage.ps = Add<ParticleSystem>("AfterImage", box.transform);
        for (int i = 0; i < 4; i++) Make("Edge" + (i + 1), box.transform).AddComponent<Collider2D>().gameObject.tag = "box";
        Make("Wall", box.transform).AddComponent<Collider2D>();
        Engine.MakePrefab(box);
        return box;
    }

    /// <summary>A particle effect prefab; one that does not loop removes itself when it ends.</summary>
    static ParticleSystem Effect(string name, bool loop, float duration)
    {
        GameObject effect = Make(name);
        ParticleSystem particles = effect.AddComponent<ParticleSystem>();
        particles.loop = loop;
        particles.duration = duration;
        if (!loop) effect.AddComponent<AutoDestroyEffect>();
        Engine.MakePrefab(effect);
        return particles;
    }

    static Image Notice(string name, Transform parent, float y)
    {
        Image notice = Add<Image>(name, parent);
        notice.rectTransform.anchoredPosition = new Vector2(-300, y);
        Label(name + "Text", notice.transform);
        return notice;
    }

    static Button PageButton(string name, Sprite sprite)
    {
        Button button = Add<Button>(name);
        button.gameObject.AddComponent<Image>().sprite = sprite;
        return button;
    }

    static Text[] Prices(string name, GameObject slide, params int[] prices)
        => Many(prices.Length, i => Label(name + i, slide.transform, prices[i].ToString()));

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        made.SetActive(active);
        return made;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    static Text Label(string name, Transform parent = null, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Sprite[] Sprites(string name, int count) => Many(count, i => new Sprite(name + i));

    static T[] Many<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();
}
