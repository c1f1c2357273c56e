/*
 * Turns Joystick offsets into player steering: each offset is reduced to a direction, the joystick
 * graphic turns toward it, and the button callbacks start and stop turning and moving.
 */
using UnityEngine;
using System;

public class DirectionJoystick : Joystick {

	public PlayerController playerController;

	private int horizontal;
	
	private int vertical;

	

	protected override void onJoystickChanged(Vector2 newPosition) {
		newPosition.Normalize();
		Quaternion newRotation = Quaternion.AngleAxis(Mathf.Atan2(newPosition.y, newPosition.x) * Mathf.Rad2Deg, Vector3.forward);
		// A Slerp factor of 0.1 covers a tenth of the remaining angle per call, so the graphic
		// trails the finger. A zero offset on release gives Atan2(0,0)=0, so the graphic eases
		// toward zero degrees.
		rt.transform.rotation = Quaternion.Slerp(rt.transform.rotation, newRotation, 0.1f);
		playerController.SetNewRotation(newPosition);
	}

	public virtual void OnLeft(bool isPressed) {
		if (isPressed) {
			playerController.StartLeft();
        } else {
			playerController.StopLeft();
		}
	}

	public virtual void OnRight(bool isPressed) {
		if (isPressed) {
			playerController.StartRight();
        } else {
			playerController.StopRight();
		}
	}

	public virtual void OnTop(bool isPressed) {
		if (isPressed) {
			playerController.StartMove();
        } else {
			playerController.StopMove();
		}
	}

	public virtual void OnBottom(bool isPressed) {

	}
}
