/*
 * In the Windows editor, feeds the keyboard axes into the floating joystick instead of touches. On
 * other platforms the base touch handling runs.
 */
using UnityEngine;

public class FloatingJoystickMove : FloatingJoystick {

	private static readonly bool debug = false;

	/// <summary>
	/// Set while axis input is non-zero, so a key release sends exactly one zero vector.
	/// </summary>
	private bool wasEvent = false;

	protected override void Update () {
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			float horizontal = Input.GetAxis("Horizontal");
			float vertical = Input.GetAxis("Vertical");

			if (Mathf.Abs(horizontal) > 0 || Mathf.Abs(vertical) > 0) {
				wasEvent = true;

				if (debug) {
					Debug.Log("Horizontal = " + horizontal);
					Debug.Log("Vertical = " + vertical);
                }

				OnJoystickChanged(new Vector2(horizontal, vertical));
			} else if (wasEvent) {
				OnJoystickChanged(Vector2.zero);
				wasEvent = false;
			}
		} else {
			base.Update();
		}
	}
}
