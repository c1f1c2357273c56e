/*
 * Trigger that reverses and scales the velocity of enemies entering it, multiplies their spin by
 * speed, and destroys itself waitTime seconds after its first hit.
 */
using UnityEngine;

public class Pusher : MonoBehaviour
{
    public float speed;
    public float waitTime;

    private float startTime;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            var enemyObject = other.gameObject;
            Rigidbody enemyRigidbody = enemyObject.GetComponent<Rigidbody>();            
            enemyRigidbody.velocity = enemyRigidbody.velocity * - speed;
            enemyRigidbody.angularVelocity = enemyRigidbody.angularVelocity * speed;

            // A startTime of zero marks that nothing has been hit yet, so only the first enemy
            // starts the countdown.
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
            var timePassed = Time.time - startTime;
            if (timePassed >= waitTime)
            {
                Destroy(gameObject);

            }

        }

    }
}
