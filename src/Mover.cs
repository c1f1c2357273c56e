/*
 * Launches the rigidbody once, at Start, along its forward direction at speed.
 */
using UnityEngine;

public class Mover : MonoBehaviour
{
	public float speed;
    
    void Start ()
    {
        GetComponent<Rigidbody>().velocity = transform.forward * speed;
    }
}
