/*
 * Drives the player ship from control calls. The Start and Stop methods set flags, Update fires
 * the child weapon while fire is set, and FixedUpdate applies thrust and turning to the rigidbody
 * and toggles the engine particles by speed. SetNewRotation handles the joystick, which turns the
 * ship and, depending on the stored "joystick" setting, either moves it or fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour 
{			
	public float speed;
	public float rotationSpeed;
	public float tilt;
	public Done_Boundary boundary;

    public ParticleSystem[] particleEngine;
    

    public float lastExplosion = 0;

    private bool left = false;
    private bool right = false;
    private bool move = false;
    private bool fire = false;

    private bool joystickWithMove;

    public float rotationSensitivity = 10;
    public float moveSensitivity = 34;
    // Use this for initialization
    void Awake ()
    {
        // This is the same setting GameController reads: a value above 1 makes the joystick
        // control movement, otherwise it controls firing.
        joystickWithMove = PlayerPrefs.GetInt("joystick", 1) > 1;
    }
    
    // Update is called once per frame
    void Update ()
    {
        if(fire)
        {
            Weapon weapon = gameObject.GetComponentInChildren<Weapon>();
            weapon.Fire();
        }
    }
        

    void FixedUpdate() 
	{	
        Rigidbody rb = GetComponent<Rigidbody>();

        if (move)
        {
            // Applied as force each physics step, so speed builds up gradually rather than being
            // set.
            rb.AddForce(transform.forward * speed);
        }
                    
        // If both left and right are set, left wins. The turn per step is rotationSpeed degrees
        // per second times the fixed step.
        if (left)
        {
            Quaternion deltaRotation = Quaternion.Euler(Vector3.up * -rotationSpeed * Time.fixedDeltaTime);
            rb.MoveRotation(rb.rotation * deltaRotation);
        }
        else if(right)
        {
            Quaternion deltaRotation = Quaternion.Euler(Vector3.up * rotationSpeed * Time.fixedDeltaTime);
            rb.MoveRotation(rb.rotation * deltaRotation);
        }

        // включаем эффекты двигателя, если корабль двигается в данный момент
        float velocityMagnitude = GetComponent<Rigidbody>().velocity.magnitude;
        // Engine particles emit only above 2 units per second.
        if (velocityMagnitude > 2)
        {
            foreach (var p in particleEngine)
            {
                p.enableEmission = true;
            }
        }
        else
        {
            foreach (var p in particleEngine)
            {
                p.enableEmission = false;
            }
        }
    }

    public void StartFire()
    {
        fire = true;
    }

    public void StopFire()
    {
        fire = false;
    }

    public void StartMove()
    {
        move = true;
    }

    public void StopMove()
    {
        move = false;
    }

     public void StartLeft()
    {
        left = true;
    }

    public void StopLeft()
    {
        left = false;
    }

    public void StartRight()
    {
        right = true;
    }

    public void StopRight()
    {
        right = false;
    }
    
    public void SetNewRotation(Vector2 vector)
    {
        var vectorMagnitude = vector.magnitude;

        // Below rotationSensitivity the ship does not turn, but any nonzero vector still fires or,
        // in move mode, moves once past moveSensitivity. Example: with the defaults 10 and 34, a
        // magnitude of 20 turns the ship without moving it.
        if (vectorMagnitude > Mathf.Epsilon)
        {
            //rotate
            if (vectorMagnitude > rotationSensitivity)
            {
                Rigidbody rb = GetComponent<Rigidbody>();
                // Each call covers 20% of the remaining angle toward the stick direction, with the
                // stick's x and y mapped onto world x and z.
                rb.MoveRotation(Quaternion.Slerp(rb.transform.rotation, Quaternion.LookRotation(new Vector3(vector.x, 0, vector.y)), 0.2f));
            }

            if (joystickWithMove)
            {
                move = vectorMagnitude > moveSensitivity;
            }
            else
            {
                fire = true;
            }
        }
        else
        {
            // A zero vector means the stick was released, so the action it controls stops.
            if (joystickWithMove)
            {
                move = false;
            }
            else
            {
                fire = false;
            }
        }
    }
}
