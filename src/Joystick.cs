/*
 * Tracks one finger on a fixed on-screen pad and reports its offset from the pad center to
 * onJoystickChanged, which subclasses override. Start measures the pad from rt once. Update takes
 * a touch only if it begins inside the padded bounds while no other finger is tracked. It reports
 * each held position and reports zero when the finger lifts.
 */
using UnityEngine;

public class Joystick : MonoBehaviour {
 
	public RectTransform rt;
	public float cXoffset;
	public float cYoffset;
	/// <summary>
	/// Extra margin around the pad, in screen units, that still counts as a hit when a touch
	/// begins.
	/// </summary>
	public float joystickDelata;

	private float left;
	private float top;
	private float right;
	private float bottom;
    private float cX;
    private float cY;

	private int fingerId = -1;

	protected float radius;
	
	// Use this for initialization
	void Start () {
		if (rt == null) {
			rt = gameObject.GetComponent<RectTransform>();
		}

		cX = rt.position.x;
		cY = rt.position.y;


		float width = rt.rect.width /2;
		float height = rt.rect.height / 2;
		// A quarter of the smaller side, so a 200x100 pad gives 25.
		radius = Mathf.Min(width, height) / 2;

		left = cX - width;
		right = cX  + width;
		bottom = cY - height;
		top = cY + height;

		Debug.Log("left = " + left + ", right = " + right + ", top = " + top + ", bottom = " + bottom);
	}
	
	// Update is called once per frame
	void Update () {
        foreach (Touch touch in Input.touches)
		{
			// While time is stopped only a lifting finger is taken, so it is let go.
			if (Time.timeScale <= Mathf.Epsilon && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
			{
				continue;
			}
			switch(touch.phase)
			{
			case TouchPhase.Began:
                if (hitInJoystick(touch.position) && fingerId == -1) {
					Debug.Log("Began");
                    fingerId = touch.fingerId;
					
					calculateJoystickPosition(touch.position);
				}
				break;
				

			case TouchPhase.Stationary:
				if (fingerId == touch.fingerId) {
					Debug.Log("Stationary");
					calculateJoystickPosition(touch.position);
						
				}
				break;
				
			case TouchPhase.Moved:
				if (fingerId == touch.fingerId) {
					Debug.Log("Moved");
					calculateJoystickPosition(touch.position);
				}
				break;
				
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
                if (fingerId == touch.fingerId) {
					Debug.Log ("Ended");
					fingerId = -1;
					onJoystickChanged(Vector2.zero);
				}
				break;
			}

		}
	}

	private void calculateJoystickPosition(Vector2 position) {

		// Offset of the touch from the shifted center, with up and right positive. With cX 100,
		// cXoffset 10 and touch x 150, newX is 40.
		float newX = (cX + cXoffset - position.x) * -1;
		float newY = (cY + cYoffset - position.y) * -1;
		onJoystickChanged (new Vector2 (newX, newY));
	}

    private bool hitInJoystick(Vector2 position) {
		float x = position.x;
		float y = position.y;

		if (x >= left - joystickDelata && x <= right + joystickDelata && y >= bottom - joystickDelata && y <= top + joystickDelata) {
			return true;
		}
		return false;
	}

	protected virtual void onJoystickChanged(Vector2 newPosition)
	{
	}

}
