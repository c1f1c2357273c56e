/*
 * Moves toward a target while swaying sideways: the velocity is the target direction at speed plus
 * a perpendicular sine term.
 */
using UnityEngine;

public class MoverToSin : MonoBehaviour
{
	public float speed;
    public float amplitude;
    public float frequency;

    private Vector3 targetPosition;
    private Rigidbody rb;
    private float startTime;
    private Vector3 direct;
    private Vector3 orthogonal;

    // Use this for initialization
    void Start ()
    {
        rb = GetComponent<Rigidbody>();
        startTime = Time.time;
        // SetTarget must run before Start, because the direction is fixed here; Wave calls it
        // right after instantiating the enemy.
        direct = (targetPosition - transform.position).normalized;
        orthogonal = new Vector3(-direct.z, 0, direct.x);
    }

    void Update ()
    {
        var time = Time.time - startTime;

        rb.velocity = direct * speed
            + orthogonal * amplitude * Mathf.Sin(frequency * time);
    }

    public void SetTarget(Vector3 targetPosition)
    {
        this.targetPosition = targetPosition;
    }
}
