/*
 * Varies spawn positions between two regions, aims at random points near the origin and spawns the
 * bonus asteroid at most once.
 */
using UnityEngine;
using System;

public class WaveStorm : Wave1_2 {
    private int index = 0;
    private bool bonusUsed = false;
    public int changeNumber = 5;

    void Start () {
        base.Start();
    }

    protected override void InitBonusAsteroid() {
        if (!bonusUsed && bonusAsteroid != null) {
            bonusUsed = true;
            GameObject clone = InstantiateEnemy(bonusAsteroid, GetSpawnPosition(), GetSpawnRotation());            
            Vector3 target = GetTargetPoint();
            clone.transform.LookAt(target);
        }
    }

    protected override Vector3 GetSpawnPosition() {
        index++;
        // From wave 2 on, every changeNumber-th call (the 5th, 10th and so on with the default 5)
        // spawns within spawnRandomDelta below x and z; other calls spawn within spawnRandomDelta
        // above the absolute values of x and z.
        if (waveNumber > 1 && index > 1 && index % changeNumber == 0) {
            return  new Vector3(UnityEngine.Random.Range(x - spawnRandomDelta, x), 0.0f, UnityEngine.Random.Range(z - spawnRandomDelta, z));
        } else
            return  new Vector3(UnityEngine.Random.Range(Mathf.Abs(x) + spawnRandomDelta, Mathf.Abs(x)), 0.0f, UnityEngine.Random.Range(Mathf.Abs(z) + spawnRandomDelta, Mathf.Abs(z)));
    }

    protected override Vector3 GetTargetPoint() {
        // Picks a random point in the square from the origin to spawnRandomDelta on x and z.
        return new Vector3(UnityEngine.Random.Range(0f, spawnRandomDelta), 0 , UnityEngine.Random.Range(0f, spawnRandomDelta));
    }
}
