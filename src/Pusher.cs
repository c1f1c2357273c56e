using UnityEngine;

public class Pusher : MonoBehaviour
{
    public float speed;
    public float waitTime;

    private float startTime;

    void OnTriggerEnter(Collider other)
    {
        // Enemies entering the trigger are bounced back scaled by speed, and their spin is scaled
        // too.
        if (other.tag == "Enemy")
        {
            var enemyObject = other.gameObject;
            Rigidbody anyOneRigidbody = enemyObject.GetComponent<Rigidbody>();            
            anyOneRigidbody.velocity = anyOneRigidbody.velocity * - speed;
            anyOneRigidbody.angularVelocity = anyOneRigidbody.angularVelocity * speed;

            // The lifetime timer starts on the first hit only; later hits do not extend it.
            if(startTime == 0)
            {
                startTime = Time.time;
            }
        }
    }

    void Update()
    {
        if(startTime > 0)
        {
            var timeNow = Time.time - startTime;
            if (timeNow >= waitTime)
            {
                Destroy(gameObject);

            }

        }

    }
}
