/*
 * Maps a 1-based level id to one of the level prefabs and instantiates it at the origin; ids past
 * the end fall back to the last prefab.
 */
using UnityEngine;

public class LevelsHolder : MonoBehaviour {

    public GameObject[] levels;
    // Use this for initialization
    void Start () {
	
	}

    public GameObject getLevelById(int id) {
        id--;
        int length = levels.Length;

        if (id < length)
        {
            return Instantiate(levels[id], Vector3.zero, Quaternion.identity);
        }
        else
        {
            return Instantiate(levels[length - 1], Vector3.zero, Quaternion.identity);
        }
    }
}
