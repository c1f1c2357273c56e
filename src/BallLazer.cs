/*
 * Fires two shots, cloning the prefabs at indices 1 and 2 at the matching spawn transforms and
 * giving each this weapon's damage and its level scale; the sound then plays once.
 */
using UnityEngine;

public class BallLazer : Weapon {
    public GameObject[] shots;
    public Transform[] shotsSpawn;

    protected override void Shot() {
        for (int i = 1; i < 3; i++) {
            GameObject clone = Instantiate(shots[i], shotsSpawn[i].position, shotsSpawn[i].rotation);
            clone.GetComponent<Damager>().damage = damage;
            float scale = getScale();
            clone.transform.localScale = new Vector3(clone.transform.localScale.x * scale, clone.transform.localScale.y * scale, clone.transform.localScale.z * scale);
        }
        GetComponent<AudioSource>().Play();
    }
}
