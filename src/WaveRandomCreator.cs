using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fetched component is never used.
/// </summary>
public class WaveRandomCreator: Wave1_2
{
    // Use this for initialization
    void Start()
    {
        base.Start();

        RandomCreator rc = hazards[0].GetComponent<RandomCreator>();
    }

    // Update is called once per frame
    void Update()
    {

    }   
}
