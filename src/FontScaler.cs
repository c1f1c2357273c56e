using UnityEngine;

/*
 * 
 * Solve problem with font size. Runtime scales in Unity and depends on 
 * DPI. But on Android the property is read-only. The get the real density from
 * Android native libraies from this class DisplayMetricsAndroid.
 * 
 * */

using UnityEngine.UI;

public class FontScaler : MonoBehaviour {
    void Start() {
		// Only runs when the density is valid; otherwise the size set in the editor is kept.
		if (DisplayMetricsAndroid.Valid) {
            Text text = GetComponent<Text>();
            // The cast truncates, so a density of 1.5 turns size 15 into 22.
            text.fontSize = (int)(text.fontSize * DisplayMetricsAndroid.Density);
            Debug.Log("Dpi = " + Screen.dpi);
            Debug.Log("fontSize = " + text.fontSize);
        }
    }
}
