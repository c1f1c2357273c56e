using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RandomCreator : MonoBehaviour
{
    public GameObject[] hazards;
    public int hazardCount;
    public float frequencyCreate = 1.0f;

    private Wave wave;
    private bool inited = false;

    // Use this for initialization
    void Start ()
    {
        wave = GameObject.FindGameObjectWithTag("Wave").GetComponent<Wave>();
        StartCoroutine(SpawnHazards());
    }
    
    protected IEnumerator SpawnHazards()
    {
        yield return new WaitForSeconds(frequencyCreate);
        
        // Integer division: 360 / 7 gives 51, not 51.43. hazardCount of 0 throws.
        float angle = 360 / (hazardCount);

        for (int i = 0; i < hazardCount; ++i)
        {
            // Each spawn is jittered to 70–95% of its even angle, so the fan is uneven and
            // narrower than a full circle.
            var startAngle = angle * (i + 1) * Random.Range(0.7f, 0.95f);
            GameObject hazard = wave.InstantiateEnemy(hazards[i % hazards.Length],
              transform.position,
              Quaternion.Euler(0, startAngle, 0));

            Mover mover = hazard.GetComponent<Mover>();
            if (mover != null)
            {
                var speed = mover.speed;
                mover.speed = Random.Range(speed - 1, speed + 1);
            }

            // Spawns are staggered by frequencyCreate, with prefabs cycling through the hazards
            // array.
            hazard.AddComponent<ScalerDuringInit>();

            yield return new WaitForSeconds(frequencyCreate);
        }

        inited = true;
    }
    // Update is called once per frame
    void Update()
    {
        // Once spawning ends, if this creator is the only enemy left and the wave's first hazard is
        // a creator of this kind, it counts itself dead so the wave can finish.
        if (inited && wave.GetEnemiesNumber() == 1 && 
            wave.hazards[0].GetComponent<RandomCreator>() != null)
        {
            wave.KillEnemy();
        }
    }
    
}
