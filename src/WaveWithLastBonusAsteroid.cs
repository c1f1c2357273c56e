using UnityEngine;

public class WaveWithLastBonusAsteroid : Wave1_2 {
    private bool bonusUsed = false;

    /// <summary>
    /// Places the spawn origin spawnRandomDelta beyond the camera's left and bottom edges.
    /// </summary>
    protected override void Start() {
        startTimeGame = Time.time;
        StartCoroutine(SpawnWaves());
        SceneRect sceneRect = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SceneRect>();
        x = sceneRect.left - spawnRandomDelta;
        z = sceneRect.bottom - spawnRandomDelta;
    }

    public override void KillEnemy() {
        // When the last remaining enemy is killed after every hazard has spawned, the bonus asteroid,
        // if set, spawns once before the kill is counted, so the wave does not end yet.
        if (GetEnemiesNumber() == 1 && numberSpawned == hazardCount && !bonusUsed && bonusAsteroid != null) {
            bonusUsed = true;
            GameObject clone = InstantiateEnemy(bonusAsteroid, GetSpawnPosition(), GetSpawnRotation());
            Vector3 target = GetTargetPoint();
            clone.transform.LookAt(target);
        }

        base.KillEnemy();
    }
}
