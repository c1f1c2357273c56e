/*
 * Wraps players and enemies around the play area when they leave this trigger volume, and destroys
 * anything else that leaves it except Indicator-tagged objects. It gets the area's edges from the
 * SceneRect on the assigned camera in Start, so it expects that component to be there. An
 * Indicator-tagged object that exits is remembered, and each Update places a reused marker on the
 * nearest edge, turned toward it. Re-entry hides the marker and clears the tracked object.
 */
using UnityEngine;

public class ContactWithBoundary : MonoBehaviour
{
    public GameObject Camera;
    public float offsetX;
    public float offsetY;
    public float sizeOfPlayerIndicator = 0.5f;
    public GameObject PlayerIndicatorPref;

    private SceneRect SceneRect;
    private GameObject ExitedObject;
    private GameObject PlayerIndicator;

    void Start()
    {
        SceneRect = Camera.GetComponent<SceneRect>();
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player" || other.tag == "Enemy")
        {
            // Overshoot past the right and top edges by absolute value, so the area is treated as
            // symmetric about the origin. Example with right 10 and top 6: an object at x 11, z 3
            // gives deltaX 1 and deltaZ -3, so it left through a side edge.
            float OtherX = other.transform.position.x,
                  OtherZ = other.transform.position.z,
                  deltaX = Mathf.Abs(OtherX) - Mathf.Abs(SceneRect.right),
                  deltaZ = Mathf.Abs(OtherZ) - Mathf.Abs(SceneRect.top);

            bool leftOrRightEdge = deltaX > deltaZ;
            if (leftOrRightEdge)
            {
                OtherX *= -1;
                // Past both edges at once, so both axes are mirrored and the object comes out at
                // the opposite corner.
                if (deltaZ > 0)
                {
                    OtherZ *= -1;
                }
            }
            else
            {
                OtherZ *= -1;
                if (deltaX > 0)
                {
                    OtherX *= -1;
                }
            }
            // Mirroring alone leaves the object as far outside the opposite edge as it was past
            // this one. Continuing the example, x becomes -11, and an offsetX of 2 moves it to -9,
            // inside the area.
            if (OtherX > 0)
            {
                OtherX -= offsetX;
            }
            else
            {
                OtherX += offsetX;
            }
            if (OtherZ > 0)
            {
                OtherZ -= offsetY;
            }
            else
            {
                OtherZ += offsetY;
            }

            // Height is reset to 0, which keeps wrapped objects on the play plane.
            other.transform.position = new Vector3(OtherX, 0, OtherZ);
        }
        else if (other.tag == "Indicator")
        {
            Debug.Log("INDICATOR");
            ExitedObject = other.gameObject;
        }
        else
        {
            Destroy(other.gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Indicator")
        {
            if (PlayerIndicator != null)
            {
                PlayerIndicator.SetActive(false);
            }
            ExitedObject = null;
        }
    }
    void Update()
    {
        // The marker is created once, the first time it is needed, and then only shown, hidden and
        // moved.
        if ((ExitedObject != null) && (PlayerIndicatorPref != null))
        {
            if (PlayerIndicator == null)
            {
                PlayerIndicator = Instantiate(PlayerIndicatorPref, Vector3.zero, Quaternion.Euler(new Vector3(90, 0, 0)));
            }
            if (!PlayerIndicator.activeSelf)
            {
                PlayerIndicator.SetActive(true);
            }

            Vector3 objectIndicatorPosition = ExitedObject.transform.position;
            float deltaX = Mathf.Abs(objectIndicatorPosition.x) - Mathf.Abs(SceneRect.right),
                    deltaZ = Mathf.Abs(objectIndicatorPosition.z) - Mathf.Abs(SceneRect.top);

            // Same edge test as on exit. The marker is inset from that edge by
            // sizeOfPlayerIndicator, its yaw points outward (90 right, -90 left, 0 top, 180
            // bottom), and the other axis is clamped into the area's range.
            bool leftOrRightEdge = deltaX > deltaZ;
            if (leftOrRightEdge)
            {
                if (objectIndicatorPosition.x > 0)
                {
                    objectIndicatorPosition.x = SceneRect.right - sizeOfPlayerIndicator;
                    PlayerIndicator.transform.localRotation = Quaternion.Euler(new Vector3(90, 90, 0));
                }
                else
                {
                    objectIndicatorPosition.x = SceneRect.left + sizeOfPlayerIndicator;
                    PlayerIndicator.transform.Rotate(Vector3.left);
                    PlayerIndicator.transform.localRotation = Quaternion.Euler(new Vector3(90, -90, 0));
                }
                objectIndicatorPosition.z = Mathf.Clamp(objectIndicatorPosition.z,
                    SceneRect.bottom, SceneRect.top);
            }
            else
            {
                if (objectIndicatorPosition.z > 0)
                {
                    objectIndicatorPosition.z = SceneRect.top - sizeOfPlayerIndicator;
                    PlayerIndicator.transform.localRotation = Quaternion.Euler(new Vector3(90, 0, 0));
                }
                else
                {
                    objectIndicatorPosition.z = SceneRect.bottom + sizeOfPlayerIndicator;
                    PlayerIndicator.transform.localRotation = Quaternion.Euler(new Vector3(90, 180, 0));
                }
                objectIndicatorPosition.x = Mathf.Clamp(objectIndicatorPosition.x,
                    SceneRect.left, SceneRect.right);
            }

            // Raised to height 5, so the marker sits above the play plane.
            objectIndicatorPosition.y = 5;
            PlayerIndicator.transform.position = objectIndicatorPosition;
        }
    }
}
