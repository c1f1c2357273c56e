/*
 * Spawns the bonus asteroid, when one is set, at a spawn position and turns it to face a target
 * point.
 */
using UnityEngine;

public class WaveSpiral : Wave1_2 {
    protected override void InitBonusAsteroid() {
        if (bonusAsteroid != null) {
            GameObject clone = InstantiateEnemy(bonusAsteroid, GetSpawnPosition(), Quaternion.identity);
            Vector3 target = GetTargetPoint();
            clone.transform.LookAt(target);
        }
    }
}
