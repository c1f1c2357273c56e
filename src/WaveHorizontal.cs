/*
 * Wave variant that spawns the first half of the hazards beyond the left edge and the rest
 * mirrored on the right. Each spawns at a random z within 60% of the half-height and heads
 * straight to x 0 at that z.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaveHorizontal : Wave
{
    public float spawnRandomDelta;

    private float x;
    private float z;
    private int index;
    private float lastZ;

    protected override void Start()
    {
        base.Start();

        SceneRect sceneRect = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SceneRect>();
        x = sceneRect.left - spawnRandomDelta;
        z = sceneRect.bottom - spawnRandomDelta;
    }

    protected override Vector3 GetSpawnPosition()
    {
        Vector3 res;
        float zVar = z * 0.6f;
        lastZ = Random.Range(zVar, Mathf.Abs(zVar));

        // Integer division: with 5 hazards, indices 0 and 1 spawn on the left and 2 to 4 on the
        // right.
        if (index < hazardCount / 2)
        {
            res = new Vector3(x, 0, lastZ);
        }
        else
        {
            res = new Vector3(Mathf.Abs(x), 0, lastZ);
        }

        index++;

        return res;
    }

    protected override Vector3 GetTargetPoint()
    {
        return new Vector3(0, 0, lastZ);
    }
}
