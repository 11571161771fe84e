// The menu scenes, as their .unity files would hold them: Home, MainMenu, Settings, MoreGames and MoreInfo.
// Each builder makes the scene's objects, sets the fields that the scripts use as the inspector would,
// and wires the buttons to their handlers.
using System.Collections.Generic;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every builder starts with Build.MenuCamera and makes one loader on its canvas, which it hands to
/// the scripts built there that take one. Home and MainMenu also make an InstantiateTag through
/// AddInstantiateTag. Home and Settings each make a LanguageSelected and give it its FontManager
/// only once all of the scene's texts exist.
/// </summary>
public static class HomeScenes
{
    // The languages that LanguageSelected has translations for, named as it stores them in "SelectedLanguage".
    public static readonly string[] Languages =
    {
        "English", "French", "German", "Spanish", "Spanish (Latin)", "Portuguese", "Russian", "Chinese (Simple)", "Chinese (Trad)", "Arabic"
    };

    // Distance between two language names in Settings' language strip.
    private const float LanguageSpacing = 300f;

    /// <summary>
    /// Home holds the splash backdrop and the managers, including the InAppManager that MainMenu's
    /// remove-ads button later finds by name.
    /// </summary>
    public static void BuildHome()
    {
        Build.MenuCamera();
        AddInstantiateTag();

        Build.Add<ADFrequency>(Build.Obj("ADFrequency"));
        Build.Add<AdManager>(Build.Obj("AdManager")).chartBoostlocation = CBLocation.GameOver;
        // Kept in a local because the loader it needs is only made further down, on the canvas.
        InAppManager inAppManager = Build.Add<InAppManager>(Build.Obj("InAppManager"));
        Build.Add<FpsCounter>(Build.Obj("FpsCounter"));
        // Before FontManager: its Awake reads the texts that LanguageSelected's Awake writes.
        LanguageSelected languageSelected = AddLanguageSelected(Build.Obj("LanguageSelected"));

        // The tilting backdrop: three layers of blocks, each drawn as one sprite.
        HomeLayer("BlueAndRed", "RedBlueBlocks", 0.64f);
        // The three layers sit 0.64 units apart, from 0.64 at the top to -0.64 at the bottom, and
        // each gets its own HomeControl.
        HomeLayer("GreenAndYellow", "GreenYellowBlocks", 0f);
        HomeLayer("BlocksBackground", "BackgroundBlocks", -0.64f);

        GameObject canvas = Build.Obj("Canvas");
        // The tag line goes to FontManager in its second list.
        Text tagLine = Build.Text("TagLine", canvas);
        // One loader is shared: InAppManager and HomeScreen both get this same object.
        GameObject loader = Build.Loader(canvas);
        inAppManager.loader = loader;

        HomeScreen homeScreen = Build.Add<HomeScreen>(Build.Obj("HomeScreen", canvas));
        homeScreen.loader = loader;
        Build.Button("NextButton", canvas, homeScreen.NextButton);

        // The third argument is the tag, as in BuildSettings where the names get "Language"; this
        // popup has none.
        GameObject quitPopUp = Build.Obj("QuitPopup", canvas, null, false);
        homeScreen.quitPopUp = quitPopUp;
        homeScreen.quitMessageText = Build.Text("QuitText", quitPopUp);
        Build.Button("QuitButton", quitPopUp, homeScreen.QuitGame);
        Build.Button("CancelButton", quitPopUp, homeScreen.CancelQuit);

        // FontManager takes three lists of Text. Here the quit message fills the first, the tag
        // line fills the second and the third stays empty, whereas Settings puts its language
        // names there.
        FontManager fontManager = Build.FontManager(new List<Text> { homeScreen.quitMessageText }, new List<Text> { tagLine }, new List<Text>());
        // Set last and by name, so LanguageSelected gets a FontManager that already holds every
        // text; as a string, the field name is not checked by the compiler.
        Build.Set(languageSelected, "_fontManager", fontManager);
    }

    /// <summary>
    /// MainMenu switches between two panels under one canvas, MenuCanvas and ExtrasCanvas, instead
    /// of loading another scene for the extras, and routes most clicks through a single
    /// ButtonManager.
    /// </summary>
    public static void BuildMainMenu()
    {
        Build.MenuCamera();
        // Home's copy: it destroys itself and, after a game, brings back the menu music.
        AddInstantiateTag();
        GameObject canvas = Build.Obj("Canvas");
        GameObject menuCanvas = Build.Obj("MenuCanvas", canvas);
        GameObject extrasCanvas = Build.Obj("ExtrasCanvas", canvas, null, false);
        GameObject exitPopup = Build.Obj("ExitPopup", canvas, null, false);
        GameObject loader = Build.Loader(canvas);

        MainMenuScreen mainMenu = Build.Add<MainMenuScreen>(Build.Obj("MainMenu"));
        mainMenu.loader = loader;
        GameObject buttonObject = Build.Obj("ButtonManager");
        ButtonManager buttons = Build.Add<ButtonManager>(buttonObject);
        buttons.loader = loader;
        // Shares the ButtonManager's object. homeScreen and returningMenu both point at
        // MenuCanvas, mainMenu at ExtrasCanvas and exitGame at the popup.
        BackButtonControl backButtonControl = Build.Add<BackButtonControl>(buttonObject);
        backButtonControl.homeScreen = menuCanvas;
        backButtonControl.mainMenu = extrasCanvas;
        backButtonControl.exitGame = exitPopup;
        backButtonControl.returningMenu = menuCanvas;
        MuteControl muteControl = Build.Add<MuteControl>(Build.Obj("MuteControl"));
        muteControl.mute = Build.Sprite("Muted");
        muteControl.unmute = Build.Sprite("Unmuted");

        // The menu canvas: the scenes, the purchase and the sound.
        Button newGame = Build.Button("NewGameButton", menuCanvas, () => buttons.ChangeSceneButton("InGame"));
        Build.PrefText("NewGameText", newGame.gameObject, "StartNewGameText");
        // MainMenuScreen gets the continue and remove-ads buttons together with their texts, not
        // only their handlers.
        mainMenu.continueButton = Build.Button("ContinueButton", menuCanvas, mainMenu.ContinueGameButton);
        mainMenu.continueText = Build.PrefText("ContinueText", mainMenu.continueButton.gameObject, "ContnueGameText");
        mainMenu.removeAdsButton = Build.Button("RemoveAdsButton", menuCanvas, () =>
        {
            buttons.RemoveAds();
            // InAppManager is found by name at click time because this scene builds none, and Home
            // is the only builder here that makes one. If no active object has that name, Find
            // returns null and GetComponent throws.
            GameObject.Find("InAppManager").GetComponent<InAppManager>().BuyInApp();
        });
        mainMenu.removeAdsText = Build.PrefText("RemoveAdsText", mainMenu.removeAdsButton.gameObject, "RemoveAdsText");
        Build.Button("SettingsButton", menuCanvas, () => buttons.ChangeSceneButton("Settings"));
        Build.Button("MoreGamesButton", menuCanvas, () => buttons.ChangeSceneButton("MoreGames"));
        Build.Button("MoreInfoButton", menuCanvas, () => buttons.ChangeSceneButton("MoreInfo"));
        Button muteButton = Build.Button("MuteButton", menuCanvas, muteControl.Mute);
        Build.Add<Image>(Build.Obj("AudioSymbol", muteButton.gameObject));
        // Extras and the menu are panels of one canvas, switched by ChangeMenu here and by
        // MenuButton below.
        Build.Button("ExtrasButton", menuCanvas, () => buttons.ChangeMenu(extrasCanvas));

        // The other canvas: the watch-ad offer and the studio's links.
        Build.PrefText("WatchAdText", extrasCanvas, "WatchAdText");
        Build.Button("WatchAdButton", extrasCanvas, buttons.WatchAd);
        // One ButtonManager method serves all four links, and its string argument picks which.
        Build.Button("FacebookButton", extrasCanvas, () => buttons.MoreInfoButtons("facebook"));
        Build.Button("TwitterButton", extrasCanvas, () => buttons.MoreInfoButtons("twitter"));
        Build.Button("EmailButton", extrasCanvas, () => buttons.MoreInfoButtons("email"));
        Build.Button("WebsiteButton", extrasCanvas, () => buttons.MoreInfoButtons("website"));
        Build.Button("MenuButton", extrasCanvas, () => buttons.ChangeMenu(menuCanvas));

        // The exit popup that BackButtonControl shows on Escape.
        Build.PrefText("ExitText", exitPopup, "Exit");
        Build.Button("QuitButton", exitPopup, buttons.ExitGame);
        Build.Button("Cancel", exitPopup, buttons.ExitGame);
    }

    /// <summary>
    /// Settings has no InstantiateTag of its own, unlike Home and MainMenu.
    /// </summary>
    public static void BuildSettings()
    {
        Build.MenuCamera();
        GameObject canvas = Build.Obj("Canvas");
        GameObject loader = Build.Loader(canvas);

        SettingsScreen settings = Build.Add<SettingsScreen>(Build.Obj("SettingsScreen"));
        settings.loader = loader;
        // SettingsScreen is handed its sprites in pairs: play or skip for the tutorial, and muted
        // or unmuted for the sound.
        settings.playTutorial = Build.Sprite("PlayTutorial");
        settings.skipTutorial = Build.Sprite("SkipTutorial");
        settings.muted = Build.Sprite("Muted");
        settings.unmuted = Build.Sprite("Unmuted");

        Button tutorial = Build.Button("TutorialButton", canvas, settings.ShowTutorialButton);
        // Each settings button gets a child symbol Image and a child Text that SettingsScreen
        // holds, and the three texts also go to FontManager.
        settings.showTutorialSymbol = Build.Add<Image>(Build.Obj("TutorialSymbol", tutorial.gameObject));
        settings.showTutorialText = Build.Text("TutorialText", tutorial.gameObject);
        Button restore = Build.Button("RestorePurchasesButton", canvas, settings.RestorePurchasesButton);
        settings.restorePurchasesText = Build.Text("RestorePurchasesText", restore.gameObject);
        Button mute = Build.Button("MuteButton", canvas, settings.MuteButton);
        settings.muteSymbol = Build.Add<Image>(Build.Obj("MuteSymbol", mute.gameObject));
        settings.muteText = Build.Text("MuteText", mute.gameObject);
        Build.Button("BackButton", canvas, settings.BackButton);

        // The language strip: a name per language, tagged "Language" for LanguageSelected, clicked to choose it.
        // A swipe scrolls it under LanguageSelected, which stays at the view's centre and grows the name there.
        GameObject view = Build.Obj("LanguageScrollView", canvas);
        // Made as a child of the view rather than of the strip, so it does not move when the strip
        // scrolls.
        LanguageSelected languageSelected = AddLanguageSelected(Build.Obj("LanguageSelected", view));
        GameObject strip = Build.Obj("Languages", view);
        // ScrollRect drags its content, so the strip's RectTransform is what a swipe moves.
        Build.Add<ScrollRect>(view).content = Build.Add<RectTransform>(strip);
        List<Text> names = new List<Text>();
        for (int i = 0; i < Languages.Length; i++)
        {
            GameObject language = Build.Obj(Languages[i], strip, "Language");
            // The names sit 300 apart along x: English at 0, French at 300 and Arabic, the tenth,
            // at 2700.
            language.transform.localPosition = new Vector3(i * LanguageSpacing, 0f, 0f);
            Text name = Build.Add<Text>(language);
            // All ten Texts are gathered for FontManager's third list, translated or not.
            names.Add(name);
            // LanguageSelected writes a translated name for these three; the others show their own.
            if (Languages[i] == "English" || Languages[i] == "German" || Languages[i] == "French")
            {
                TextManager translated = Build.Add<TextManager>(language);
                // The language's own name is the key given to its TextManager.
                translated.playerPrefText = Languages[i];
                languageSelected.settingsText.Add(translated);
            }
            else
            {
                name.text = Languages[i];
            }
            Build.Add<Outline>(language);
            // Each name also gets an Outline, and all of them call the same SelectLanguage with no
            // argument.
            Build.Add<Button>(language).onClick.AddListener(languageSelected.SelectLanguage);
        }

        // The three setting labels fill the first list and the language names the third;
        // LanguageSelected gets the manager only after all of them exist.
        FontManager fontManager = Build.FontManager(
            new List<Text> { settings.showTutorialText, settings.restorePurchasesText, settings.muteText }, new List<Text>(), names);
        Build.Set(languageSelected, "_fontManager", fontManager);
    }

    /// <summary>
    /// This scene builds no game buttons itself: it hands MoreGames a button prefab and an offset.
    /// </summary>
    public static void BuildMoreGames()
    {
        Build.MenuCamera();
        GameObject canvas = Build.Obj("Canvas");
        GameObject loader = Build.Loader(canvas);

        MoreGamesScreen screen = Build.Add<MoreGamesScreen>(Build.Obj("MoreGamesScreen"));
        screen.loader = loader;
        screen.moreGamesScreenText = Build.Text("MoreGamesText", canvas);

        GameObject scrollView = Build.Obj("ScrollView", canvas);
        // The view and the panel inside it share the same 1000 by 400 size.
        Build.Add<RectTransform>(scrollView).sizeDelta = new Vector2(1000f, 400f);
        GameObject scrollPanel = Build.Obj("ScrollPanel", scrollView);
        Build.Add<RectTransform>(scrollPanel).sizeDelta = new Vector2(1000f, 400f);

        MoreGames moreGames = Build.Add<MoreGames>(Build.Obj("MoreGames"));
        // The prefab is 300 by 300, and the offset given with it is 60 along x only.
        moreGames.scrollingButtonPrefab = MoreGamesButtonPrefab();
        moreGames.offset = new Vector3(60f, 0f, 0f);

        Build.Button("BackButton", canvas, screen.BackButton);
    }

    /// <summary>
    /// MoreInfo keeps the text of each link button on the screen script and builds no
    /// LanguageSelected.
    /// </summary>
    public static void BuildMoreInfo()
    {
        Build.MenuCamera();
        GameObject canvas = Build.Obj("Canvas");
        GameObject loader = Build.Loader(canvas);

        MoreInfoScreen screen = Build.Add<MoreInfoScreen>(Build.Obj("MoreInfoScreen"));
        screen.loader = loader;
        screen.moreInfoText = Build.Text("MoreInfoText", canvas);
        // Each button's Text is made as its child, and the screen's handler is wired in the same
        // line.
        screen.facebookText = Build.Text("FacebookText", Build.Button("FacebookButton", canvas, screen.FacebookButton).gameObject);
        screen.twitterText = Build.Text("TwitterText", Build.Button("TwitterButton", canvas, screen.TwitterButton).gameObject);
        screen.emailText = Build.Text("EmailText", Build.Button("EmailButton", canvas, screen.EmailButton).gameObject);
        screen.wesiteText = Build.Text("WebsiteText", Build.Button("WebsiteButton", canvas, screen.WebsiteButton).gameObject);
        screen.smallPrintText = Build.Text("SmallPrintText", canvas);
        Build.Button("BackButton", canvas, screen.BackButton);

        // The FontManager is not kept, since no LanguageSelected here needs it; the small print is
        // the only Text in the third list.
        Build.FontManager(new List<Text> { screen.moreInfoText, screen.facebookText, screen.twitterText, screen.emailText, screen.wesiteText },
            new List<Text>(), new List<Text> { screen.smallPrintText });
    }

    /// <summary>
    /// Home and MainMenu both call this, and each call builds a new InstantiateTag with its own
    /// freshly built prefabs and a starting level of 1.
    /// </summary>
    private static void AddInstantiateTag()
    {
        InstantiateTag instantiateTag = Build.Add<InstantiateTag>(Build.Obj("InstantiateTag"));
        instantiateTag.audioManagerPrefab = AudioManagerPrefab();
        instantiateTag.backButtonManagerPrefab = BackButtonManagerPrefab();
        instantiateTag.startingLevel = 1;
    }

    // The AudioManager prefab that InstantiateTag makes once: effects, music and sound sources, in that order.
    private static GameObject AudioManagerPrefab()
    {
        GameObject prefab = Build.Prefab("AudioManager", "AudioManager");
        // Three AudioSources with no fields pointing at them; nothing here tells them apart but
        // the order in which they are added.
        Build.Add<AudioSource>(prefab);
        Build.Add<AudioSource>(prefab);
        Build.Add<AudioSource>(prefab);
        AudioManager audio = Build.Add<AudioManager>(prefab);
        // The three effects are separate prefabs, each holding only a ParticleSystem.
        audio.powerUpPickupEffect = EffectPrefab("PowerUpPickupEffect");
        audio.bounceOffWallEffect = EffectPrefab("BounceOffWallEffect");
        audio.playerDeathEffect = EffectPrefab("PlayerDeathEffect");
        audio.buttonClickSound = Build.Clip("ButtonClick");
        audio.bounceOffWallSound = Build.Clip("BounceOffWall");
        audio.playerDeathSound = Build.Clip("PlayerDeath");
        audio.fillTilesSound = Build.Clip("FillTiles");
        audio.powerUpPickUpSound = Build.Clip("PowerUpPickUp");
        audio.enemyEatenSound = Build.Clip("EnemyEaten");
        audio.markAsCrossedSound = Build.Clip("MarkAsCrossed");
        audio.markAsInfectedSound = Build.Clip("MarkAsInfected");
        audio.powerUpSpawnSound = Build.Clip("PowerUpSpawn");
        audio.enemySpawnSound = Build.Clip("EnemySpawn");
        audio.winSound = Build.Clip("Win");
        audio.loseSound = Build.Clip("Lose");
        audio.fireworkSound = Build.Clip("Firework");
        audio.levelStartSound = Build.Clip("LevelStart");
        audio.newBestSound = Build.Clip("NewBest");
        audio.powerUpDestroyedSound = Build.Clip("PowerUpDestroyed");
        audio.counterTickSound = Build.Clip("CounterTick");
        audio.levelSquareFillSound = Build.Clip("LevelSquareFill");
        audio.hungerSound = Build.Clip("Hunger");
        // The last two clips are music, one for the menus and one for play.
        audio.menuMusic = Build.Clip("MenuMusic");
        audio.inGameMusic = Build.Clip("InGameMusic");
        return prefab;
    }

    // A burst of particles, left where it was played.
    private static GameObject EffectPrefab(string name)
    {
        GameObject prefab = Build.Prefab(name);
        Build.Add<ParticleSystem>(prefab);
        return prefab;
    }

    private static GameObject BackButtonManagerPrefab()
    {
        GameObject prefab = Build.Prefab("BackButtonManager");
        // A 1 by 1 texture named ShareImage, so BackButtonManager gets a texture rather than null.
        Texture2D shareImage = new Texture2D(1, 1);
        shareImage.name = "ShareImage";
        Build.Add<BackButtonManager>(prefab).shareImage = shareImage;
        return prefab;
    }

    // One game of the "more games" list: its picture is the button's Image, its name the child Text.
    private static GameObject MoreGamesButtonPrefab()
    {
        GameObject prefab = Build.Prefab("MoreGamesButton");
        // The size is set on the prefab, so every instance starts at 300 by 300.
        Build.Add<RectTransform>(prefab).sizeDelta = new Vector2(300f, 300f);
        Build.Add<Image>(prefab);
        Build.Add<Button>(prefab);
        Build.Text("GameName", prefab);
        return prefab;
    }

    private static void HomeLayer(string name, string spriteName, float y)
    {
        // The null parent leaves each layer at the scene root, so the position below is in world
        // units.
        SpriteRenderer layer = Build.SpriteObj(name, null, spriteName);
        Build.Add<RectTransform>(layer.gameObject);
        layer.transform.position = new Vector3(0f, y, 0f);
        Build.Add<HomeControl>(layer.gameObject);
    }

    private static LanguageSelected AddLanguageSelected(GameObject go)
    {
        LanguageSelected languageSelected = Build.Add<LanguageSelected>(go);
        // A copy of Languages, so changes to availableLang leave the shared array untouched.
        languageSelected.availableLang = new List<string>(Languages);
        // The other lists start empty: only Settings fills settingsText, and nothing here adds to
        // languages or languageOutline.
        languageSelected.languages = new List<Text>();
        languageSelected.languageOutline = new List<Outline>();
        languageSelected.settingsText = new List<TextManager>();
        return languageSelected;
    }
}
