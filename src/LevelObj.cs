/*
 * Records the current level number from GameState at Start and, when a background material is set,
 * applies it to the renderer of the object tagged "Background".
 */
using UnityEngine;

public class LevelObj : MonoBehaviour
{
    public GameObject[] waves;
    public Material levelBackground;

    private int level;
	// Use this for initialization
	void Start () {
	    level = GameState.sState.currentLevel;

        if(levelBackground != null)
        {
            var background = GameObject.FindGameObjectWithTag("Background");
            background.GetComponent<Renderer>().material = levelBackground;
        }
    }
	
    public int getLevel()
    {
        return level;
    }
}
