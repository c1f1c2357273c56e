/*
 * Wave variant that spawns enemies around a circle of 1.1 times the scene's right edge, aimed near
 * the origin, plus an optional bonus asteroid.
 */
using UnityEngine;

public class WaveRound: Wave
{
    public GameObject bonusAsteroid;

    protected int i;
    protected float angle;
    protected float radius;

    protected override void Start()
    {
        base.Start();

        SceneRect sceneRect = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SceneRect>();
        radius = sceneRect.right * 1.1f;
        // Cos and Sin take radians.
        angle = 360f / hazards.Length * Mathf.Deg2Rad;
        i = 1;

        if (bonusAsteroid != null)
        {
            InstantiateEnemy(bonusAsteroid, Vector3.zero, Quaternion.identity);
        }
    }

    protected override Vector3 GetSpawnPosition()
    {
        // i starts at 1, so the first enemy is one step past angle 0. The step comes from the
        // prefab count, so 4 prefabs give 90 degrees.
        var x = radius * Mathf.Cos(angle * i);
        var z = radius * Mathf.Sin(angle * i);

        i++;

        return new Vector3(x, 0, z);
    }

    protected override Vector3 GetTargetPoint()
    {
        return new Vector3(Random.Range(-1, 1), 0, Random.Range(-1, 1));
    }
}
