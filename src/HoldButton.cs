using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/*
 * 
 * This class is located on buttons. It checks tap on UI button is
 * touched or pressed.
 * 
 * */

public class HoldButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {
	private bool isPointerDown = false;
	public GameObject target;
	private PlayerController playerController;
	public string methodOnDown;
	public string methodOnUp;
	
	private bool isCalled = false;
	
	// Use this for initialization
	void Start () {
		playerController = target.GetComponent<PlayerController>();
	}
	
	// Update is called once per frame
	void Update () {
		// Acts only when the pointer state differs from the last dispatched call, so each press
		// sends methodOnDown once and each release sends methodOnUp once.
		if (isCalled != isPointerDown) {
			if (isPointerDown) {			
				// With no PlayerController on target, isCalled never changes and nothing is sent.
				if (playerController != null) {
					playerController.Invoke(methodOnDown, 0f);
					isCalled = true;
                }
			} else {
				if (playerController != null) {
					playerController.Invoke(methodOnUp, 0f);
					isCalled = false;
				}
			}
		}
	}

	public void OnPointerDown (PointerEventData eventData) {
		isPointerDown = true;
	}

	public void OnPointerUp (PointerEventData eventData) {
		isPointerDown = false;
	}

	/// <summary>
	/// Leaving the button counts as a release, so dragging off it stops the action.
	/// </summary>
	public void OnPointerExit (PointerEventData eventData) {
		isPointerDown = false;
	}
}
