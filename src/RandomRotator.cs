/*
 * Gives the rigidbody a random spin of up to tumble at Start. Frozen axes are zeroed and then,
 * like any exact zero, replaced by 0.1, so they still spin slowly.
 */
using UnityEngine;

public class RandomRotator : MonoBehaviour
{
	public float tumble;
    public bool FreezeX;
    public bool FreezeY;
    public bool FreezeZ;

    // Use this for initialization
    void Start ()
    {
        var randomVector = Random.insideUnitSphere;

        if(FreezeX)
        {
            randomVector.x = 0;
        }

        if (FreezeY)
        {
            randomVector.y = 0;
        }

        if (FreezeZ)
        {
            randomVector.z = 0;
        }

        if (randomVector.x == 0)
        {
            randomVector.x = 0.1f;
        }

        if (randomVector.y == 0)
        {
            randomVector.y = 0.1f;
        }

        if (randomVector.z == 0)
        {
            randomVector.z = 0.1f;
        }

        GetComponent<Rigidbody>().angularVelocity = randomVector * tumble;
    }
}
