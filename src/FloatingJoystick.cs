/*
 * Runs a floating on-screen joystick. A touch that begins in the lower-left screen area moves the
 * joystick base under the finger. While that finger is held, its offset from the base becomes a
 * shorter knob offset. OnJoystickChanged places the knob, raises onJoystickChangedEvent and steers
 * the PlayerController with the same vector. Lifting the finger sends a zero vector.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingJoystick : MonoBehaviour {

	private static readonly bool debug = false;

	public PlayerController playerController;

	public RectTransform joystickFloatingRt;

	protected RectTransform joystickStaticRt;

	protected float radius;

	private float left;

	private float top;

	private float right;

	private float bottom;

	private float centerX;

	private float centerY;
	
	private float floatingCenterX;
	
	private float floatingCenterY;

	public Vector2Event onJoystickChangedEvent = new Vector2Event();


	public bool showJoystickOnPC = true;

	/// <summary>
	/// Largest knob offset. Start and each new touch set it to half the knob rect's width.
	/// </summary>
	private float maxFloatingRadius = 20f;

	/// <summary>
	/// Stays -1 while no finger drives the joystick. Otherwise it holds the fingerId of the touch
	/// that began it, so other fingers are ignored.
	/// </summary>
	private int fingerId = -1;


	protected virtual void Start () {
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			if (!showJoystickOnPC) {
				gameObject.GetComponent<Image>().color = new Color(0, 0, 0, 0);
				if (joystickFloatingRt != null) {
					joystickFloatingRt.gameObject.GetComponent<Image>().color =  new Color(0, 0, 0, 0);
				}
			}
		}

		joystickStaticRt = gameObject.GetComponent<RectTransform>();

		if (joystickFloatingRt != null) {
			floatingCenterX = joystickFloatingRt.position.x;
			floatingCenterY = joystickFloatingRt.position.y;

			maxFloatingRadius = joystickFloatingRt.rect.width / 2f;
		}

		centerX = joystickStaticRt.position.x;
		centerY = joystickStaticRt.position.y;


		float width = joystickStaticRt.rect.width /2;
		float height = joystickStaticRt.rect.height / 2;
		// A quarter of the smaller side: a 200x100 rect gives halves of 100 and 50, so the radius
		// is 25.
		radius = Mathf.Min(width, height) / 2;

		left = centerX - width;
		right = centerX  + width;
		bottom = centerY - height;
		top = centerY + height;

		if (debug) {
			Debug.Log("left = " + left + ", right = " + right + ", top = " + top + ", bottom = " + bottom);
        }
	}
	

	protected virtual void Update () {
		
		foreach (Touch touch in Input.touches)
		{
			// Touches are ignored while time is stopped, as BaseMenu does with a pause, so the
			// joystick stays still under pause panels; a finger that lifts is still let go.
			if (Time.timeScale <= Mathf.Epsilon && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
			{
				continue;
			}
			switch(touch.phase)
			{
			case TouchPhase.Began:
				if (fingerId == -1)
				{
					Debug.Log("Began");
					if (hitOnDisplay(touch.position))
						fingerId = touch.fingerId;
				}
				break;
				
				
			case TouchPhase.Stationary:
				if (fingerId == touch.fingerId)
				{
					calculateJoystickPosition(touch.position);
				}
				break;
				
			case TouchPhase.Moved:
				if (fingerId == touch.fingerId)
				{
					calculateJoystickPosition(touch.position);
				}
				break;
				
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				if (fingerId == touch.fingerId)
				{
					Debug.Log("Ended");
					fingerId = -1;
					OnJoystickChanged(Vector2.zero);
				}
				break;
			}
		}
	}
	
	protected void calculateJoystickPosition(Vector2 position) {
		
		float newX = position.x - centerX;
		float newY = position.y - centerY;
		OnJoystickChanged(new Vector2(newX, newY));
	}
	
	private bool hitOnDisplay(Vector2 position) {

		float x = position.x;
		float y = position.y;

        // Screen coordinates start at the bottom-left. On a 1920x1080 screen a touch counts when x
        // < 768 and y < 864, that is, on the left side below the top fifth.
        if (x < (Screen.width * 0.4f) && y < (Screen.height * 0.8f)) {
			setUpJoystickPosition(position);
			return true;
		}

        return false;
	}

	/// <summary>
	/// Moves the base under the finger and re-reads both centers, so later offsets are measured
	/// from the touch point.
	/// </summary>
	private void setUpJoystickPosition(Vector2 position) {
		joystickStaticRt.position = new Vector3(position.x, position.y);

		centerX = joystickStaticRt.position.x;
		centerY = joystickStaticRt.position.y;

		floatingCenterX = joystickFloatingRt.position.x;
		floatingCenterY = joystickFloatingRt.position.y;
		maxFloatingRadius = joystickFloatingRt.rect.width / 2f;
        Debug.Log("Set joystick: x = " + position.x + " y = " + position.y + ", center: " + centerX + " " + centerY);
	}

	/// <summary>
	/// Rescales a non-zero vector to length max and keeps its direction: (3,4) with max 10 becomes
	/// (6,8). A zero vector is returned as is, which avoids dividing by zero.
	/// </summary>
	private Vector2 maxVector(Vector2 vector, float max) {
		if (vector.x == 0f && vector.y == 0f) {
			return vector;
		}

		float magnitude = Mathf.Sqrt(vector.x * vector.x + vector.y * vector.y);

		float res = max / magnitude;

		return new Vector2(vector.x * res, vector.y * res);
    }
	
	protected virtual void OnJoystickChanged(Vector2 newPosition)
	{
		// The knob moves half the finger distance, capped at maxFloatingRadius. With a radius of
		// 20, offset (100,0) gives min(50,20)=20, so (20,0); offset (30,0) gives (15,0).
		Vector2 maxVector = this.maxVector(newPosition, Mathf.Min(newPosition.magnitude / 2f, maxFloatingRadius));

		if (joystickFloatingRt != null) {
			joystickFloatingRt.localPosition = new Vector3(maxVector.x, maxVector.y);
            Debug.Log("JOYSTICK = " + maxVector.x + " " + maxVector.y + ", magnitude = " + maxVector.magnitude);
			
			if (debug) {
				Debug.DrawLine(new Vector3(floatingCenterX, floatingCenterY, 0), new Vector3(joystickFloatingRt.transform.position.x, joystickFloatingRt.transform.position.y, 0));
			}
		}

		// Listeners and the player both get the clamped knob offset, not the raw finger offset.
		onJoystickChangedEvent.Invoke(maxVector);

		playerController.SetNewRotation(maxVector);
	}

	public class Vector2Event : UnityEngine.Events.UnityEvent<Vector2> {}
}
