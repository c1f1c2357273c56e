/*
 * At Start, turns to face the object tagged "Player" and keeps a constant velocity toward where it
 * was then.
 */
using UnityEngine;

public class MoverToPoint : MonoBehaviour
{
	public float speed;

    private Transform player;

    // Use this for initialization
    void Start ()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        gameObject.transform.LookAt(player.position);
        GetComponent<Rigidbody>().velocity = transform.forward * speed;
    }
}
