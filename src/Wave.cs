/*
 * Spawns one wave of enemies and decides when it ends. Start resets the time scale and runs
 * SpawnWaves, which shows the caption through the WavesController passed to SetData. It then
 * spawns hazardCount enemies, one per spawnWait seconds, at positions, rotations and targets from
 * overridable methods. Every enemy goes through InstantiateEnemy, which counts it, and KillEnemy
 * lowers the count; when the last one dies under the conditions there, FinishWave notifies the
 * controller before and after waveWait. SetData must run before Start, because the caption needs
 * the controller.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Wave : MonoBehaviour
{
	public GameObject[] hazards;
	public Vector3 spawnValues;
	public int hazardCount;
	public float spawnWait = 1.0f;
	public float startWait = 2.0f;
	public float waveWait = 3.0f;

    protected float startTimeGame;
    protected int waveNumber;
    protected int numberSpawned;

    /// <summary>
    /// Live enemy count. It includes bonus enemies and enemies made by spawners, not only those
    /// from SpawnWaves.
    /// </summary>
    private int numberEnemy = 0;
	private WavesController wavesController;
    private GameController gameController;

    protected virtual void Start ()
    {
        Time.timeScale = 1.0f;

        startTimeGame = Time.time;
        StartCoroutine(SpawnWaves());
    }

    public void SetData(WavesController wavesController, int waveNumber)
    {
        this.wavesController = wavesController;
        this.waveNumber = waveNumber;
    }
    
    protected IEnumerator SpawnWaves()
	{
        wavesController.waveText.gameObject.SetActive(true);
        wavesController.waveText.text = Res.Loader.LoadText(Res.File.Text_Wave) + " " + waveNumber;

        yield return new WaitForSeconds (startWait);

        wavesController.waveText.gameObject.SetActive(false);

        for (int i = 0; i < hazardCount; ++i)
		{
            GameObject hazard = InstantiateEnemy(GetHazard(i),
			    GetSpawnPosition(),
                GetSpawnRotation());
            numberSpawned++;

            var targetPoint = GetTargetPoint();
            // Enemies face their target; a MoverToSin also needs the point itself, since it fixes
            // its direction at its own Start.
            hazard.transform.LookAt(targetPoint);
            MoverToSin mover = hazard.GetComponent<MoverToSin>();
            if (mover != null)
            {
                mover.SetTarget(targetPoint);
            }

            yield return new WaitForSeconds (spawnWait);
		}

		yield return new WaitForSeconds (waveWait);
    }

    protected virtual GameObject GetHazard(int index)
    {
        // Prefabs cycle: with 3 prefabs, index 4 uses prefab 1.
        return hazards[index % hazards.Length];
    }

    protected virtual Vector3 GetSpawnPosition()
    {
        return new Vector3(Random.Range(-spawnValues.x, spawnValues.x),
            spawnValues.y,
            spawnValues.z);
    }

    protected virtual Quaternion GetSpawnRotation()
    {
        return Quaternion.identity;
    }

    protected virtual Vector3 GetTargetPoint()
    {
        // The integer Random.Range excludes its maximum, so the target is a grid point with x and
        // z from 0 to 3.
        return new Vector3(Random.Range(0, 4), 0, Random.Range(0, 4));
    }
    
    public GameObject InstantiateEnemy(Object original, Vector3 position, Quaternion rotation)
    {
        var go = Instantiate(original, position, rotation) as GameObject;
        numberEnemy++;
        return go;
    }

    public virtual void KillEnemy()
    {
        numberEnemy--;

        // The wave ends only when the count reaches 0 after the intro delay, once every hazard has
        // spawned, and while the player is alive.
        if (numberEnemy == 0 && 
            numberSpawned == hazardCount &&
            Time.time - startTimeGame > startWait &&
            IsPlayLive())
        {
            StartCoroutine(FinishWave());
        }
    }

    bool IsPlayLive()
    {
        // The GameController is found on first use and then cached.
        if (gameController == null)
        {
            gameController = GameObject.FindGameObjectWithTag("GameController")
                .GetComponent<GameController>();
        }

        return gameController.playerHp > 0;
    }

    public int GetEnemiesNumber()
    {
        return numberEnemy;
    }

    IEnumerator FinishWave()
    {
        wavesController.OnPreWaveCompleted();

        yield return new WaitForSeconds(waveWait);

        wavesController.waveText.gameObject.SetActive(false);
        wavesController.OnWaveCompleted();        
	}
}
