/*
 * Spawner enemy that, after one frequencyCreate delay, emits bursts through the shared Wave so
 * they count toward its enemy total. For each hazard prefab it creates hazardCount copies at
 * spread angles with jittered speed, then waits frequencyCreate before the next prefab. After
 * spawning, Update counts this spawner dead when it is the only enemy left and the wave's first
 * hazard is of this type.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RandomCreator2 : MonoBehaviour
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
        
        for (int k = 0; k < hazards.Length; k++)
        {
            // 360 / hazardCount is integer division; with 8 it is 45, and each later prefab
            // narrows the step by 1 degree.
            float angle = 360 / (hazardCount) - k;

            for (int i = 0; i < hazardCount; ++i)
            {
                var startAngle = angle * (i + 1) * Random.Range(0.7f, 0.95f);
                GameObject hazard = wave.InstantiateEnemy(hazards[k],
                  transform.position,
                  Quaternion.Euler(0, startAngle, 0));

                Mover mover = hazard.GetComponent<Mover>();
                if (mover != null)
                {
                    var speed = mover.speed;
                    // Example: a speed of 5 becomes a random value between 4 and 6.
                    mover.speed = Random.Range(speed - 1, speed + 1);
                }

                hazard.AddComponent<ScalerDuringInit>();
            }

            yield return new WaitForSeconds(frequencyCreate);
        }

        inited = true;

    }
    // Update is called once per frame
    void Update()
    {
        if (inited && wave.GetEnemiesNumber() == 1 && 
            wave.hazards[0].GetComponent<RandomCreator2>() != null)
        {
            wave.KillEnemy();
        }
    }
    
}
