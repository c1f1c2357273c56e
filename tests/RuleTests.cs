/*
 * Tests the game's own classes directly in the test process, without running the engine loop. The
 * static constructor first sends persistent data to a fresh directory and points the save file
 * there, so every save and load in these tests uses that file. Small nested types stand in for
 * score items, a score listener and a weapon whose scale can be read. Send and Flag use reflection
 * to call engine messages such as Start and to read private fields, so engine-driven behaviour can
 * be checked one call at a time.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on, through the game's classes in this process.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Runs once, before the first test uses RuleTests, so Saver writes inside the fresh directory
    /// and not the real player's data.
    /// </summary>
    static RuleTests()
    {
        Application.persistentDataPath = HostProcess.NewData();
        // Built after the directory is assigned, because Path.Combine reads it here.
        Saver.path = Path.Combine(Application.persistentDataPath, "g_astr.dat");
    }

    /// <summary>
    /// A score item whose value each test sets directly.
    /// </summary>
    class Item : ScoreItem
    {
        public float score;

        public float getScore() { return score; }
    }

    class Listener : ScoreCalculator.Listener
    {
        /// <summary>
        /// -1 shows that no score change has been reported yet.
        /// </summary>
        public float last = -1;

        public void onScoreChanged(float actualScore) { last = actualScore; }
    }

    /// <summary>
    /// Exposes getScale, which the tests can't reach on a Weapon from outside its subclasses.
    /// </summary>
    class ScaleProbe : Weapon
    {
        public float Scale() { return getScale(); }
    }

    /// <summary>
    /// Calls a script's message as the engine does, whatever its access.
    /// </summary>
    static void Send(object target, string message, params object[] args)
    {
        // GetMethod returns null for a missing name, and Invoke then throws, so a misspelled
        // message fails the test instead of passing silently.
        target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
    }

    static object Flag(object target, string name)
    {
        // Finds only non-public instance fields; the value comes back boxed, and Assert.Equal
        // compares it with the expected bool by value.
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    [Fact]
    public void ScoreRatioIsEarnedOverAvailableAndZeroWithoutEither()
    {
        var calculator = new ScoreCalculator();
        var listener = new Listener();
        calculator.setListener(listener);
        // With nothing available yet, the rate is 0, not a division by zero.
        Assert.Equal(0, calculator.getCurrentRates());
        calculator.saveScore(new Item { score = 30 });
        calculator.saveScore(new Item { score = 10 });
        // 40 is now available but none earned, so the rate stays 0.
        Assert.Equal(0, calculator.getCurrentRates());
        calculator.getScoreFromObject(new Item { score = 30 });
        Assert.Equal(30, listener.last);
        // 30 earned of 40 available gives 30 / 40 = 0.75.
        Assert.Equal(0.75f, calculator.getCurrentRates());
        calculator.resetScore();
        Assert.Equal(0, calculator.getCurrentRates());
        // The reset clears the rate but keeps the earned score of 30.
        Assert.Equal(30, calculator.getCurrentScore());
    }

    [Fact]
    public void ALevelScoreIsKeptOnlyInRangeBelowTheMaximumAndWhenHigher()
    {
        // ArrayList(9) sets capacity only, so the list starts empty while scores has nine slots.
        var game = new Game { levels = new ArrayList(9), scores = new int[9] };
        game.setNewScoreForLevel(-1, 100);
        game.setNewScoreForLevel(9, 100);
        game.setNewScoreForLevel(0, Game.MAX_SCORE);
        // Indexes -1 and 9 fall outside 0..8, and MAX_SCORE itself is refused, so nothing is kept.
        Assert.Equal(0, game.getTotalScore());
        game.setNewScoreForLevel(8, 300);
        game.setNewScoreForLevel(8, 200);
        game.setNewScoreForLevel(0, Game.MAX_SCORE - 1);
        // The later, lower 200 doesn't replace 300, and a score one below the maximum is accepted.
        Assert.Equal(300 + Game.MAX_SCORE - 1, game.getTotalScore());
        Assert.Equal(0, new Game().getTotalScore());
    }

    [Fact]
    public void TheSaveRefusesForeignTypesAndGivesAnOldVersionItsScores()
    {
        // A System.Version inside the level list makes the load refuse the file.
        Saver.SaveLevels(new Game { levels = new ArrayList { new Version(1, 0) }, version = 2 });
        Assert.Null(Saver.LoadGame());
        Saver.SaveLevels(new Game { levels = new ArrayList(9) { new Level { opened = true } }, version = 1 });
        Game old = Saver.LoadGame();
        // An old version gets nine scores back even though only one level was saved.
        Assert.Equal(9, old.scores.Length);
        Assert.True(((Level)old.levels[0]).opened);
        Saver.SaveLevels(new Game { levels = new ArrayList(9), version = Game.currentVersion });
        // At the current version, a missing score array isn't filled in.
        Assert.Null(Saver.LoadGame().scores);
        // A game with no level list set can't be loaded.
        Saver.SaveLevels(new Game { version = 1 });
        Assert.Null(Saver.LoadGame());
        File.Delete(Saver.path);
        // A missing file also loads as null.
        Assert.Null(Saver.LoadGame());
    }

    [Fact]
    public void PlayGamesSignsInAutomaticallyAtMostThreeTimesButAlwaysForTheUser()
    {
        var services = new GameObject("services").AddComponent<GooglePlayServices>();
        int answers = 0;
        for (int i = 0; i < 4; i++)
            services.Authenticate(false, success => answers++);
        // The fourth automatic attempt gets no answer; three is the limit, and the count is stored
        // under "GPS".
        Assert.Equal(3, answers);
        Assert.Equal(3, PlayerPrefs.GetInt("GPS", 0));
        services.Authenticate(true, success => answers++);
        // A user-requested sign-in is answered even after the automatic tries are used up.
        Assert.Equal(4, answers);
        // A new platform: the user is signed out and the automatic tries are used up.
        GooglePlayGames.PlayGamesPlatform.InitializeInstance(null);
        GooglePlayGames.PlayGamesPlatform.Activate();
        services.ShowAchievements();
        Assert.True(Social.localUser.authenticated);
        // Showing achievements signs the user in without using another automatic try.
        Assert.Equal(3, PlayerPrefs.GetInt("GPS", 0));
    }

    [Fact]
    public void TheJoystickFiresInScheme1AndThrustsPastItsSensitivityInScheme2()
    {
        foreach (int scheme in new[] { 1, 2 })
        {
            // The scheme is stored before the controller is added, so each new ship uses it.
            PlayerPrefs.SetInt("joystick", scheme);
            var ship = new GameObject("ship");
            ship.AddComponent<Rigidbody>();
            var player = ship.AddComponent<PlayerController>();
            player.SetNewRotation(new Vector2(20, 0));
            Assert.True(ship.transform.rotation.y > 0.05f);
            // In scheme 1 any joystick deflection fires; in scheme 2 it doesn't.
            Assert.Equal(scheme == 1, Flag(player, "fire"));
            Assert.Equal(false, Flag(player, "move"));
            player.SetNewRotation(new Vector2(40, 0));
            // A deflection of 40 passes scheme 2's sensitivity, but 20 didn't.
            Assert.Equal(scheme == 2, Flag(player, "move"));
            player.StartFire();
            player.StartMove();
            player.SetNewRotation(Vector2.zero);
            Assert.Equal(scheme == 2, Flag(player, "fire"));
            // After the joystick is released, each scheme keeps the action its button started and
            // drops the one the joystick started.
            Assert.Equal(scheme == 1, Flag(player, "move"));
        }
    }

    [Fact]
    public void UpgradesRaiseDamageAndLevelUpToTheCapAndTheLevelSizesTheShots()
    {
        var weapon = new GameObject("weapon").AddComponent<ScaleProbe>();
        weapon.damage = 5;
        // At the starting level, a damage of 5 gives shots a scale of 0.7.
        Assert.Equal(0.7f, weapon.Scale());
        for (int i = 0; i < 5; i++)
            weapon.Upgrade();
        // Five upgrades raise damage from 5 to 17 and the level to the cap of 5, where scale is
        // 1.4.
        Assert.Equal(17, weapon.damage);
        Assert.Equal(5, weapon.lvl);
        Assert.Equal(1.4f, weapon.Scale());
        weapon.lvl = 6;
        // A level above the cap falls back to a scale of 1.0.
        Assert.Equal(1.0f, weapon.Scale());
    }

    [Fact]
    public void TheLastKillOfAWaveWithoutItsBonusAsteroidIsCounted()
    {
        var wave = new GameObject("wave").AddComponent<WaveWithLastBonusAsteroid>();
        wave.InstantiateEnemy(new GameObject("enemy"), Vector3.zero, Quaternion.identity);
        wave.KillEnemy();
        // The wave never made its bonus asteroid, yet killing its only enemy still brings the
        // count to 0.
        Assert.Equal(0, wave.GetEnemiesNumber());
    }

    [Fact]
    public void LeavingTheFieldComesBackOnTheFarSideThroughTheEdgeItCrossed()
    {
        var camera = new GameObject("camera");
        camera.AddComponent<Camera>().orthographic = true;
        camera.AddComponent<SceneRect>();
        var boundary = new GameObject("boundary").AddComponent<ContactWithBoundary>();
        boundary.Camera = camera;
        boundary.offsetX = 1;
        boundary.offsetY = 1;
        // The engine isn't running, so Start is called by hand to measure the field before any
        // exit.
        Send(boundary, "Start");
        var ship = new GameObject("ship") { tag = "Enemy" };
        var collider = ship.AddComponent<Collider>();
        // Each entry is the exit x and z, then the expected x and z: (10, 1) comes back at (-9,
        // 0), and a corner exit (10, 6) changes both axes, to (-9, -5).
        foreach (float[] move in new[] { new float[] { 10, 1, -9, 0 }, new float[] { 10, 6, -9, -5 }, new float[] { 2, 6, 1, -5 }, new float[] { -3, -7, -2, 6 } })
        {
            ship.transform.position = new Vector3(move[0], 3, move[1]);
            Send(boundary, "OnTriggerExit", collider);
            // The height of 3 is always reset to 0.
            Assert.Equal(new Vector3(move[2], 0, move[3]), ship.transform.position);
        }
    }

    [Fact]
    public void EveryTextIsInEachCultureAndAnUnsupportedCultureFallsBackToEnglish()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            foreach (string code in Res.Resolver.Instance.Cultures)
            {
                CultureInfo.CurrentUICulture = new CultureInfo(code);
                foreach (FieldInfo field in typeof(Res.File).GetFields())
                    Assert.NotEmpty(Res.Loader.LoadText((Res.File)field.GetValue(null)));
            }
            CultureInfo.CurrentUICulture = new CultureInfo("uk-UA");
            // Ukrainian is supported, so its folder is "uk".
            Assert.Equal("ResLocalizer/uk/Text/Start", Res.File.Text_Start.Resolve());
            CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
            // Japanese isn't listed, so text comes from the English folder.
            Assert.Equal("ResLocalizer/en/Text/Start", Res.File.Text_Start.Resolve());
        }
        finally
        {
            // CurrentUICulture belongs to the whole thread, so it is restored even if an assertion
            // fails.
            CultureInfo.CurrentUICulture = culture;
        }
    }
}
