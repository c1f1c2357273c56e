/*
 * Gives the rigidbody a random horizontal velocity whose magnitude is at most speed.
 */
using UnityEngine;

public class MoverToRandom : MonoBehaviour
{
	public float speed;
    
    void Start ()
    {
        Vector2 direction = Random.insideUnitCircle;
        GetComponent<Rigidbody>().velocity = new Vector3(direction.x, 0, direction.y) * speed;
    }
}
