using UnityEngine;

/*
 * 
 * For landscape mode writes background size dynamically. Useful for
 * tablets. It counts backgrount size using zoom and currently used aspect ratio. 
 * 
 * */

public class AspectResizer : MonoBehaviour {
	public GameObject Camera;
	public float offsetX;
	public float offsetY;
	void Start () {
		SceneRect sceneRect = Camera.GetComponent<SceneRect>();
		
		// Without a SceneRect on the camera the scale stays as set in the scene.
		if (sceneRect != null) {
			// X and Z scale take the scene rect size plus the offsets; the Y scale is kept as it
			// was.
			this.gameObject.transform.localScale = new Vector3(sceneRect.width + offsetX, 
			                                                   gameObject.transform.localScale.y, 
			                                                   sceneRect.height + offsetY);  
		}
	}
}
