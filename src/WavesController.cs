/*
 * Runs a level's waves in sequence: the level is looked up from the global game state, and each
 * wave prefab is instantiated and handed this controller and its 1-based number. When a wave
 * reports completion, the next wave starts, or the game controller is told that the level is
 * complete.
 */
using UnityEngine;
using UnityEngine.UI;

public class WavesController : MonoBehaviour {
    public Text waveText;

    private GameObject currentWave;
    private GameController gameController;
    private LevelObj currentLevel;
    private int waveNumber = 1;

    void Awake() {
        GameObject gameControllerObject = GameObject.FindGameObjectWithTag("GameController");
        if (gameControllerObject != null) {
            gameController = gameControllerObject.GetComponent<GameController>();
        }
        if (gameController == null) {
            Debug.Log("Cannot find 'GameController' script");
        }

        LevelsHolder levelsHolder = GetComponent<LevelsHolder>();
        currentLevel = levelsHolder.getLevelById(GameState.sState.currentLevel).GetComponent<LevelObj>();
    }

    void Start() {
        gameController.OnLevelStarted();
        InitWave();
    }

    public void OnPreWaveCompleted() {
        waveText.gameObject.SetActive(true);
        waveText.text = Res.Loader.LoadText(Res.File.Text_Completed);
    }

    public void OnWaveCompleted() {
        Destroy(currentWave);
        
        waveNumber++;

        // With 3 waves, completing wave 3 makes waveNumber 4, which ends the level.
        if (waveNumber <= currentLevel.waves.Length) {
            InitWave();
        } else {
            gameController.OnLevelComplited();
        }
    }

    private void InitWave() {
        int index = getWaveIndex();
        currentWave = Instantiate(currentLevel.waves[index], Vector3.zero, Quaternion.identity);
        Wave wave = currentWave.GetComponent<Wave>();
        wave.SetData(this, waveNumber);
    }

    private int getWaveIndex() {
        // Maps the 1-based wave number to an array index, reusing the last wave if the number runs
        // past the end.
        int index = waveNumber - 1;
        return (index < currentLevel.waves.Length) ? index : currentLevel.waves.Length - 1;
    }
}
