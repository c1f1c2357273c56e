/*
 * Holds game-wide progress (level list, per-level scores, first-launch flag, version) as one
 * shared instance. The instance is loaded from disk through Saver on first access, or built fresh
 * and written back when no valid save exists. Score changes go through setNewScoreForLevel, which
 * saves at once, and getTotalScore sums them for the leaderboard.
 */
using UnityEngine;
using System.Collections;

/**
 * Класс содержит параметры игры в целом, и записывает свое состояние в файл.
 * 
 */
[System.Serializable]
public class Game
{
    [System.NonSerialized]
    public static int currentVersion = 2;
    [System.NonSerialized]
    public static readonly int MAX_SCORE = 7777;

    public System.Collections.ArrayList levels;         // Уровни игры

    public bool firstLaunch;    // признак первого запуска игры
    public int version;         // версия игры

    public int[] scores;

    [System.NonSerialized]
    private static Game sGame;

    /// <summary>
    /// If Saver.LoadGame returns null (no file, or a file it cannot read), a new default game is
    /// built and saved at once, replacing any broken file.
    /// </summary>
    public static Game getGame()
    {
        if (sGame == null)
            sGame = Saver.LoadGame();

        if (sGame == null)
        {
            sGame = init();
            sGame.save();
        }

        return sGame;
    }

    /// <summary>
    /// Serializes the shared sGame through Saver, not necessarily the object it is called on.
    /// </summary>
    public void save()
    {
        if (sGame != null)
        {
            Saver.SaveLevels(sGame);
            Debug.Log("Save game.");
        }
        else
            Debug.Log("Can't save - game is null!");
    }

    /// <summary>
    /// A score only ever goes up, and only to values below MAX_SCORE: with 100 stored, 150 is kept
    /// and saved, while 90 or 7777 are ignored.
    /// </summary>
    public void setNewScoreForLevel( int level, int newScore )
    {
        // fix level overflow
        if (level >= 0 && level < levels.Capacity)
        {
            float oldScore = scores[level];
            if (newScore > oldScore && newScore < MAX_SCORE)
            {
                scores[level] = newScore;
                save();
            }
        }
    }

    public int getTotalScore()
    {
        int total = 0;
        if (scores != null)
        {
            foreach (int score in scores) total += score;
        }
        return total;
    }

    /**
     * Создаем массив уровней.
     * Первый и второй уровни - открыты.
     */
    private static Game init()
    {
        int size = 9;
        var game = new Game();
        var levels = new System.Collections.ArrayList(size);

        game.version = 1;
        game.firstLaunch = true;
        game.scores = new int[size];

        for (int i = 0; i < size; i++)
        {
            var level = new Level();
            int index = i + 1;
            level.name = "Level " + index;
            level.number = index;
            level.opened = (i == 0 || i == 1) ? true : false;
            level.stars = 0;

            levels.Add(level);
        }

        // сохраняем уровни в игре
        game.levels = levels;

        return game;
    }
   

}
