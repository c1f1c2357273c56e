/*
 * After delay seconds from Start, moves straight toward the object tagged "Player" by at most
 * speed times frame time each frame, stopping on arrival.
 */
using UnityEngine;

public class MoverToPlayer : MonoBehaviour
{
	public float speed;
    public float delay;

    private Transform player;
    private float startTime;

    // Use this for initialization
    void Start ()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        startTime = Time.time;
    }

    void Update () {
        if (Time.time - startTime > delay)
        {
            var step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, step);
        }
    }
}
