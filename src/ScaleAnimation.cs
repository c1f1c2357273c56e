/*
 * Makes a UI element pulse around its original scale in real time, so it keeps moving while
 * Time.timeScale is zero.
 */
using UnityEngine;

public class ScaleAnimation : MonoBehaviour
{
	public float speed = 0;

	Vector3 scale;

	RectTransform rectTransform;

	// Update is called once per frame
	void Update ()
	{
		if (rectTransform == null)
		{
			rectTransform = gameObject.GetComponent<RectTransform>();
			scale = rectTransform.localScale;
		}

		rectTransform.localScale = new Vector3(
			scale.x * Adjust(Mathf.Sin(Time.realtimeSinceStartup * speed)),
			scale.y * Adjust(Mathf.Sin(Time.realtimeSinceStartup * speed)),
			1f);
	}

	/// <summary>
	/// Maps the sine range -1..1 to a factor of 1.08..1.28; with speed 0 the factor stays at 1.18.
	/// </summary>
	float Adjust(float value)
	{
		float k_min = 0.98f;
		var k = (value + 2) / 2;
		return k_min + k * 20 / 100;
	}
}
