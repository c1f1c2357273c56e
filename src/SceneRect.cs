/*
 * On Awake, stores the visible size and the edges, relative to the camera centre, of an
 * orthographic camera; for a perspective camera all values stay 0.
 */
using UnityEngine;

public class SceneRect : MonoBehaviour
{
	public float width { get; private set; }
	public float height { get; private set; }
	public float left { get; private set; }
	public float top { get; private set; }
	public float right { get; private set; }
	public float bottom { get; private set; }

	void Awake()
	{
		var camera = GetComponent<Camera>();
		if (camera.orthographic)
		{
			var aspect = camera.aspect;
			// Example: size 5 and aspect 16:9 give height 10, width about 17.8 and left about
			// -8.9.
			height = camera.orthographicSize * 2;
			width = height * aspect;
			float halfWidth = width / 2.0f;
			right = halfWidth;
			left = -halfWidth;

			float halfHeight = camera.orthographicSize;
			top = halfHeight;
			bottom = -halfHeight;
		}
	}
}
