/*
 * Wave variant that spawns enemies on the edges of the camera's scene rectangle and may add one
 * bonus asteroid at the origin, counted as an enemy. x and z hold the rectangle's left and bottom,
 * and their absolute values serve as the opposite edges, so the rectangle is treated as symmetric
 * about the origin.
 */
using UnityEngine;

public class Wave1_2: Wave
{
    public GameObject bonusAsteroid;
    public float spawnRandomDelta;

    protected float x;
    protected float z;

    protected override void Start()
    {
        base.Start();

        SceneRect sceneRect = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SceneRect>();
        x = sceneRect.left;
        z = sceneRect.bottom;

        InitBonusAsteroid();
    }

    protected virtual void InitBonusAsteroid()
    {
        if (bonusAsteroid != null)
        {
            InstantiateEnemy(bonusAsteroid, Vector3.zero, Quaternion.identity);
        }
    }

    protected override Vector3 GetSpawnPosition()
    {
        Vector3 res;
        // Integer Range(1, 5) picks 1 to 4: the far z edge, the far x edge, the near x edge or the
        // near z edge, each inset by spawnRandomDelta along its length.
        switch (Random.Range(1, 5))
        {
            case 1:
                res = new Vector3(
                    Random.Range(x + spawnRandomDelta, Mathf.Abs(x) - spawnRandomDelta),
                    0, Mathf.Abs(z));
                break;
            case 2:
                res = new Vector3(Mathf.Abs(x), 0,
                    Random.Range(z + spawnRandomDelta, Mathf.Abs(z) - spawnRandomDelta));
               break;
            case 3:
                res = new Vector3(x, 0,
                    Random.Range(z + spawnRandomDelta, Mathf.Abs(z) - spawnRandomDelta));
               break;
            case 4:
                res = new Vector3(Random.Range(x + spawnRandomDelta, Mathf.Abs(x) - spawnRandomDelta),
                    0, z);
                break;
            default:
                res = new Vector3(Random.Range(x + spawnRandomDelta, Mathf.Abs(x) - spawnRandomDelta),
                    0, Mathf.Abs(z));
                break;
        }

        return res;
    }
}
