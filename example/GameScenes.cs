// The InGame and Instructions scenes and the board and prefabs both share, as the Unity editor held them:
// every object the scripts find by name or tag, the inspector values, prefabs, animation clips and button wiring.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the InGame and Instructions scenes in code. BuildBoard makes what both scenes share and
/// returns it as a Board; each Build method then adds its own screen script, popups and button
/// wiring on top. Private fields are set through Build.Set, which throws if a script has no field
/// of that name.
/// </summary>
public static class GameScenes
{
    /// <summary>
    /// World units per tile. The tile collider is exactly this size, and the player's speed of 6.4
    /// equals ten tiles per unit of time.
    /// </summary>
    private const float TileSize = 0.64f;

    // What the two scenes share: the board under "GameController", the camera, effects and the HUD.
    private class Board
    {
        /// <summary>
        /// The "GameController" object. Game and each scene's screen scripts are added to it, and
        /// the four managers are its children.
        /// </summary>
        public GameObject controller;
        /// <summary>
        /// Root of the HUD; every popup of both scenes hangs under it.
        /// </summary>
        public GameObject canvas;
        /// <summary>
        /// The loading overlay. It is made first under the canvas and moved to the canvas's last
        /// child once each scene is complete.
        /// </summary>
        public GameObject loader;
        /// <summary>
        /// Handed back so that each scene can give the same Game, managers and stage text to its
        /// own scripts.
        /// </summary>
        public Game game;
        public TileManager tileManager;
        public EnemyManager enemyManager;
        public PlayerManager playerManager;
        public PowerUpManager powerUpManager;
        public FontManager fontManager;
        public Text stageText;
    }

    /// <summary>
    /// The board comes first, then the GameScreen and its popups, all made as hidden children of
    /// the HUD canvas.
    /// </summary>
    public static void BuildInGame()
    {
        Board board = BuildBoard();
        GameObject canvas = board.canvas;
        // Added after Game, which BuildBoard has already put on the same object.
        GameScreen screen = Build.Add<GameScreen>(board.controller);
        // A prefab tagged "Ad4Lives" with its WatchAdForLives script. It is handed to
        // InstantiateControl rather than placed in the scene.
        GameObject watchAds = Build.Prefab("WatchAds4Lives", "Ad4Lives");
        Build.Add<WatchAdForLives>(watchAds);
        Build.Add<InstantiateControl>(board.controller).add4Lives = watchAds;
        board.game.translations = Build.Add<TranslationsInGameScene>(board.controller);
        screen.loader = board.loader;

        // HUD buttons.
        Label(Build.Button("PauseButton", canvas, screen.PauseButton).gameObject, "||");

        // "Success": the stage is complete.
        GameObject success = Popup("Success", canvas);
        // The title is filled by a TextManager from the PlayerPrefs key "Complete".
        Build.PrefText("SuccessTitle", success, "Complete");
        GameObject list = Build.Obj("LevelList", success);
        LevelListGenerator levelList = Build.Add<LevelListGenerator>(list);
        // The prefab each level block is made from: an Image that starts on the empty-block
        // sprite, a Button and a "Number" text.
        GameObject block = Build.Prefab("LevelBlock");
        Build.Add<Image>(block).sprite = Build.Sprite("_EmptyBlock");
        Build.Add<Button>(block);
        Build.Text("Number", block);
        levelList.blockPrefab = block;
        // Each Build.Sprite call makes a new placeholder, so the prefab's empty-block sprite and
        // the list's are separate objects with the same name.
        levelList.emptyBlock = Build.Sprite("_EmptyBlock");
        levelList.filledBlock = Build.Sprite("_FilledBlock");
        levelList.lockedCheckpoint = Build.Sprite("_LockedCheckpoint");
        levelList.unlockedCheckpoint = Build.Sprite("_UnlockedCheckpoint");
        levelList.fillDelay = 0.05f;
        board.game.levelList = levelList;
        screen.levelList = levelList;
        screen.checkpointText = Build.Text("CheckpointText", success);
        Label(Build.Button("NextStageButton", success, screen.NextStageButton).gameObject, "Next");
        // The caption of this watch-ad button is kept by GameScreen here and by the FontManager
        // further down.
        Button successWatchAd = Build.Button("SuccessWatchAdButton", success, screen.WatchVid4Lives);
        screen.successWatchAd = successWatchAd;
        screen.successWatchAdText = Label(successWatchAd.gameObject, "");
        Label(Build.Button("FacebookButton", success, screen.FacebookButton).gameObject, "Facebook");
        Label(Build.Button("TwitterButton", success, screen.TwitterButton).gameObject, "Twitter");
        Button removeAdsTwo = Build.Button("RemoveAdsTwoButton", success);
        // The listener passes the button itself to RemoveAdsButton, so one method serves this
        // button and the one on the Failed popup.
        removeAdsTwo.onClick.AddListener(() => screen.RemoveAdsButton(removeAdsTwo));
        screen.removeAdsTwoText = Label(removeAdsTwo.gameObject, "");
        // Set by reflection because the field is private. Build.Set throws ArgumentException if
        // GameScreen has no field of that name.
        Build.Set(screen, "_removeAdsButtonFail", removeAdsTwo);
        // A hidden question inside the Success popup. Its Yes and No buttons call the level list's
        // GoToCheckpoint with true and false.
        GameObject goToCheckpoint = Build.Obj("GoToCheckpoint", success, null, false);
        screen.goToCheckpointText = Build.Text("GoToCheckpointText", goToCheckpoint);
        Label(Build.Button("GoToCheckpointYesButton", goToCheckpoint, () => levelList.GoToCheckpoint(true)).gameObject, "Yes");
        Label(Build.Button("GoToCheckpointNoButton", goToCheckpoint, () => levelList.GoToCheckpoint(false)).gameObject, "No");
        levelList.goToCheckpointPopUp = goToCheckpoint;
        // The level list and GameScreen get the same loader object.
        levelList.loader = board.loader;
        // EndScreenMsg sits on the text object itself; the Failed popup's EndMessage gets one as
        // well.
        Build.Add<EndScreenMsg>(Build.Text("WinMessage", success).gameObject);
        screen.stageFinishedPopUp = success;

        // "Failed": no life left.
        GameObject failed = Popup("Failed", canvas);
        Build.Text("FailedTitle", failed, "Game Over");
        GameObject wheel = Build.Obj("StatsWheel", failed);
        StatsWheel statsWheel = Build.Add<StatsWheel>(wheel);
        // Each page of the wheel is a hidden CanvasGroup with its own turn clips, built by
        // WheelElement.
        GameObject stageStats = WheelElement("StageStats", wheel);
        screen.stageLabelText = Build.Text("StageLabel", stageStats);
        screen.stageText = Build.Text("StageValue", stageStats);
        screen.bestStageLabelText = Build.Text("BestStageLabel", stageStats);
        screen.bestStageText = Build.Text("BestStageValue", stageStats);
        GameObject scoreStats = WheelElement("ScoreStats", wheel);
        screen.scoreLabelText = Build.Text("ScoreLabel", scoreStats);
        screen.scoreText = Build.Text("ScoreValue", scoreStats);
        screen.bestScoreLabelText = Build.Text("BestScoreLabel", scoreStats);
        screen.bestScoreText = Build.Text("BestScoreValue", scoreStats);
        GameObject message = WheelElement("MessageStats", wheel);
        Build.Add<EndScreenMsg>(Build.Text("EndMessage", message).gameObject);
        // Page order for the wheel: stage, then score, then message. The two arrow buttons below
        // turn between them.
        statsWheel.elements = new GameObject[] { stageStats, scoreStats, message };
        screen.statsWheel = statsWheel;
        Label(Build.Button("StatsLeftButton", failed, screen.LeftArrow).gameObject, "<");
        Label(Build.Button("StatsRightButton", failed, screen.RightArrow).gameObject, ">");
        // The "NEW BEST!" object starts hidden.
        screen.newBestImage = Build.Obj("NewBest", failed, null, false);
        Build.Text("NewBestText", screen.newBestImage, "NEW BEST!");
        // RestartButton gets true from the Failed popup and false from the pause popup.
        Label(Build.Button("FailedRestartButton", failed, () => screen.RestartButton(true)).gameObject, "Restart");
        Button failedWatchAd = Build.Button("FailedWatchAdButton", failed, screen.WatchVid4Lives);
        // The FontManager keeps both watch-ad captions: the Failed one here and the Success one
        // made above.
        board.fontManager.watchAds4LifeDeath = Label(failedWatchAd.gameObject, "");
        board.fontManager.watchAds4LifeNext = screen.successWatchAdText;
        Button removeAds = Build.Button("RemoveAdsButton", failed);
        removeAds.onClick.AddListener(() => screen.RemoveAdsButton(removeAds));
        screen.removeAdsText = Label(removeAds.gameObject, "");
        // Also set by reflection, into a different private field from the Success popup's button.
        Build.Set(screen, "_removeAdsButton", removeAds);
        Label(Build.Button("SharePopUpButton", failed, screen.SharePopUp).gameObject, "Share");
        Label(Build.Button("FailedMainMenuButton", failed, screen.MainMenuButton).gameObject, "Menu");
        screen.gameOverPopUp = failed;

        // The pause popup.
        GameObject pause = Popup("PausePopup", canvas);
        Build.Text("PauseTitle", pause, "Paused");
        Label(Build.Button("ResumeButton", pause, screen.PauseButton).gameObject, "Resume");
        Label(Build.Button("PauseRestartButton", pause, () => screen.RestartButton(false)).gameObject, "Restart");
        Label(Build.Button("PauseMainMenuButton", pause, screen.MainMenuButton).gameObject, "Menu");
        screen.pausePopUp = pause;

        // The share popup: share for two more lives in the next game.
        GameObject share = Build.Obj("SharePopup", canvas, null, false);
        // The share popup is a plain hidden object rather than one made by Popup, so it has no
        // slide clips.
        screen.sharePopupText = Build.Text("ShareText", share);
        Label(Build.Button("ShareYesButton", share, () => screen.SharePopupButtons(true)).gameObject, "Yes");
        Label(Build.Button("ShareNoButton", share, () => screen.SharePopupButtons(false)).gameObject, "No");
        screen.sharePopup = share;

        // The final screen after level 40.
        GameObject final = Popup("FinalScreen", canvas);
        // FinalScreenManager sits on the popup object and gets the label and figure texts in
        // pairs.
        FinalScreenManager finalManager = Build.Add<FinalScreenManager>(final);
        finalManager.gameComplete = Build.Text("GameComplete", final);
        finalManager.totalStagesPlayedText = Build.Text("StagesPlayedLabel", final);
        finalManager.totalStagesFigure = Build.Text("StagesPlayed", final);
        finalManager.totalDeathsText = Build.Text("TotalDeathsLabel", final);
        finalManager.totalDeathsFigure = Build.Text("TotalDeaths", final);
        finalManager.hardestStageText = Build.Text("HardestStageLabel", final);
        finalManager.hardestStageFigure = Build.Text("HardestStage", final);
        finalManager.shareResults = Build.Text("ShareResults", final);
        Label(Build.Button("FinalFacebookButton", final, screen.FacebookButton).gameObject, "Facebook");
        Label(Build.Button("FinalTwitterButton", final, screen.TwitterButton).gameObject, "Twitter");
        Label(Build.Button("FinalMainMenuButton", final, screen.MainMenuButton).gameObject, "Menu");
        screen.finalEndScreen = final;

        // In a Unity UI hierarchy later siblings draw on top, so moving the loader last puts it
        // over every popup added after it.
        board.loader.transform.SetAsLastSibling();
    }

    /// <summary>
    /// Uses the same board as the game scene, with the tutorial's scripts instead of GameScreen.
    /// </summary>
    public static void BuildInstructions()
    {
        Board board = BuildBoard();
        GameObject canvas = board.canvas;
        Instructions instructions = Build.Add<Instructions>(board.controller);
        instructions.loader = board.loader;
        instructions.gameController = board.game;
        instructions.enemyManager = board.enemyManager;
        instructions.tileManager = board.tileManager;
        instructions.playerManager = board.playerManager;
        instructions.powerUpManager = board.powerUpManager;
        instructions.stageText = board.stageText;
        // Sets the tutorial's training block distance to 5 and its hint time to 3.
        instructions.trainingBlockDistance = 5;
        instructions.hintTime = 3f;

        // ButtonManager sits on its own root object, not under "GameController".
        GameObject buttons = Build.Obj("ButtonManager");
        ButtonManager buttonManager = Build.Add<ButtonManager>(buttons);
        buttonManager.loader = board.loader;
        buttonManager._game = board.game;

        // The swipe hint, the first instruction and the arrow shown once the tutorial board is free.
        GameObject swipe = Build.Obj("SwipeRight", canvas);
        Build.Add<Image>(swipe).sprite = Build.Sprite("_SwipeHand");
        // The hand starts in the "Swipe" state. ButtonManager reaches the object through its
        // private "_swipeAnim" field.
        Build.Add<Animator>(swipe).defaultState = "Swipe";
        Build.Set(buttonManager, "_swipeAnim", swipe);
        // The arrow starts hidden.
        GameObject arrow = Build.Obj("ArrowPointing", canvas, null, false);
        Build.Add<Image>(arrow).sprite = Build.Sprite("_Arrow");
        Build.Set(buttonManager, "_arrowingpointingAnim", arrow);
        Text first = Build.Text("Instructions1", canvas);
        // The array holds a single instruction text, and TranslateInstructionScene is given the
        // same object.
        instructions.instructions = new Text[] { first };

        // The enemy and power-up popup, hidden until the third tile.
        GameObject popup = Build.Obj("InstructionsPopup", canvas);
        // All three are off, so the driver's print leaves out the popup's texts and refuses its
        // button until a script raises the group.
        CanvasGroup group = Build.Add<CanvasGroup>(popup);
        group.alpha = 0;
        group.interactable = false;
        group.blocksRaycasts = false;
        buttonManager.instructionsPopupTitleText = Build.Text("InstructionsPopupTitle", popup);
        // One Text object serves both as the popup title and as the instruction list text.
        instructions.instructionListText = buttonManager.instructionsPopupTitleText;
        GameObject enemyList = Build.Obj("EnemyList", popup);
        // Four enemy entries, shown first; the power-up list below starts hidden.
        instructions.enemies = new List<Text>
        {
            Build.Text("RedEnemy", enemyList), Build.Text("BlueEnemy", enemyList),
            Build.Text("YellowEnemy", enemyList), Build.Text("GreenEnemy", enemyList)
        };
        GameObject powerUpList = Build.Obj("PowerUpList", popup, null, false);
        instructions.powerUps = new List<Text>
        {
            Build.Text("LightningFast", powerUpList), Build.Text("SlowMotion", powerUpList),
            Build.Text("Invincibility", powerUpList), Build.Text("LockEnemies", powerUpList)
        };
        buttonManager.enemyList = enemyList;
        buttonManager.powerUpList = powerUpList;
        // The ">" button calls ChangeInstructionList, and ButtonManager holds both lists.
        Label(Build.Button("NextInstructionButton", popup, buttonManager.ChangeInstructionList).gameObject, ">");

        // The intro: its clip speeds the ship's booster up and then begins the tutorial.
        GameObject introControl = Build.Obj("IntroControl");
        // PlayIntroMovie sits on a root object, with the intro as a hidden child.
        PlayIntroMovie playIntro = Build.Add<PlayIntroMovie>(introControl);
        GameObject intro = Build.Obj("IntroMovie", introControl, null, false);
        Build.Add<SpriteRenderer>(intro).sprite = Build.Sprite("_IntroShip");
        AnimationEvents events = Build.Add<AnimationEvents>(intro);
        // The two scripts reach each other through private fields. AnimationEvents gets
        // PlayIntroMovie and the boost particles; PlayIntroMovie gets the intro object and the
        // thruster particles.
        Build.Set(events, "_playIntroMovie", playIntro);
        Build.Set(events, "_shipBoostPS", Particles("ShipBoost", intro));
        Build.Set(playIntro, "_introMovie", intro);
        Build.Set(playIntro, "_shipThrusterPart", Particles("ShipThruster", intro));
        Animator introAnimator = Build.Add<Animator>(intro);
        introAnimator.defaultState = "Intro";
        // Four BoosterSize events at 1, 2, 3 and 4, then BeginTutorial at 5.
        introAnimator.AddClip("Intro", new ClipEvent(1f, "BoosterSize"), new ClipEvent(2f, "BoosterSize"),
            new ClipEvent(3f, "BoosterSize"), new ClipEvent(4f, "BoosterSize"), new ClipEvent(5f, "BeginTutorial"));

        // HUD pause button and the pause popup.
        Label(Build.Button("PauseButton", canvas, instructions.PauseButton).gameObject, "||");
        GameObject pause = Popup("PausePopup", canvas);
        Build.Text("PauseTitle", pause, "Paused");
        Label(Build.Button("ResumeButton", pause, instructions.PauseButton).gameObject, "Resume");
        // Restart here calls Instructions.RestartButton with no argument, unlike the game scene's
        // version.
        Label(Build.Button("PauseRestartButton", pause, instructions.RestartButton).gameObject, "Restart");
        Label(Build.Button("PauseMainMenuButton", pause, instructions.MainMenuButton).gameObject, "Menu");
        // The pause popup also gets a CanvasGroup for ButtonManager, with its values left as they
        // are when added.
        buttonManager.pauseMenu = Build.Add<CanvasGroup>(pause);
        instructions.pausePopUp = pause;

        // The "instructions over" popup.
        GameObject over = Build.Obj("InstructionsOver", canvas, null, false);
        Build.Text("InstructionsOverTitle", over, "Tutorial Complete");
        // The replay and don't-show-again captions start empty; Instructions keeps them to fill in
        // later.
        instructions.replayInstructionsText = Label(Build.Button("ReplayButton", over, instructions.ReplayTutorial).gameObject, "");
        instructions.dontShowAgainText = Label(Build.Button("DontShowAgainButton", over, instructions.DontShowAgain).gameObject, "");
        Label(Build.Button("PlayButton", over, instructions.PlayGame).gameObject, "Play");
        Label(Build.Button("NextLevelButton", over, buttonManager.NextLevelButton).gameObject, "Next");
        instructions.instructionsOverPopUp = over;

        // TranslateInstructionScene gets the first instruction and the replay caption.
        TranslateInstructionScene translate = Build.Add<TranslateInstructionScene>(board.controller);
        translate.instructionOne = first;
        translate.instructionTwo = instructions.replayInstructionsText;
        // As in BuildInGame, the loader goes last so that it draws over the popups.
        board.loader.transform.SetAsLastSibling();
    }

    // The scene objects both scenes hold. Components are added so that Awake runs as in the game:
    // TileManager makes the tiles before Game colours them.
    private static Board BuildBoard()
    {
        Board board = new Board();

        GameObject cameraObject = Build.Obj("Main Camera", null, "MainCamera");
        // z = -10 places the camera in front of the sprites at z = 0.
        cameraObject.transform.position = new Vector3(0, 0, -10);
        Camera camera = Build.Add<Camera>(cameraObject);
        camera.orthographic = true;
        // A half-height of 8 gives a view 16 units tall. At 9:16 the view is 9 units wide, which
        // holds the board's width of 14 tiles × 0.64 = 8.96 units.
        camera.orthographicSize = 8f;
        Build.Add<AspectRatioFixing>(cameraObject).targetAspect = 9f / 16f;
        Build.Add<CameraShake>(cameraObject);
        ShockWaveEffect shockWave = Build.Add<ShockWaveEffect>(cameraObject);
        shockWave.intensity = 0.5f;
        shockWave.material = new Material(Shader.Find("Custom/ShockWave"));

        // The name "_Background" keeps the background out of the driver's sprite grid.
        Build.SpriteObj("Background", null, "_Background");
        GameObject worldCanvas = Build.Obj("WorldSpaceCanvas");
        Build.Add<Image>(Build.Obj("Logo", worldCanvas)).sprite = Build.Sprite("_Logo");
        // Two particle objects at the scene root, with no parent.
        Particles("PlayerSpawnEffect", null);
        Particles("GameOverEffect", null);
        PoolManager pool = Build.Add<PoolManager>(Build.Obj("ObjectPoolManager"));
        // At most five pooled items. The list starts empty, and enemyBounce holds the prefab.
        pool.maxPoolItems = 5;
        pool.enemyBounceParticles = new List<ParticleSystem>();
        pool.enemyBounce = Build.Add<ParticleSystem>(Build.Prefab("EnemyBounce"));

        // One explosion prefab, with sparks and smoke children, is given to both TileManager and
        // EnemyManager.
        GameObject explosion = Build.Prefab("EnemySpawnExplosion");
        Particles("Sparks", explosion);
        Particles("Smoke", explosion);

        // The tiles: empty '.', crossed '+', filled '#', infected 'x'.
        GameObject tile = Build.Prefab("Tile", "Tile");
        // Tiles start on ".Empty"; in the driver's grid a tile prints the first character of its
        // sprite's name.
        Build.Add<SpriteRenderer>(tile).sprite = Build.Sprite(".Empty");
        BoxCollider2D box = Build.Add<BoxCollider2D>(tile);
        // A trigger collider exactly one tile in size.
        box.size = new Vector2(TileSize, TileSize);
        box.isTrigger = true;
        Build.Add<TileBehaviour>(tile);
        TileManager tileManager = Build.Add<TileManager>(Build.Obj("TileManager"));
        tileManager.tilePrefab = tile;
        // 14 × 20 gives a board of 280 tiles.
        tileManager.levelWidth = 14;
        tileManager.levelHeight = 20;
        tileManager.enemySpawnExplosionPrefab = explosion;
        // A private field holding four placeholders, one for each tile look. Their first
        // characters are the grid symbols.
        Build.Set(tileManager, "tileSprites", new Sprite[]
        {
            Build.Sprite(".Empty"), Build.Sprite("+Crossed"), Build.Sprite("#Filled"), Build.Sprite("xInfected")
        });

        EnemyManager enemyManager = Build.Add<EnemyManager>(Build.Obj("EnemyManager"));
        enemyManager.tileManager = tileManager;
        enemyManager.spawnExplosionPrefab = explosion;
        // The first letters of the enemy sprites' names (C, K, B, A) are what the grid prints for
        // each enemy. Only the third prefab is stored inactive.
        enemyManager.craigPrefab = Enemy<CraigBehaviour>("Craig", "CCraig", true);
        enemyManager.kristiPrefab = Enemy<KristiBehaviour>("Kristi", "KKristi", true);
        enemyManager.bevanPrefab = Enemy<BevanBehaviour>("Bevan", "BBevan", false);
        enemyManager.carenPrefab = Enemy<CarenBehaviour>("Caren", "ACaren", true);
        // Caren waits off the board until she spawns inside a filled block.
        enemyManager.carenPrefab.transform.position = new Vector3(-100, -100, 0);
        enemyManager.craigOriginalSpeed = 10f;
        enemyManager.kristiOriginalSpeed = 3f;
        enemyManager.bevanOriginalSpeed = 2f;
        enemyManager.carenOriginalSpeed = 3f;
        enemyManager.bevanSpawnSpeed = 5f;
        enemyManager.frozenLength = 5f;
        enemyManager.slowedDownLength = 5f;

        // The player: sprite and rigidbody, and a child trigger smaller than half a tile.
        GameObject player = Build.Prefab("Player");
        Build.Add<SpriteRenderer>(player).sprite = Build.Sprite("@Player");
        Build.Add<Rigidbody2D>(player).isKinematic = true;
        PlayerBehaviour playerBehaviour = Build.Add<PlayerBehaviour>(player);
        // 6.4 / 0.64 = 10 tiles per unit of time at the original speed, and 9.6 / 0.64 = 15 at
        // powerUpSpeed.
        playerBehaviour.originalSpeed = 6.4f;
        playerBehaviour.powerUpSpeed = 9.6f;
        CircleCollider2D playerCollider = Build.Add<CircleCollider2D>(Build.Obj("Collider", player, "PlayerCollider"));
        // Radius 0.25 gives a circle 0.5 across, inside one 0.64 tile.
        playerCollider.radius = 0.25f;
        playerCollider.isTrigger = true;
        PlayerManager playerManager = Build.Add<PlayerManager>(Build.Obj("PlayerManager"));
        playerManager.playerPrefab = player;
        playerManager.numberOfLives = 3;
        playerManager.speedBoostLength = 5f;

        PowerUpManager powerUpManager = Build.Add<PowerUpManager>(Build.Obj("PowerUpManager"));
        powerUpManager.tileManager = tileManager;
        powerUpManager.powerUpLifeTime = 8f;
        // The sprites' first letters H, S, L and F differ, so each power-up has its own grid
        // character; SlowDown prints 'L'.
        powerUpManager.hunger = PowerUp<HungerBehaviour>("Hunger", "HHunger");
        powerUpManager.speedBoost = PowerUp<SpeedBoostBehaviour>("SpeedBoost", "SSpeedBoost");
        powerUpManager.slowDown = PowerUp<SlowDownBehaviour>("SlowDown", "LSlowDown");
        powerUpManager.freeze = PowerUp<FreezeBehaviour>("Freeze", "FFreeze");
        // TileManager and PowerUpManager now reference each other.
        tileManager.powerUpManager = powerUpManager;

        // The managers' objects are made before "GameController" so that they start before its scripts.
        board.controller = Build.Obj("GameController");
        foreach (Component manager in new Component[] { tileManager, enemyManager, playerManager, powerUpManager })
        {
            // Passing false keeps each manager's local position when it moves under the
            // controller.
            manager.transform.SetParent(board.controller.transform, false);
        }

        // The HUD.
        board.canvas = Build.Obj("Canvas");
        // Here the loader is the canvas's first child; each scene moves it last at the end.
        board.loader = Build.Loader(board.canvas);
        Game game = Build.Add<Game>(board.controller);
        // Forty level colours from LevelColors.
        game.colors = LevelColors();
        game.loader = board.loader;
        game.hungerLength = 5f;
        game.tileManager = tileManager;
        game.enemyManager = enemyManager;
        game.playerManager = playerManager;
        game.powerUpManager = powerUpManager;
        Build.PrefText("LevelLabel", board.canvas, "LevelText");
        game.stageText = Build.Text("Level", board.canvas);
        Build.Text("LivesLabel", board.canvas, "Lives");
        // Each HUD value is a shadow text with the value text as its child, and Game gets both.
        game.livesTextParent = Build.Text("LivesShadow", board.canvas);
        game.livesText = Build.Text("Lives", game.livesTextParent.gameObject);
        Build.PrefText("ScoreLabel", board.canvas, "Score");
        game.scoreTextParent = Build.Text("ScoreShadow", board.canvas);
        game.scoreText = Build.Text("Score", game.scoreTextParent.gameObject);
        game.statusTextParent = Build.Text("StatusShadow", board.canvas);
        game.statusText = Build.Text("Status", game.statusTextParent.gameObject);
        // Each manager gets Game back once Game exists.
        enemyManager.gameController = game;
        tileManager.gameController = game;
        playerManager.gameController = game;
        powerUpManager.gameController = game;

        // Only the four HUD value texts are in the bold list; the extra-bold and regular lists
        // start empty.
        board.fontManager = Build.FontManager(new List<Text> { game.stageText, game.livesText, game.scoreText, game.statusText }, new List<Text>(), new List<Text>());

        board.game = game;
        board.tileManager = tileManager;
        board.enemyManager = enemyManager;
        board.playerManager = playerManager;
        board.powerUpManager = powerUpManager;
        board.stageText = game.stageText;
        return board;
    }

    // An enemy: sprite, circle of radius 0.29, rigidbody without gravity (enemies collide with each other), tag "Enemy".
    private static GameObject Enemy<T>(string name, string sprite, bool active) where T : Component
    {
        GameObject enemy = Build.Prefab(name, "Enemy");
        Build.Add<SpriteRenderer>(enemy).sprite = Build.Sprite(sprite);
        // Radius 0.29 gives a circle 0.58 across, just under one tile.
        Build.Add<CircleCollider2D>(enemy).radius = 0.29f;
        // Gravity is off so the enemy is not pulled downwards.
        Build.Add<Rigidbody2D>(enemy).gravityScale = 0;
        Build.Add<T>(enemy);
        // The active state is set last, after every component is on.
        enemy.SetActive(active);
        return enemy;
    }

    // A power-up: sprite, trigger circle, and the "FlashOut" clip that ends by calling its Destroy().
    private static T PowerUp<T>(string name, string sprite) where T : Component
    {
        GameObject powerUp = Build.Prefab(name);
        Build.Add<SpriteRenderer>(powerUp).sprite = Build.Sprite(sprite);
        CircleCollider2D circle = Build.Add<CircleCollider2D>(powerUp);
        // A trigger circle of radius 0.3, 0.6 across.
        circle.radius = 0.3f;
        circle.isTrigger = true;
        Build.Add<Animator>(powerUp).AddClip("FlashOut", new ClipEvent(1f, "Destroy"));
        // Returns the behaviour component, so the PowerUpManager fields hold components, not
        // GameObjects.
        return Build.Add<T>(powerUp);
    }

    private static ParticleSystem Particles(string name, GameObject parent)
    {
        return Build.Add<ParticleSystem>(Build.Obj(name, parent));
    }

    // A popup that slides in from the top: "InTop" shows it and reaches the middle half-way, "OutTop" hides it at its end.
    private static GameObject Popup(string name, GameObject parent)
    {
        // Every popup starts hidden.
        GameObject popup = Build.Obj(name, parent, null, false);
        Build.Add<Image>(popup).sprite = Build.Sprite("_Popup");
        Build.Add<AnimatedUI>(popup);
        Animator animator = Build.Add<Animator>(popup);
        // Unscaled time lets the slide clips run while Time.timeScale is 0, as it is during a
        // pause.
        animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        // In "InTop", Activate fires at 0 and ReachedMiddle at 0.25; in "OutTop", DeActivate fires
        // at 0.5.
        animator.AddClip("InTop", new ClipEvent(0f, "Activate"), new ClipEvent(0.25f, "ReachedMiddle"));
        animator.AddClip("OutTop", new ClipEvent(0.5f, "DeActivate"));
        return popup;
    }

    // A page of the stats wheel: hidden until its "In" clip, which tells the wheel it is turning.
    private static GameObject WheelElement(string name, GameObject wheel)
    {
        GameObject element = Build.Obj(name, wheel);
        CanvasGroup group = Build.Add<CanvasGroup>(element);
        group.alpha = 0;
        group.interactable = false;
        group.blocksRaycasts = false;
        Build.Add<StatsWheelElement>(element);
        Animator animator = Build.Add<Animator>(element);
        animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        foreach (string state in new string[] { "InLeft", "InRight", "OutLeft", "OutRight" })
        {
            // Each of the four turn clips sets waiting to 1 at its start and back to 0 at 0.4,
            // whatever the direction.
            animator.AddClip(state, new ClipEvent(0f, "SetWaiting", 1), new ClipEvent(0.4f, "SetWaiting", 0));
        }
        return element;
    }

    // A button's caption.
    private static Text Label(GameObject button, string text)
    {
        // The caption is a child named after the button: "PauseButton" gets "PauseButtonText".
        return Build.Text(button.name + "Text", button, text);
    }

    // One colour per level, around the colour wheel.
    private static Color[] LevelColors()
    {
        // Forty entries, one per level.
        Color[] colors = new Color[40];
        for (int i = 0; i < colors.Length; i++)
        {
            // Each level moves 0.382 of a turn around the wheel, scaled to a hue in [0, 6). Level
            // 0 gives hue 0 and level 1 gives 2.292.
            float hue = (i * 0.382f) % 1f * 6f;
            // Each channel lies between 0.3 and 0.9. Hue 0 gives (0.9, 0.3, 0.3); hue 2.292 gives
            // red 0.3, green 0.3 + 0.6 × 1 = 0.9 and blue 0.3 + 0.6 × 0.292 ≈ 0.475.
            colors[i] = new Color(
                0.3f + 0.6f * Math.Clamp(Mathf.Abs(hue - 3f) - 1f, 0f, 1f),
                0.3f + 0.6f * Math.Clamp(2f - Mathf.Abs(hue - 2f), 0f, 1f),
                0.3f + 0.6f * Math.Clamp(2f - Mathf.Abs(hue - 4f), 0f, 1f));
        }
        return colors;
    }
}
