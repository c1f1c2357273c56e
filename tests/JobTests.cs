/*
 * Each fact gives the host example a fresh data folder from NewData, may write level progress with
 * Save, runs a command script with Run and checks what the game printed. Each Run is a new
 * process, so a fact that reuses one data folder across several Run calls is checking what the
 * game keeps between launches. Most facts split the output on "time " and rely on each bare show
 * adding exactly one such piece. Piece k is then the kth bare show, plus any named-object shows
 * printed after it, and piece 0 is whatever came before the first. PlayLevel1 builds the script
 * that several facts share to play level 1 to its end.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using static HostProcess;

/// <summary>
/// One test a job of ../shared/JOBS.md, each through the host example.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Level 1 with the fire button (scheme 2): both waves cleared by shots, the bonus asteroid
    /// too, then the wait for the level's end. The commands in pick follow each small asteroid's
    /// end.
    /// </summary>
    static string PlayLevel1(string pick = "")
    {
        // One kill reports a shot touching a small asteroid, and one frame lets the game handle
        // it. Then the caller's commands run, so pick is repeated after each of the four
        // small-asteroid kills.
        string kill = "hit Shot(Clone) SmallAsteroid(Clone); frames 1; " + pick;
        // Only bare shows start pieces; show Background adds none. With a caller's trailing show,
        // the pieces are: 1, the first wave after 1.7 s; 2, after its two kills; 3, one second
        // into wave 2; and 4, the end of the level. Holding the fire button for 1.5 s makes shots
        // that the hit commands can name.
        return "click MainMenu onLevelSelected 1; frames 1; show Background; seconds 1.7; show; pointer FireButton down; seconds 1.5; pointer FireButton up; "
            + kill + kill + "show; seconds 1; show; seconds 1.6; " + kill + kill + "hit Shot(Clone) BonusAsteroid(Clone); frames 1; seconds 1.1; ";
    }

    [Fact]
    public void StartUpShowsTheMenuInTheCultureWithStoredSettingsAndKeepsTheGameState()
    {
        // The prefs string becomes two lines in playerprefs.txt. The three bare shows are the
        // menu, the game after Start, and the menu after going back. Text takes the last match, so
        // the German texts are read from the third show.
        string output = Run(NewData("sound=0 joystick=2"), "show; click MainMenu onStart; frames 2; show; click Menu onMainMenu; frames 2; show", "--culture", "de");
        Assert.Contains("GoogleAnalytics session start", output);
        Assert.Equal("Start", Text(output, "StartButton"));
        Assert.Equal("Bestenliste", Text(output, "LeaderboardButton"));
        Assert.Equal("Ton aus", Text(output, "SoundButton"));
        Assert.Equal("Joystick rechts", Text(output, "JoystickButton"));
        string[] shows = output.Split("time ");
        Assert.Contains("\nGameState ", shows[2]);
        // Assert.Single with a predicate fails on zero or on two matches. So going back to the
        // menu must leave exactly one GameState object, not add a second.
        Assert.Single(shows[3].Split('\n'), line => line.StartsWith("GameState "));
    }

    [Fact]
    public void SoundSwitchesAndIsStoredAcrossRuns()
    {
        string data = NewData();
        // With no prefs the sound starts on, so one click switches it off.
        string output = Run(data, "click MainMenu onSoundOnOff; show");
        Assert.Equal("Sound off", Text(output, "SoundButton"));
        Assert.Contains("volume 0", output);
        output = Run(data, "show; click MainMenu onSoundOnOff; show");
        // The trailing newline stops "volume 0" from matching the start of a longer value. The
        // first show of the second run must already be muted, read back from the stored setting.
        Assert.Contains("volume 0\n", output.Split("time ")[1]);
        Assert.Equal("Sound on", Text(output, "SoundButton"));
        Assert.Contains("volume 1", output.Split("time ")[2]);
        // After the second click the stored setting is back to sound=1.
        Assert.Contains("sound=1", File.ReadAllText(Path.Combine(data, "playerprefs.txt")));
    }

    [Fact]
    public void JoystickSchemeCyclesIsStoredAndSetsTheLevelUp()
    {
        string data = NewData();
        // Opening two levels keeps Start from playing level 1 and makes the game remember a
        // previous launch.
        Save(data, 2);
        // With no prefs, one click gives scheme 2, labelled "Joystick right".
        string output = Run(data, "click MainMenu onJoystickOnOff; show");
        Assert.Equal("Joystick right", Text(output, "JoystickButton"));
        Assert.Contains("Firebase user property joystick=joystick_2", output);
        // The scheme is read back in the second run. In a level, scheme 2 shows a FireButton, no
        // MoveButton, and the player's joystickWithMove field set to True.
        output = Run(data, "show; click MainMenu onLevelSelected 1; frames 2; show; show Player");
        Assert.Equal("Joystick right", Text(output, "JoystickButton"));
        Assert.Contains("user_settings control_joystick_2", output);
        Assert.Contains("\nFireButton ", output);
        Assert.DoesNotContain("\nMoveButton ", output);
        Assert.Equal("True", Field(output, "joystickWithMove"));
        // One more click moves from scheme 2 to scheme 1, labelled "Joystick left", and it is
        // stored as joystick=1.
        output = Run(data, "click MainMenu onJoystickOnOff; show");
        Assert.Equal("Joystick left", Text(output, "JoystickButton"));
        Assert.Contains("joystick=1", File.ReadAllText(Path.Combine(data, "playerprefs.txt")));
    }

    [Fact]
    public void StartPlaysLevel1AtFirstLaunchAndLaterOpensTheLevelList()
    {
        string data = NewData();
        // The data folder starts empty, so this is a first launch, and Start loads level 1
        // directly.
        string output = Run(data, "click MainMenu onStart; frames 2; show");
        Assert.Contains("Loaded level 1", output);
        Assert.Contains("\nLevel1(Clone) ", output);
        // The first run saved progress, so Start now opens the level list instead of loading a
        // level.
        output = Run(data, "click MainMenu onStart; frames 1; show");
        Assert.DoesNotContain("Loaded level", output);
        Assert.Equal("levels_menu", Last(output, "^GoogleAnalytics screen (.*)$"));
        Assert.Contains("\nLevelsPanel ", output);
        Assert.DoesNotContain("\nMenuPanel ", output);
    }

    [Fact]
    public void LevelListShowsLocksAndStarsAndLoadsOnlyOpenLevels()
    {
        string data = NewData();
        // Save(data, 2, 2): levels 1 and 2 are open, level 1 has 2 stars, and the rest have 0.
        Save(data, 2, 2);
        // The only bare show is the level list. Selecting locked level 3 must load nothing, and
        // selecting open level 2 loads it.
        string output = Run(data, "click MainMenu onStart; frames 1; show; click MainMenu onLevelSelected 3; frames 1; click MainMenu onLevelSelected 2; frames 2; show");
        Assert.Equal("Level 9", Text(output, "Level9"));
        string list = output.Split("time ")[1];
        // Level 1 shows its earned stars at alpha 1 and the unearned third star at alpha 0.25.
        // Open level 2 lists stars, and locked level 3 lists a Lock instead.
        Assert.Contains("Level1 [Untagged] (0.00, 0.00, 0.00) text \"Level 1\"\nStar [Untagged] (0.00, 0.00, 0.00) color RGBA(1.00, 1.00, 1.00, 1.00)\n"
            + "Star [Untagged] (0.00, 0.00, 0.00) color RGBA(1.00, 1.00, 1.00, 1.00)\nStar [Untagged] (0.00, 0.00, 0.00) color RGBA(1.00, 1.00, 1.00, 0.25)\nLevel2 ", list);
        Assert.Contains("text \"Level 2\"\nStar", list);
        Assert.Contains("text \"Level 3\"\nLock", list);
        Assert.DoesNotContain("Loaded level 3", output);
        Assert.Contains("Loaded level 2", output);
        Assert.Contains("\nLevel2(Clone) ", output);
    }

    [Fact]
    public void AboutBackAndEscapeNavigateAndEscapeOnTheMenuQuits()
    {
        string data = NewData();
        Save(data, 2);
        // The four bare shows come after: About; Escape from About; About then Back; Start then
        // Escape; and a further Escape on the menu.
        string output = Run(data, "click MainMenu onAbout; show; key Escape; frames 1; show; click MainMenu onAbout; click MainMenu onBack; show; "
            + "click MainMenu onStart; key Escape; frames 1; show; key Escape; frames 1; show");
        string[] shows = output.Split("time ");
        // Five pieces mean four bare shows, so the host still prints the show that follows Escape
        // on the menu.
        Assert.Equal(5, shows.Length);
        Assert.Contains("\nAboutPanel ", shows[1]);
        Assert.DoesNotContain("\nMenuPanel ", shows[1]);
        Assert.Contains("\nMenuPanel ", shows[2]);
        Assert.DoesNotContain("\nAboutPanel ", shows[2]);
        Assert.Contains("\nMenuPanel ", shows[3]);
        Assert.Contains("\nMenuPanel ", shows[4]);
        // Escape from the level list returns to the menu, and the list is no longer shown.
        Assert.DoesNotContain("\nLevelsPanel ", shows[4]);
    }

    [Fact]
    public void ProgressIsSavedAndAnUnreadableSaveGivesANewGame()
    {
        string data = NewData();
        // With an empty folder, Start begins a new game, and the save file must exist afterwards.
        Run(data, "click MainMenu onStart; frames 1");
        Assert.True(File.Exists(Path.Combine(data, "g_astr.dat")));
        // The save is read back, so this run opens the level list instead of loading level 1.
        Assert.DoesNotContain("Loaded level", Run(data, "click MainMenu onStart; frames 1"));
        // Unparseable content must be reported and then treated like a first launch, which loads
        // level 1.
        File.WriteAllText(Path.Combine(data, "g_astr.dat"), "not a save");
        string output = Run(data, "click MainMenu onStart; frames 1");
        Assert.Contains("Failed to LoadLevels.", output);
        Assert.Contains("Loaded level 1", output);
    }

    [Fact]
    public void TextsFollowTheCulture()
    {
        string data = NewData();
        Save(data, 2);
        // Two open levels make Start open the list, where level 4's label follows the French
        // culture.
        Assert.Equal("Niveau 4", Text(Run(data, "click MainMenu onStart; frames 1; show", "--culture", "fr-FR"), "Level4"));
        // Japanese texts are expected to fall back to English.
        Assert.Equal("Sound on", Text(Run(NewData(), "show", "--culture", "ja"), "SoundButton"));
    }

    [Fact]
    public void Level1RunsItsWavesToTheEnd()
    {
        // Scheme 2 provides the fire button that PlayLevel1 presses. The trailing bare show is
        // piece 4, and the LevelCompleteMenu show supplies the last "opened" field.
        string output = Run(NewData("joystick=2"), PlayLevel1() + "show; show LevelCompleteMenu");
        string[] shows = output.Split("time ");
        Assert.Contains("material = Nebula", output);
        // Piece 1 comes after 1.7 s, by which time both small asteroids of the first wave are up.
        Assert.Equal(2, Positions(shows[1], "SmallAsteroid(Clone)").Length);
        Assert.Contains("\nWaveText [Untagged] (0.00, 0.00, 0.00) text \"Completed\"", shows[2]);
        Assert.Contains("\nWaveText [Untagged] (0.00, 0.00, 0.00) text \"Wave 2\"", shows[3]);
        Assert.Contains("\nWaveWithLastBonusAsteroid(Clone) [Wave]", shows[3]);
        Assert.Contains("BonusAsteroid", output);
        Assert.Contains("\nLevelCompletePanel ", shows[4]);
        Assert.Equal("True", Field(output, "opened"));
        // The first asteroid of each wave is shot before the second spawns.
        output = Run(NewData("joystick=2"), "click MainMenu onStart; frames 2; pointer FireButton down; seconds 1.1; pointer FireButton up; hit Shot(Clone) SmallAsteroid(Clone); frames 1; seconds 0.6; show; "
            + "hit Shot(Clone) SmallAsteroid(Clone); frames 1; show; seconds 2.1; hit Shot(Clone) SmallAsteroid(Clone); frames 1; show");
        shows = output.Split("time ");
        Assert.DoesNotContain("WaveText", shows[1]);
        Assert.Single(Positions(shows[1], "SmallAsteroid(Clone)"));
        Assert.Equal("Completed", Text(shows[2], "WaveText"));
        Assert.Contains("\nWaveWithLastBonusAsteroid(Clone) ", shows[3]);
        // The bonus asteroid must not be an Enemy yet while wave 2 still has asteroids left.
        Assert.DoesNotContain("BonusAsteroid(Clone) [Enemy]", shows[3]);
    }

    [Fact]
    public void EachWaveSpawnsWhereItsCodeSays()
    {
        string data = NewData();
        Save(data, 9);
        // Each level from 2 to 9 gives two bare shows, on arrival and 1.1 s later. Level L's shows
        // are pieces 2L - 3 and 2L - 2, so level 2 gives pieces 1 and 2, and level 9 gives pieces
        // 15 and 16.
        string script = string.Join("", new[] { 2, 3, 4, 5, 6, 7, 8, 9 }.Select(level => "click MainMenu onLevelSelected " + level + "; frames 2; show; seconds 1.1; show; click Menu onMainMenu; frames 1; "));
        string[] shows = Run(data, script).Split("time ");
        // 16 / 9 * 5 is about 8.89: half the width of a 16:9 field whose half height is 5. onEdge
        // accepts a point within 0.5 of either edge.
        float right = 16 / 9f * 5;
        Func<float[], bool> onEdge = p => Math.Abs(Math.Abs(p[0]) - right) < 0.5f || Math.Abs(Math.Abs(p[2]) - 5) < 0.5f;
        Assert.True(onEdge(Positions(shows[2], "Asteroid(Clone)")[0]));
        // new float[3] is all zeros, so on arrival at level 2 the bonus asteroid sits at the
        // origin.
        Assert.Equal(new float[3], Positions(shows[1], "BonusAsteroid(Clone)")[0]);
        float[] horizontal = Positions(shows[4], "Dart(Clone)")[0];
        // Piece 4 is level 3 after 1.1 s. Its Dart is near the left edge, x about -8.89, with |z|
        // at most 3.
        Assert.True(Math.Abs(horizontal[0] + right) < 0.5f && Math.Abs(horizontal[2]) <= 3);
        float[] round = Positions(shows[6], "Asteroid(Clone)")[0];
        // The level 4 asteroid lies on a circle of radius between 8.89 * 1.1 - 0.5, about 9.28,
        // and 9.78. Its angle atan2(z, x) is between 1.4 and 1.7 rad, close to pi / 2, so it is on
        // the +z side.
        Assert.InRange(Math.Sqrt(round[0] * round[0] + round[2] * round[2]), right * 1.1 - 0.5, right * 1.1);
        Assert.InRange(Math.Atan2(round[2], round[0]), 1.4, 1.7);
        Assert.True(onEdge(Positions(shows[7], "BonusAsteroid(Clone)")[0]));
        Assert.Single(Positions(shows[9], "BonusAsteroid(Clone)"));
        float[] storm = Positions(shows[10], "SmallAsteroid(Clone)")[0];
        // Piece 10 is level 6 after 1.1 s, with a small asteroid within 0.5 of the corner (8.89,
        // 5).
        Assert.True(Math.Abs(storm[0] - right) < 0.5f && Math.Abs(storm[2] - 5) < 0.5f);
        Assert.True(onEdge(Positions(shows[11], "BonusAsteroid(Clone)")[0]));
        // Piece 14 is level 8 after 1.1 s, with exactly one Creator.
        Assert.Single(Positions(shows[14], "Creator(Clone)"));
        Assert.Contains("\nLevel8(Clone) ", shows[15]);
    }

    [Fact]
    public void EnemiesMoveAndCreatorsSpawnAndEndTheirWave()
    {
        string data = NewData("joystick=2");
        Save(data, 9);
        // Named-object shows print fields indented by four spaces, and the velocity values below
        // are read from them. The bare shows are: 1, level 2 after the push; 2 and 3, level 4 at 3
        // s and 4 s; and 4, 5 and 6, level 8 after its kills, 1.1 s later and 2.2 s after that.
        string output = Run(data, "click MainMenu onLevelSelected 2; frames 2; pointer FireButton down; seconds 1.7; pointer FireButton up; show Asteroid(Clone); "
            + "hit Shot(Clone) BonusAsteroid(Clone); frames 1; hit Pusher(Clone) Asteroid(Clone); show Asteroid(Clone); seconds 1.1; show; click Menu onMainMenu; frames 1; "
            + "click MainMenu onLevelSelected 4; frames 2; seconds 3; show; seconds 1; show; click Menu onMainMenu; frames 1; "
            + "click MainMenu onLevelSelected 3; frames 2; seconds 3; show Dart(Clone); show Drifter(Clone); click Menu onMainMenu; frames 1; "
            + "click MainMenu onLevelSelected 8; frames 2; pointer FireButton down; seconds 1.6; show SmallAsteroid(Clone); seconds 1.5; pointer FireButton up; "
            + "hit Shot(Clone) SmallAsteroid(Clone); frames 1; hit Shot(Clone) SmallAsteroid(Clone); frames 1; hit Shot(Clone) SmallAsteroid(Clone); frames 2; show; seconds 1.1; show; seconds 2.2; show");
        string[] fields = output.Split("\n    ");
        // "velocity = " has 11 characters, and "angularVelocity = " at the next line has 18. The
        // Substring calls cut these off, leaving the vector text.
        float[] velocity = Vector(fields.First(f => f.StartsWith("velocity")).Substring(11));
        // The asteroid's speed in the x-z plane is expected to be 2. For example, a velocity of
        // (1.2, 0, 1.6) gives sqrt(1.44 + 2.56) = 2.
        Assert.Equal(2, Math.Sqrt(velocity[0] * velocity[0] + velocity[2] * velocity[2]), 0.01);
        Assert.Equal(0.1f, Vector(fields.First(f => f.StartsWith("angularVelocity")).Substring(18))[1], 2);
        float[] pushed = Vector(fields.Where(f => f.StartsWith("velocity")).ElementAt(1).Substring(11));
        // The second velocity field is the asteroid's velocity after the Pusher hit. Its x must be
        // -1.5 times the first: for example, 1.2 becomes -1.8.
        Assert.Equal(-1.5f * velocity[0], pushed[0], 0.02);
        string[] shows = output.Split("time ");
        Assert.DoesNotContain("Pusher(Clone)", shows[1]);
        // Between 3 s and 4 s the Hunter moves about 2 along +z, while the RoseEnemy and the Snake
        // only have to move somewhere.
        Assert.InRange(Positions(shows[3], "Hunter(Clone)")[0][2] - Positions(shows[2], "Hunter(Clone)")[0][2], 1.9, 2.1);
        foreach (string enemy in new[] { "RoseEnemy(Clone)", "Snake(Clone)" })
            Assert.NotEqual(Positions(shows[2], enemy)[0], Positions(shows[3], enemy)[0]);
        string dart = Section(output, "Dart(Clone) ["), drifter = Section(output, "Drifter(Clone) [");
        float[] at = Vector(Field(dart, "localPosition")), toward = Vector(Field(dart, "velocity")), drift = Vector(Field(drifter, "velocity"));
        // A negative dot product of position and velocity means the Dart is heading back toward
        // the origin.
        Assert.True(at[0] * toward[0] + at[2] * toward[2] < 0);
        Assert.InRange(Math.Sqrt(drift[0] * drift[0] + drift[2] * drift[2]), 0, 3);
        // Somewhere after the first small-asteroid enemy line, a localScale below 1 is printed.
        Assert.Contains("localScale = (0.", output.Substring(output.IndexOf("SmallAsteroid(Clone) [Enemy]")));
        Assert.Equal("Completed", Text(shows[4], "WaveText"));
        Assert.Equal("Wave 2", Text(shows[5], "WaveText"));
        // By the third level 8 show, wave 2 has two small asteroids and two Darts.
        Assert.Equal(2, Positions(shows[6], "SmallAsteroid(Clone)").Length);
        Assert.Equal(2, Positions(shows[6], "Dart(Clone)").Length);
    }

    [Fact]
    public void ButtonsFireThrustAndTurnTheShip()
    {
        // With no prefs the default scheme shows a MoveButton. Exiting the pointer must release
        // it, just as an up does. The five Player shows split into pieces 1 to 4 of players.
        string output = Run(NewData(), "click MainMenu onStart; frames 2; pointer MoveButton down; seconds 1; show Player; show Engine; pointer MoveButton exit; frames 3; show Player; "
            + "pointer LeftButton down; seconds 0.5; pointer LeftButton up; frames 3; show Player; pointer RightButton down; seconds 1; pointer RightButton up; frames 3; show Player");
        string[] players = output.Split("\nPlayer [Player] ");
        Assert.Contains("move = True", players[1]);
        Assert.True(Vector(Field(players[1], "velocity"))[2] > 2);
        Assert.Equal("True", Field(output.Split("Engine [")[1], "enableEmission"));
        Assert.Contains("move = False", players[2]);
        // Turning left for 0.5 s leaves the y component of the rotation between -0.75 and -0.6.
        // Turning right for 1 s from there brings it to between 0.6 and 0.75.
        Assert.InRange(Quaternion(players[3])[1], -0.75f, -0.6f);
        Assert.InRange(Quaternion(players[4])[1], 0.6f, 0.75f);
        // Scheme 2 swaps thrust for a fire button. Holding it for 1 s gives 4 or 5 shots, which
        // are still present one second later.
        output = Run(NewData("joystick=2"), "click MainMenu onStart; frames 2; pointer FireButton down; seconds 1; pointer FireButton up; frames 3; show Player; seconds 1; show");
        Assert.Contains("fire = False", output);
        Assert.InRange(Positions(output, "Shot(Clone)").Length, 4, 5);
    }

    /// <summary>
    /// Reads the vector after the first "rotation " up to the first newline, so the rotation must
    /// be on the first line of the show. Index 1 of the result is the y component.
    /// </summary>
    static float[] Quaternion(string show) { return Vector(show.Substring(show.IndexOf("rotation ") + 9, show.IndexOf('\n') - show.IndexOf("rotation ") - 9)); }

    [Fact]
    public void FloatingJoystickFollowsTheFingerAndDrivesTheShip()
    {
        // The first touch, at (1000, 900), takes no part in the joystick. The second touch places
        // the base at (200, 200), and moving 100 to the right leaves the knob only 40 right of the
        // base. The player turns, and fire is on while the touch lasts.
        string touch = "click MainMenu onStart; frames 2; touch 1 Began 1000 900; frames 1; touch 2 Began 200 200; frames 1; touch 2 Moved 300 200; frames 1; show FloatingJoystick; show Knob; show Player; touch 2 Ended 300 200; frames 1; show Knob; show Player";
        string output = Run(NewData(), touch);
        Assert.Contains("FloatingJoystick [Untagged] (200.00, 200.00, 0.00)", output);
        Assert.Contains("Knob [Untagged] (240.00, 200.00, 0.00)", output);
        string[] players = output.Split("\nPlayer [Player] ");
        Assert.True(Quaternion(players[1])[1] > 0.05f);
        Assert.Contains("fire = True", players[1]);
        Assert.Contains("fire = False", players[2]);
        // Split piece 2 starts at the second Knob show, and the prefix is put back so that it
        // matches. Once the touch ends, the knob is back on the base.
        Assert.Contains("Knob [Untagged] (200.00, 200.00, 0.00)", output.Split("Knob [")[2].Insert(0, "Knob ["));
        // The same touch under scheme 2 is expected to thrust instead of fire.
        Assert.Contains("move = True", Run(NewData("joystick=2"), touch).Split("\nPlayer [Player] ")[1]);
        // The touch ends while the game is paused. After Continue, the knob must still be back on
        // the base with fire off, not stuck down.
        output = Run(NewData(), "click MainMenu onStart; frames 2; touch 2 Began 200 200; frames 1; touch 2 Moved 300 200; frames 1; key Escape; frames 1; touch 2 Ended 300 200; frames 1; "
            + "click Menu onContinue; frames 1; show Knob; show Player");
        Assert.Contains("Knob [Untagged] (200.00, 200.00, 0.00)", output);
        Assert.Contains("fire = False", output);
        // In the editor, the x axis drives the same turning and firing as the floating joystick,
        // and a zero axis stops firing.
        output = Run(NewData(), "click MainMenu onStart; frames 2; axis 1 0; frames 2; show Player; axis 0 0; frames 2; show Player", "--platform", "WindowsEditor");
        players = output.Split("\nPlayer [Player] ");
        Assert.Contains("fire = True", players[1]);
        Assert.True(Quaternion(players[1])[1] > 0.05f);
        Assert.Contains("fire = False", players[2]);
    }

    [Fact]
    public void DirectionJoystickTurnsTheShipAndItsButtonsSteer()
    {
        // A touch at (1500, 300) is expected to reach the direction joystick. Its OnLeft, OnRight
        // and OnTop calls set the player's left, right and move flags one by one.
        string output = Run(NewData(), "click MainMenu onStart; frames 2; touch 3 Began 1500 300; frames 1; touch 3 Stationary 1500 300; frames 1; show Player; touch 3 Ended 1500 300; frames 1; "
            + "click DirectionJoystick OnLeft true; click DirectionJoystick OnTop true; show Player; click DirectionJoystick OnLeft false; click DirectionJoystick OnRight true; click DirectionJoystick OnTop false; show Player");
        string[] players = output.Split("\nPlayer [Player] ");
        Assert.True(Quaternion(players[1])[1] < -0.05f);
        Assert.Contains("fire = True", players[1]);
        Assert.Contains("left = True", players[2]);
        Assert.Contains("move = True", players[2]);
        Assert.Contains("right = True", players[3]);
        Assert.Contains("move = False", players[3]);
        // As with the floating joystick, a touch that ends during pause must leave fire off after
        // Continue.
        output = Run(NewData(), "click MainMenu onStart; frames 2; touch 3 Began 1500 300; frames 1; key Escape; frames 1; touch 3 Ended 1500 300; frames 1; click Menu onContinue; frames 1; show Player");
        Assert.Contains("fire = False", output);
    }

    [Fact]
    public void WeaponsFireAtTheirRateWithDamageAndScaleAndAreUpgradedAndSwapped()
    {
        string data = NewData("joystick=2");
        Save(data, 9);
        // Twenty frames of holding fire give two shots, so the fire rate spaces shots about ten
        // frames apart.
        string fireTwice = "pointer FireButton down; frames 20; pointer FireButton up; frames 3; ";
        // The bare shows are: 1, the two basic shots; 2, after the blue gem; 3, after the gold
        // gem; and 4, level 3 after the ball gem. Each piece also holds the named-object show that
        // follows it, which is where the damage fields come from.
        string output = Run(data, "click MainMenu onLevelSelected 2; frames 2; seconds 1.1; " + fireTwice + "show; show Shot(Clone); "
            + "hit Shot(Clone) Asteroid(Clone); frames 1; hit Shot(Clone) Asteroid(Clone); frames 1; hit BlueGem(Clone) Player; seconds 0.3; "
            + "pointer FireButton down; frames 3; pointer FireButton up; frames 3; show; show Shot(Clone); "
            + "hit Shot(Clone) BonusAsteroid(Clone); frames 1; hit GoldGem(Clone) Player; seconds 0.3; pointer FireButton down; frames 3; pointer FireButton up; frames 3; show; "
            + "click Menu onMainMenu; frames 1; click MainMenu onLevelSelected 3; frames 2; seconds 1.1; " + fireTwice
            + "hit Shot(Clone) Dart(Clone); frames 1; hit BallGem(Clone) Player; seconds 0.3; pointer FireButton down; frames 3; pointer FireButton up; frames 3; show; show Ball(Clone)");
        string[] shows = output.Split("time ");
        Assert.Equal(2, Positions(shows[1], "Shot(Clone)").Length);
        // The basic weapon does damage 5 at scale 0.7. The blue gem raises it to level 2, with
        // damage 8 at scale 0.8, and adds 25 to the score.
        Assert.Equal("5", Field(shows[1], "damage"));
        Assert.Equal("(0.70, 0.70, 0.70)", Field(shows[1], "localScale"));
        Assert.Equal("2", Text(shows[2], "WeaponLabel"));
        Assert.Equal("25", Text(shows[2], "ScoreText"));
        Assert.DoesNotContain("BlueGem(Clone)", shows[2]);
        Assert.Equal("8", Field(shows[2], "damage"));
        Assert.Equal("(0.80, 0.80, 0.80)", Field(shows[2], "localScale"));
        // The gold gem replaces SimpleLazer with TripleLazer, which fires three shots per press.
        Assert.Contains("\nTripleLazer(Clone) ", shows[3]);
        Assert.DoesNotContain("\nSimpleLazer ", shows[3]);
        Assert.Equal(3, Positions(shows[3], "Shot(Clone)").Length);
        // The ball gem gives BallLazer, which fires two balls with damage 10.
        Assert.Contains("\nBallLazer(Clone) ", shows[4]);
        Assert.Equal(2, Positions(shows[4], "Ball(Clone)").Length);
        Assert.Equal("10", Field(shows[4], "damage"));
    }

    [Fact]
    public void AsteroidsLoseHpSplitDropGemsScoreAndHurtThePlayer()
    {
        string data = NewData("joystick=2");
        Save(data, 9);
        // The only named-object show is of the asteroid after its first hit, so the last hpValue
        // and localPosition fields in the output come from it.
        string output = Run(data, "click MainMenu onLevelSelected 2; frames 2; pointer FireButton down; seconds 1.2; pointer FireButton up; frames 3; "
            + "hit Shot(Clone) Asteroid(Clone); frames 1; show Asteroid(Clone); hit Shot(Clone) Asteroid(Clone); frames 1; show; "
            + "hit SmallAsteroid(Clone) Player; frames 1; hit SmallAsteroid(Clone) Player; frames 1; show; seconds 0.3; hit SmallAsteroid(Clone) Player; frames 1; show; "
            + "click Menu onMainMenu; frames 1; click MainMenu onLevelSelected 3; frames 2; seconds 1.1; pointer FireButton down; frames 3; pointer FireButton up; frames 3; "
            + "hit Shot(Clone) Dart(Clone); frames 1; hit BallGem(Clone) Player; seconds 0.3; pointer FireButton down; frames 3; pointer FireButton up; seconds 0.5; "
            + "hit Ball(Clone) Drifter(Clone); frames 1; show");
        string[] shows = output.Split("time ");
        Assert.Equal("5", Field(output, "hpValue"));
        float[] asteroid = Vector(Field(output, "localPosition"));
        // After the second hit the asteroid has split. Both small asteroids must lie within 0.2 of
        // its printed position, measured as |dx| + |dz|, and one blue gem drops.
        Assert.All(Positions(shows[1], "SmallAsteroid(Clone)"), p => Assert.InRange(Math.Abs(p[0] - asteroid[0]) + Math.Abs(p[2] - asteroid[2]), 0, 0.2));
        Assert.Equal(2, Positions(shows[1], "SmallAsteroid(Clone)").Length);
        Assert.Single(Positions(shows[1], "BlueGem(Clone)"));
        Assert.Equal("20", Text(shows[1], "ScoreText"));
        // Two hits one frame apart take only 20 from 100, and a third hit 0.3 s later takes
        // another 20.
        Assert.Contains("HpSlider [Untagged] (0.00, 0.00, 0.00) value 80\n", shows[2]);
        Assert.Contains("HpSlider [Untagged] (0.00, 0.00, 0.00) value 60\n", shows[3]);
        // Piece 4 ends the level 3 run, where a ball hitting a Drifter brings the score to 50.
        Assert.Equal("50", Text(shows[4], "ScoreText"));
        Assert.Single(Positions(shows[4], "Ball(Clone)"));
    }

    [Fact]
    public void GemsHealUpToTheStartHpAndScoreAndGo()
    {
        // The hit takes the hp to 80, and the kill scores 10. The red gem is expected to bring hp
        // back to 100, adding 5 to the score and disappearing.
        string output = Run(NewData("joystick=2"), "click MainMenu onStart; frames 2; seconds 1.1; hit SmallAsteroid(Clone) Player; pointer FireButton down; frames 3; pointer FireButton up; frames 3; "
            + "hit Shot(Clone) SmallAsteroid(Clone); frames 1; show; hit RedGem(Clone) Player; frames 1; show");
        string[] shows = output.Split("time ");
        Assert.Contains("HpSlider [Untagged] (0.00, 0.00, 0.00) value 80\n", shows[1]);
        Assert.Equal("10", Text(shows[1], "ScoreText"));
        Assert.Contains("HpSlider [Untagged] (0.00, 0.00, 0.00) value 100\n", shows[2]);
        Assert.Equal("15", Text(shows[2], "ScoreText"));
        Assert.DoesNotContain("RedGem(Clone)", shows[2]);
    }

    [Fact]
    public void WhatLeavesTheFieldWrapsAndTheIndicatorFollowsAlongTheEdge()
    {
        // The first Player show holds the position before wrapping, and the second holds it after
        // leave. Leaving with the indicator adds one, and hitting the boundary again removes it.
        string output = Run(NewData(), "click MainMenu onStart; frames 2; pointer MoveButton down; seconds 1; pointer MoveButton up; frames 3; show Player; "
            + "leave Player Boundary; show Player; leave Indicator Boundary; frames 2; show; hit Indicator Boundary; frames 1; show; show Background");
        float[] before = Vector(Field(Section(output, "Player ["), "localPosition")), after = Vector(Field(output.Split("\nPlayer [Player]")[2], "localPosition"));
        Assert.InRange(before[2], 2, 5);
        // The expected position after wrapping is worked out from the z that was printed before
        // it.
        Assert.Equal(new[] { 1, 0, 1 - before[2] }, after);
        string[] shows = output.Split("time ");
        Assert.Equal(new[] { 1, 5, -4.5f }, Positions(shows[1], "PlayerIndicator(Clone)")[0]);
        Assert.Empty(Positions(shows[2], "PlayerIndicator(Clone)"));
        // The background scale is 2 * 8.89 by 10, which prints as 17.78 and 10: the full field.
        Assert.Equal("(17.78, 1.00, 10.00)", Field(output, "localScale"));
    }

    [Fact]
    public void LevelEndGivesStarsByTheKillRatioOpensTheNextLevelAndSavesTheBest()
    {
        string data = NewData("joystick=2");
        // Only level 1 is open, so completing it must open level 2.
        Save(data, 1);
        // A red gem is picked up after each small-asteroid kill. Piece 4 is the end of the level,
        // and piece 5 is the level list after going back and pressing Start.
        string output = Run(data, PlayLevel1("hit RedGem(Clone) Player; frames 1; ") + "show; click LevelCompleteMenu OnMainMenu; frames 1; click MainMenu onStart; frames 1; show");
        string[] shows = output.Split("time ");
        Assert.Equal("110", Text(shows[4], "ScoreText"));
        // The level ends with two stars of three, and the same two stars then appear on level 1 in
        // the list.
        Assert.Contains("LevelCompletedText [Untagged] (0.00, 0.00, 0.00) text \"Level completed\"\nLeaderboardIcon [Untagged] (0.00, 0.00, 0.00)\n"
            + "Star [Untagged] (0.00, 0.00, 0.00) color RGBA(1.00, 1.00, 1.00, 1.00)\nStar [Untagged] (0.00, 0.00, 0.00) color RGBA(1.00, 1.00, 1.00, 1.00)\n"
            + "Star [Untagged] (0.00, 0.00, 0.00) color RGBA(1.00, 1.00, 1.00, 0.25)\n", shows[4]);
        Assert.Contains("text \"Level 1\"\nStar [Untagged] (0.00, 0.00, 0.00) color RGBA(1.00, 1.00, 1.00, 1.00)\nStar [Untagged] (0.00, 0.00, 0.00) color RGBA(1.00, 1.00, 1.00, 1.00)\n"
            + "Star [Untagged] (0.00, 0.00, 0.00) color RGBA(1.00, 1.00, 1.00, 0.25)\nLevel2 [Untagged] (0.00, 0.00, 0.00) text \"Level 2\"\nStar", shows[5]);
        Assert.Contains("text \"Level 3\"\nLock", shows[5]);
        Assert.Contains("Firebase user property completed_levels=1", output);
        string total = Last(output, "^ReportScore (\\d+)$");
        // The reported total must be at least 410, the level's 110 plus 300, and at most 7776.
        Assert.InRange(int.Parse(total), 110 + 300, 7776);
        // A new run sends the stored total to the leaderboard, and level 2 stays open.
        output = Run(data, "click MainMenu onLeaderboard; click MainMenu onStart; frames 1; show");
        Assert.Contains("PlayGames leaderboard LEADERBOARD_ID_PLACEHOLDER: " + total, output);
        Assert.Contains("text \"Level 2\"\nStar", output);
    }

    [Fact]
    public void ALethalHitEndsTheGameWithItsMenu()
    {
        // Five hits 0.3 s apart at 20 hp each use up the 100 hp the player starts with.
        string hit = "hit SmallAsteroid(Clone) Player; seconds 0.3; ";
        string output = Run(NewData(), "click MainMenu onStart; frames 2; seconds 1.6; " + hit + hit + hit + hit + hit + "show; seconds 2; show; "
            + "click GameOverMenu OnLeaderboards; click GameOverMenu OnAchievements; click GameOverMenu OnShare; click GameOverMenu OnNewGame; frames 2; show; "
            + "click GameOverMenu OnMainMenu; frames 2; show");
        string[] shows = output.Split("time ");
        // The bare shows are: 1, right after the last hit; 2, two seconds later, when the
        // game-over menu replaces the text; 3, after New game; and 4, after Main menu.
        Assert.Equal("Game over", Text(shows[1], "GameOverText"));
        Assert.DoesNotContain("\nPlayer ", shows[1]);
        Assert.Contains("Firebase event game_over time_of_game_sec=", output);
        Assert.Contains("GoogleAnalytics event game game_event game_over 1", output);
        Assert.DoesNotContain("GameOverText", shows[2]);
        Assert.Equal("Restart", Text(shows[2], "NewGameButton"));
        Assert.Equal("Main menu", Text(shows[2], "MainMenuButton"));
        Assert.Contains("PlayGames leaderboard", output);
        Assert.Contains("PlayGames achievements", output);
        Assert.Contains("GoogleAnalytics event menu click share 0", output);
        Assert.Contains("\nPlayer ", shows[3]);
        Assert.DoesNotContain("GameOverPanel", shows[3]);
        Assert.Contains("\nMainMenu ", shows[4]);
    }

    [Fact]
    public void PauseStopsTimeAndTheMenuResumesRestartsLeavesOrExits()
    {
        // Seven pieces mean six bare shows, so the show after onExit prints nothing.
        string output = Run(NewData(), "click MainMenu onStart; frames 2; key Escape; frames 1; show; seconds 1; show; key Escape; frames 1; show; pause on; frames 1; show; "
            + "click Menu onContinue; frames 1; show; click Menu onRestart; frames 2; click Menu onMainMenu; frames 2; show; click MainMenu onLevelSelected 1; frames 2; click Menu onExit; show");
        string[] shows = output.Split("time ");
        Assert.Equal(7, shows.Length);
        Assert.Contains("timeScale 0", shows[1]);
        Assert.Contains("\nPausePanel ", shows[1]);
        Assert.Equal("Continue", Text(shows[1], "ContinueButton"));
        // Piece 2 starts with the same time text as piece 1, even though a second was run while
        // paused.
        Assert.Equal(shows[1].Substring(0, 10), shows[2].Substring(0, 10));
        Assert.Contains("timeScale 1", shows[3]);
        Assert.DoesNotContain("\nPausePanel ", shows[3]);
        // "pause on" pauses the application and must open the pause panel as Escape does. Continue
        // closes it.
        Assert.Contains("\nPausePanel ", shows[4]);
        Assert.DoesNotContain("\nPausePanel ", shows[5]);
        Assert.Contains("\nMainMenu ", shows[6]);
        // The Split length is one more than the number of matches. Length - 2 == 2 therefore means
        // three level_started_1 events: from Start, Restart and the later level selection.
        Assert.Equal(2, output.Split("level_started_1").Length - 2);
        Assert.Contains("GoogleAnalytics event game game_event level_interrupted_1 0", output);
        Assert.Contains("Firebase event level_interrupted level=1", output);
        Assert.Contains("Menu.exit", output);
    }

    [Fact]
    public void PlayGamesSignsInAutomaticallyThreeTimesAndTheIconsFollow()
    {
        // With no stored count, sign-in happens without any click, and the leaderboard icon
        // appears at the end of the level.
        string output = Run(NewData("joystick=2"), PlayLevel1() + "show");
        Assert.Contains("PlayGames signed in", output);
        Assert.Contains("\nLeaderboardIcon ", output.Split("time ")[4]);
        // With GPS=3 the game does not sign in by itself and offers the login icon instead. One
        // click then signs in once, after the menu has opened, and the icons swap.
        output = Run(NewData("joystick=2 GPS=3"), PlayLevel1() + "show; click LevelCompleteMenu OnGoogleLogin; frames 1; show; click LevelCompleteMenu OnLeaderboards");
        string[] shows = output.Split("time ");
        Assert.Contains("\nGoogleLoginIcon ", shows[4]);
        Assert.DoesNotContain("\nLeaderboardIcon ", shows[4]);
        // A split length of 2 means exactly one sign-in line.
        Assert.Equal(2, output.Split("PlayGames signed in").Length);
        Assert.True(output.IndexOf("PlayGames signed in") > output.IndexOf("BaseMenu.open"));
        Assert.Contains("\nLeaderboardIcon ", shows[5]);
        Assert.DoesNotContain("\nGoogleLoginIcon ", shows[5]);
        Assert.Contains("PlayGames leaderboard LEADERBOARD_ID_PLACEHOLDER: no score", output);
    }

    [Fact]
    public void AnalyticsGetEveryEventWithItsNamesAndValues()
    {
        // The script covers the menu buttons, a full level 1 with a share, and an interrupted
        // level 2. Each listed line must appear somewhere in the output.
        string output = Run(NewData(), "click MainMenu onLeaderboard; click MainMenu onSettings; click MainMenu onAbout; click MainMenu onBack; click MainMenu onJoystickOnOff; "
            + PlayLevel1() + "click LevelCompleteMenu OnShare; click LevelCompleteMenu OnMainMenu; frames 1; click MainMenu onLevelSelected 2; frames 2; click Menu onMainMenu; frames 1");
        foreach (string line in new[] { "GoogleAnalytics dispatch", "GoogleAnalytics session start", "GoogleAnalytics screen main_menu", "GoogleAnalytics event menu click leaderboard 0",
            "GoogleAnalytics event menu click settings 0", "GoogleAnalytics event menu click about 0", "Firebase user property joystick=joystick_2",
            "GoogleAnalytics event menu click level_selected_1 1", "GoogleAnalytics event game user_settings control_joystick_2 1", "GoogleAnalytics event game game_event level_started_1 1",
            "Firebase event level_started level=1", "GoogleAnalytics event game game_event level_complited_1 1", "Firebase event level_complited level=1",
            "Firebase event game_win time_of_game_sec=", "Firebase user property completed_levels=1", "GoogleAnalytics event menu click share 0",
            "GoogleAnalytics event game game_event level_interrupted_2 0", "Firebase event level_interrupted level=2" })
            Assert.Contains(line, output);
    }

    [Fact]
    public void FontFollowsTheDensityAndTheStartButtonPulsesEvenWhilePaused()
    {
        // At density 1.5 the font size is 14 * 1.5 = 21. StartButton is shown twice, 20 frames
        // apart, both before the level and after pausing it.
        string output = Run(NewData("joystick=2"), "show StartButton; frames 20; show StartButton; " + PlayLevel1() + "key Escape; frames 2; show; show StartButton; frames 20; show StartButton", "--density", "1.5");
        Assert.Equal("21", Field(output, "fontSize"));
        // Each piece after the StartButton header starts with the rest of that line. Section from
        // its first space keeps the indented fields up to the next object, from which localScale
        // is read.
        string[] scales = output.Split("\nStartButton [Untagged] (0.00, 0.00, 0.00) rotation").Skip(1).Select(part => Field(Section(part, " "), "localScale")).ToArray();
        Assert.Equal(4, scales.Length);
        Assert.NotEqual(scales[0], scales[1]);
        Assert.Contains("timeScale 0", output.Split("time ").Last());
        // timeScale is 0 in the last show, yet the scale still changes, so the pulse runs even
        // while paused.
        Assert.NotEqual(scales[2], scales[3]);
        // On the editor platform the font size stays at the base size of 14.
        Assert.Equal("14", Field(Run(NewData(), "show StartButton", "--platform", "WindowsEditor"), "fontSize"));
    }

    [Fact]
    public void InvincibleModeHoldsHpAndArmsTheWeapon()
    {
        string hit = "hit SmallAsteroid(Clone) Player; seconds 0.3; ";
        // Six hits would end a normal game. With --invincible the hp stays at 100, and SimpleLazer
        // is set to damage 1000 and fire rate 0.1.
        string output = Run(NewData(), "click MainMenu onStart; frames 2; seconds 1.6; " + hit + hit + hit + hit + hit + hit + "show; show SimpleLazer", "--invincible");
        Assert.Contains("HpSlider [Untagged] (0.00, 0.00, 0.00) value 100\n", output);
        Assert.Equal("1000", Field(output, "damage"));
        Assert.Equal("0.1", Field(output, "fireRate"));
    }
}
