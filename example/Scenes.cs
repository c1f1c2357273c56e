// The two scenes the game loads by build index, built in code as the Unity editor would hold them:
// 0 the menu, 1 the level. A level scene's prefabs are the children of its inactive "Prefabs"
// object, so only their copies come alive.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// BuildMenu and BuildLevel create each scene's objects, add components and set public fields
/// directly, wiring references between objects as serialized scene data would. BuildLevel must
/// assign prefabs before anything calls Prefab, because Prefab, Weapon, Gem, Enemy, Wave and Level
/// all parent their objects under it. Levels builds in dependency order: weapons, gems and enemies
/// exist before the waves that list them, and waves before the levels that hold them. Small
/// factories give each kind of object its fixed components and shared defaults.
/// </summary>
static class Scenes
{
    /// <summary>
    /// The Inspector's GameController.isChuckNorris box.
    /// </summary>
    public static bool invincible;

    /// <summary>
    /// This is the parent of every object that Prefab makes during a level build. BuildMenu never
    /// calls Prefab, so it never relies on this field.
    /// </summary>
    static GameObject prefabs;

    public static void BuildMenu()
    {
        GameObject state = Make("GameState");
        // One analytics component serves the whole menu scene: GameState and MenuListener get the
        // same instance.
        var analytics = state.AddComponent<GoogleAnalyticsV3>();
        state.AddComponent<GameState>().googleAnalytics = analytics;
        state.AddComponent<GooglePlayServices>();
        // Each scene builds its own camera through MainCamera; here only the background keeps a
        // reference to it.
        Make("Background").AddComponent<AspectResizer>().Camera = MainCamera();

        GameObject canvas = Make("MainMenu");
        var menu = canvas.AddComponent<MenuListener>();
        menu.googleAnalytics = analytics;
        menu.MenuPanel = Make("MenuPanel", canvas);
        menu.LevelsPanel = Make("LevelsPanel", canvas);
        menu.AboutPanel = Make("AboutPanel", canvas);
        // Of the three panels, only MenuPanel starts active.
        menu.LevelsPanel.SetActive(false);
        menu.AboutPanel.SetActive(false);
        var texts = canvas.AddComponent<TextHolderMenu>();
        texts.start = Label("StartButton", menu.MenuPanel);
        texts.start.gameObject.AddComponent<FontScaler>();
        texts.start.gameObject.AddComponent<ScaleAnimation>().speed = 3;
        texts.leaderboard = Label("LeaderboardButton", menu.MenuPanel);
        menu.SoundButton = Label("SoundButton", menu.MenuPanel);
        menu.JoystickButton = Label("JoystickButton", menu.MenuPanel);
        // Nine level entries, Level1 to Level9, are made. Each holds its number, its own Text, a
        // Lock image and three hidden stars.
        for (int level = 1; level <= 9; level++)
        {
            var view = Label("Level" + level, menu.LevelsPanel).gameObject.AddComponent<LevelLockView>();
            view.level = level;
            view.text = view.GetComponent<Text>();
            view.locked = Ui("Lock", view.gameObject).AddComponent<Image>();
            view.stars = Stars(view.gameObject);
        }
    }

    public static void BuildLevel()
    {
        prefabs = Make("Prefabs");
        // Deactivating Prefabs at once makes every prefab under it inactive in the hierarchy. The
        // host's Find and show therefore skip the originals and see only live copies.
        prefabs.SetActive(false);
        GameObject camera = MainCamera();
        GameObject background = Make("Background", null, "Background");
        background.AddComponent<Renderer>().material = new Material("Space");
        background.AddComponent<AspectResizer>().Camera = camera;

        GameObject boundary = Make("Boundary", null, "Boundary");
        boundary.AddComponent<Collider>().isTrigger = true;
        var wrap = boundary.AddComponent<ContactWithBoundary>();
        // The boundary shares the level camera with the background. It is a trigger with offsets
        // of 1 on both axes.
        wrap.Camera = camera;
        wrap.offsetX = 1;
        wrap.offsetY = 1;
        wrap.PlayerIndicatorPref = Prefab("PlayerIndicator");

        // The shot prefab is made early because the player's laser and the extra weapons built in
        // Levels all fire it.
        GameObject shot = Prefab("Shot", "Weapon");
        shot.AddComponent<Collider>().isTrigger = true;
        shot.AddComponent<Rigidbody>();
        shot.AddComponent<Mover>().speed = 20;
        shot.AddComponent<Damager>();

        // Player is a live root object, not a prefab, so it is active from the start.
        GameObject player = Make("Player", null, "Player");
        player.AddComponent<Collider>();
        player.AddComponent<Rigidbody>().drag = 1;
        var ship = player.AddComponent<PlayerController>();
        ship.speed = 10;
        ship.rotationSpeed = 180;
        ship.rotationSensitivity = 0.1f;
        ship.boundary = new Done_Boundary();
        // The engine particle system is a child of the player, so it follows the ship.
        ship.particleEngine = new[] { Make("Engine", player).AddComponent<ParticleSystem>() };
        Make("Indicator", player, "Indicator").AddComponent<Collider>().isTrigger = true;
        var lazer = Weapon<SimpleLazer>("SimpleLazer", 5, 0.25f);
        // Weapon creates the laser under Prefabs. Re-parenting it under the player takes it out of
        // the inactive tree, so it becomes active.
        lazer.transform.parent = player.transform;
        lazer.shot = shot;
        // With a count of 1, side is 0, so the single spawn point sits at (0, 0, 1) and faces
        // straight ahead.
        lazer.shotSpawn = Spawns(lazer.gameObject, 1)[0];

        GameObject canvas = Make("Canvas");
        // No holder gets a reference to the weapon label; only its tag marks it.
        Label("WeaponLabel", canvas).gameObject.tag = "WeaponLabel";
        var texts = canvas.AddComponent<TextHolderGame>();
        texts.wave = Label("WaveText", canvas);
        texts.gameOver = Label("GameOverText", canvas);
        texts.gameOver.gameObject.SetActive(false);

        GameObject control = Make("GameController", null, "GameController");
        var analytics = control.AddComponent<GoogleAnalyticsV3>();
        var game = control.AddComponent<GameController>();
        // The value of --invincible is read each time a level scene is built.
        game.isChuckNorris = invincible;
        game.playerHp = 100;
        game.hpSlider = Ui("HpSlider", canvas).AddComponent<Slider>();
        game.scoreText = Label("ScoreText", canvas);
        game.gameOverText = texts.gameOver;
        game.gameOverWait = 2;
        game.googleAnalytics = analytics;
        game.wavesController = control.AddComponent<WavesController>();
        game.wavesController.waveText = texts.wave;
        // LevelsHolder gets the eight level prefabs. The shot is passed in so the extra weapons
        // fire the same prefab as the laser.
        control.AddComponent<LevelsHolder>().levels = Levels(shot);

        // Each menu object is a child of the canvas and owns a hidden panel; its button labels are
        // then placed in that panel.
        game.menu = Menu<Menu>("Menu", "PausePanel", canvas);
        game.menu.googleAnalytics = analytics;
        texts.continueText = Label("ContinueButton", game.menu.panel);
        texts.restartMenu = Label("RestartButton", game.menu.panel);
        texts.mainMenu = Label("MainMenuButton", game.menu.panel);
        game.gameOverMenu = Menu<GameOverMenu>("GameOverMenu", "GameOverPanel", canvas);
        texts.restartGOM = Label("NewGameButton", game.gameOverMenu.panel);
        // MainMenuButton names a label in both the pause panel and the game-over panel. Find takes
        // the first active one, so #2 is needed only while both panels are shown.
        texts.leaderboard = Label("LeaderboardButton", game.gameOverMenu.panel);
        texts.mainMenuGOM = Label("MainMenuButton", game.gameOverMenu.panel);
        game.levelCompleteMenu = Menu<LevelCompleteMenu>("LevelCompleteMenu", "LevelCompletePanel", canvas);
        GameObject panel = game.levelCompleteMenu.panel;
        texts.levelCompleted = Label("LevelCompletedText", panel);
        game.levelCompleteMenu.LeaderboardIcon = Ui("LeaderboardIcon", panel);
        game.levelCompleteMenu.GoogleLoginIcon = Ui("GoogleLoginIcon", panel);
        game.levelCompleteMenu.stars = Stars(panel);

        // Ui works in screen pixels. The floating joystick is 200 across at (300, 300), its knob
        // 80 across at the same point, and the direction stick 300 across at (1600, 300).
        GameObject floating = Ui("FloatingJoystick", canvas, 300, 300, 200);
        floating.AddComponent<Image>();
        var stick = floating.AddComponent<FloatingJoystickMove>();
        stick.playerController = ship;
        GameObject knob = Ui("Knob", floating, 300, 300, 80);
        knob.AddComponent<Image>();
        stick.joystickFloatingRt = (RectTransform)knob.transform;
        var direction = Ui("DirectionJoystick", canvas, 1600, 300, 300).AddComponent<DirectionJoystick>();
        direction.playerController = ship;
        direction.joystickDelata = 20;

        var layout = canvas.AddComponent<UILayout>();
        // Button's down and up method names are Start and Stop plus the action, e.g. StartFire and
        // StopFire. Only the Fire and Move buttons go to UILayout.
        layout.FireButton = Button("FireButton", canvas, player, "Fire");
        layout.MoveButton = Button("MoveButton", canvas, player, "Move");
        Button("LeftButton", canvas, player, "Left");
        Button("RightButton", canvas, player, "Right");
    }

    /// <summary>
    /// The level prefabs, between them using every kind of wave, enemy, gem and weapon.
    /// </summary>
    static GameObject[] Levels(GameObject shot)
    {
        // One Pusher prefab serves as the explosion object for every enemy and for the bonus
        // asteroid.
        var pusher = Prefab("Pusher");
        pusher.AddComponent<Collider>().isTrigger = true;
        pusher.AddComponent<Pusher>().speed = 1.5f;
        pusher.GetComponent<Pusher>().waitTime = 1;

        var triple = Weapon<TripleLazer>("TripleLazer", 8, 0.3f);
        triple.shot = shot;
        // Three spawn points give the triple laser one per shot, spread as Spawns describes.
        triple.shotsSpawn = Spawns(triple.gameObject, 3);
        GameObject ballShot = Prefab("Ball", "Weapon");
        ballShot.AddComponent<Collider>();
        ballShot.AddComponent<Rigidbody>();
        ballShot.AddComponent<Mover>().speed = 15;
        ballShot.AddComponent<Damager>();
        var ball = Weapon<BallLazer>("BallLazer", 10, 0.4f);
        // The same ball prefab fills all three slots, one for each spawn point.
        ball.shots = new[] { ballShot, ballShot, ballShot };
        ball.shotsSpawn = Spawns(ball.gameObject, 3);

        // Gems are trigger prefabs worth their score. GoldGem and BallGem share the GetGoldGem
        // type but carry different bonus weapons.
        var redGem = Gem<GetRedGem>("RedGem", 5);
        redGem.hp = 30;
        var blueGem = Gem<GetBlueGem>("BlueGem", 5);
        var goldGem = Gem<GetGoldGem>("GoldGem", 10);
        goldGem.bonusWeapon = triple.gameObject;
        var ballGem = Gem<GetGoldGem>("BallGem", 10);
        ballGem.bonusWeapon = ball.gameObject;

        // Enemy takes hp, score, explosion, gem and chance. SmallAsteroid passes the red gem with
        // 1 and Asteroid with 0.
        var small = Enemy("SmallAsteroid", 5, 10, pusher, redGem.gameObject, 1);
        small.AddComponent<Mover>().speed = 3;
        small.AddComponent<RandomRotator>().tumble = 2;
        var asteroid = Enemy("Asteroid", 10, 20, pusher, redGem.gameObject, 0);
        asteroid.AddComponent<Mover>().speed = 2;
        asteroid.AddComponent<RandomRotator>().FreezeY = true;
        asteroid.GetComponent<RandomRotator>().tumble = 1;
        var rocks = asteroid.GetComponent<DestroyByContact>();
        // Asteroid's chieldAsteroids holds two SmallAsteroid prefabs, and it also gets the blue
        // gem with a chance of 1.
        rocks.chieldAsteroids = new[] { small, small };
        rocks.blueGem = blueGem.gameObject;
        rocks.blueGemtAppearChance = 1;
        var bonus = Enemy("BonusAsteroid", 5, 50, pusher, goldGem.gameObject, 1);
        bonus.AddComponent<Mover>().speed = 2;
        bonus.GetComponent<DestroyByContact>().explosion = pusher;

        // Enemies without a gem pass null with a chance of 0.
        var rose = Enemy("RoseEnemy", 10, 30, pusher, null, 0);
        rose.AddComponent<MoverRose>();
        var hunter = Enemy("Hunter", 10, 30, pusher, null, 0);
        hunter.AddComponent<MoverToPlayer>().speed = 2;
        hunter.GetComponent<MoverToPlayer>().delay = 1;
        var dart = Enemy("Dart", 5, 20, pusher, ballGem.gameObject, 1);
        dart.AddComponent<MoverToPoint>().speed = 4;
        var drifter = Enemy("Drifter", 5, 20, pusher, null, 0);
        drifter.AddComponent<MoverToRandom>().speed = 3;
        var snake = Enemy("Snake", 10, 30, pusher, null, 0);
        var sine = snake.AddComponent<MoverToSin>();
        sine.speed = 3;
        sine.amplitude = 2;
        sine.frequency = 3;
        // Creator and Creator2 are ordinary enemies that also carry a creator component, with
        // SmallAsteroid, or SmallAsteroid and Dart, as their hazards.
        var creator = Enemy("Creator", 20, 50, pusher, null, 0).AddComponent<RandomCreator>();
        creator.hazards = new[] { small };
        creator.hazardCount = 3;
        creator.frequencyCreate = 0.5f;
        var creator2 = Enemy("Creator2", 20, 50, pusher, null, 0).AddComponent<RandomCreator2>();
        creator2.hazards = new[] { small, dart };
        creator2.hazardCount = 2;
        creator2.frequencyCreate = 0.5f;

        // The waves kept in variables get the bonus asteroid; the waves created inline in the list
        // below do not.
        var lastBonus = Wave<WaveWithLastBonusAsteroid>(2, small);
        lastBonus.bonusAsteroid = bonus;
        var edges = Wave<Wave1_2>(3, asteroid);
        edges.bonusAsteroid = bonus;
        var round = Wave<WaveRound>(4, asteroid, rose, hunter, snake);
        round.bonusAsteroid = bonus;
        var spiral = Wave<WaveSpiral>(3, small, drifter);
        spiral.bonusAsteroid = bonus;
        var storm = Wave<WaveStorm>(6, small);
        storm.changeNumber = 3;
        storm.bonusAsteroid = bonus;
        var target = Wave<WaveTarget>(3, dart);
        target.bonusAsteroid = bonus;
        // A null background leaves levelBackground null for that level. Level8 has two waves, each
        // spawning one creator enemy.
        return new[]
        {
            Level("Level1", "Nebula", Wave<Wave>(2, small), lastBonus),
            Level("Level2", "Galaxy", edges),
            Level("Level3", null, Wave<WaveHorizontal>(4, dart, drifter)),
            Level("Level4", "Nebula", round, Wave<WaveRound2>(4, small, snake)),
            Level("Level5", "Galaxy", spiral),
            Level("Level6", null, storm),
            Level("Level7", "Nebula", target),
            Level("Level8", "Galaxy", Wave<WaveRandomCreator>(1, creator.gameObject), Wave<Wave>(1, creator2.gameObject)),
        };
    }

    static GameObject Level(string name, string background, params Wave[] waves)
    {
        var level = Prefab(name).AddComponent<LevelObj>();
        // A level holds the waves' GameObjects, not their Wave components.
        level.waves = waves.Select(wave => wave.gameObject).ToArray();
        // Each level gets its own Material, even when the name repeats.
        level.levelBackground = background == null ? null : new Material(background);
        return level.gameObject;
    }

    static T Wave<T>(int count, params GameObject[] hazards) where T : Wave
    {
        // The prefab is named after the wave type, so the two Wave<Wave> calls make two prefabs
        // both named Wave.
        var wave = Prefab(typeof(T).Name, "Wave").AddComponent<T>();
        wave.hazards = hazards;
        wave.hazardCount = count;
        wave.spawnValues = new Vector3(6, 0, 6);
        wave.startWait = 1;
        wave.spawnWait = 0.5f;
        wave.waveWait = 1;
        return wave;
    }

    /// <summary>
    /// An enemy that drops the gem (when set) with that chance.
    /// </summary>
    static GameObject Enemy(string name, float hp, int score, GameObject pusher, GameObject gem, float chance)
    {
        // Enemies have a solid collider and a rigidbody, and each deals damage 20.
        GameObject enemy = Prefab(name, "Enemy");
        enemy.AddComponent<Collider>();
        enemy.AddComponent<Rigidbody>();
        var health = enemy.AddComponent<DestroyByContact>();
        health.hpValue = hp;
        health.scoreValue = score;
        health.damage = 20;
        // An empty array stands here for enemies that leave nothing behind; Levels replaces it for
        // Asteroid only.
        health.chieldAsteroids = new GameObject[0];
        health.playerExplosion = pusher;
        health.redGem = gem;
        health.redGemtAppearChance = chance;
        return enemy;
    }

    static T Gem<T>(string name, int score) where T : GetItemByContact
    {
        GameObject gem = Prefab(name, "Gem");
        gem.AddComponent<Collider>().isTrigger = true;
        var item = gem.AddComponent<T>();
        item.scoreValue = score;
        return item;
    }

    static T Weapon<T>(string name, float damage, float fireRate) where T : Weapon
    {
        // Weapons are untagged prefabs, each with an AudioSource.
        var weapon = Prefab(name).AddComponent<T>();
        weapon.gameObject.AddComponent<AudioSource>();
        weapon.damage = damage;
        weapon.fireRate = fireRate;
        return weapon;
    }

    /// <summary>
    /// Spawn points in front of the weapon, spread across and turned outward.
    /// </summary>
    static Transform[] Spawns(GameObject weapon, int count)
    {
        var spawns = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            // side centres the points on zero. With count 3 it is -1, 0 and 1, giving x of -0.5, 0
            // and 0.5 and yaw of -10, 0 and 10 degrees.
            float side = i - (count - 1) / 2f;
            spawns[i] = Make("ShotSpawn", weapon).transform;
            spawns[i].localPosition = new Vector3(side * 0.5f, 0, 1);
            spawns[i].localRotation = Quaternion.Euler(0, side * 10, 0);
        }
        return spawns;
    }

    static T Menu<T>(string name, string panel, GameObject canvas) where T : BaseMenu
    {
        var menu = Make(name, canvas).AddComponent<T>();
        // The panel is a child of the menu object and starts hidden.
        menu.panel = Make(panel, menu.gameObject);
        menu.panel.SetActive(false);
        return menu;
    }

    static GameObject Button(string name, GameObject canvas, GameObject player, string action)
    {
        var button = Ui(name, canvas).AddComponent<HoldButton>();
        button.target = player;
        button.methodOnDown = "Start" + action;
        button.methodOnUp = "Stop" + action;
        return button.gameObject;
    }

    static Image[] Stars(GameObject parent)
    {
        // Three stars are made, all hidden at first.
        var stars = new Image[3];
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i] = Ui("Star", parent).AddComponent<Image>();
            stars[i].gameObject.SetActive(false);
        }
        return stars;
    }

    static GameObject MainCamera()
    {
        // Each call makes a new MainCamera, so the menu and the level each have their own. It sits
        // 10 units above the origin, turned 90° about x to look straight down; the orthographic
        // size of 5 is half the view height.
        GameObject camera = Make("MainCamera", null, "MainCamera");
        camera.transform.position = new Vector3(0, 10, 0);
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        var view = camera.AddComponent<Camera>();
        view.orthographic = true;
        view.orthographicSize = 5;
        camera.AddComponent<SceneRect>();
        return camera;
    }

    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        // Without a parent, the object is a root of the scene.
        var go = new GameObject(name) { tag = tag };
        if (parent != null)
            go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Callers must run after BuildLevel has assigned prefabs; otherwise the object is a root and
    /// starts active.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged") { return Make(name, prefabs, tag); }

    /// <summary>
    /// A UI object at (x, y) in screen pixels, size by size.
    /// </summary>
    static GameObject Ui(string name, GameObject parent, float x = 0, float y = 0, float size = 100)
    {
        var go = new GameObject(name);
        var rect = go.AddComponent<RectTransform>();
        // Every UI object is square, since size sets both width and height; the defaults place a
        // 100-pixel square at (0, 0).
        rect.sizeDelta = new Vector2(size, size);
        rect.position = new Vector3(x, y, 0);
        rect.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// A label is a default-sized UI object carrying a Text.
    /// </summary>
    static Text Label(string name, GameObject parent) { return Ui(name, parent).AddComponent<Text>(); }
}
