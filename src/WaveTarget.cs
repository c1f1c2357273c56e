/*
 * Spawns the bonus asteroid, if one is set, at a spawn position and rotates it to look at a target
 * point.
 */
using UnityEngine;

public class WaveTarget : Wave1_2 {
    protected override void InitBonusAsteroid() {
        if (bonusAsteroid != null) {
            GameObject clone = InstantiateEnemy(bonusAsteroid, GetSpawnPosition(), Quaternion.identity);                        
            Vector3 target = GetTargetPoint();
            clone.transform.LookAt(target);
        }
    }
}
