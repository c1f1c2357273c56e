/*
 * Flies the object toward a point near the origin for one second, then moves it along a rose-like
 * curve around the position it reached.
 */
using UnityEngine;

public class MoverRose : MonoBehaviour
{
    public float radius = 8;
    public float speed = 2.5f;
    
    Rigidbody rb;
    float cx;
    float cz;
    float angle = 0;
    float startTime;

    // Use this for initialization
    void Start ()
    {
        rb = GetComponent<Rigidbody>();

        // The integer overload of Random.Range excludes its maximum, so each coordinate is -1 or
        // 0.
        var newPos = new Vector3(Random.Range(-1, 1), 0, Random.Range(-1, 1));
        gameObject.transform.LookAt(newPos);
        rb.velocity = transform.forward * (speed * 1.5f);
        startTime = Time.time;
    }
    
    void Update ()
    {
        if (Time.time - startTime < 1)
        {
            return;
        }

        // Zero in both cx and cz marks the centre as not yet captured, so it is taken from the
        // first frame after the first second.
        if(cx == 0 && cz == 0)
        {
            cx = transform.position.x;
            cz = transform.position.z;
        }

        angle = angle + Time.deltaTime * speed;

        // r follows sin(angle/3) and is capped at radius; negative values swing the point to the
        // opposite side of the centre.
        float r = Mathf.Min(radius, radius * Mathf.Sin((1f / 3f) * angle));
        float x = cx + r * Mathf.Cos(angle);
        float z = cz + r * Mathf.Sin(angle);

        rb.MovePosition(new Vector3(x, 0.0f, z));
    }
}
