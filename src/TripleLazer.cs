/*
 * Fires the same shot prefab once from every spawn transform, giving each clone this weapon's
 * damage and its level scale; the sound plays once per volley, even when the spawn array is empty.
 */
using UnityEngine;

public class TripleLazer : Weapon {
    public GameObject shot;
    public Transform[] shotsSpawn;

    protected override void Shot() {
        foreach (Transform shotSpawn in shotsSpawn) {
            GameObject clone;
            clone = Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
            clone.GetComponent<Damager>().damage = damage;
            float scale = getScale();
            clone.transform.localScale = new Vector3(clone.transform.localScale.x * scale, clone.transform.localScale.y * scale, clone.transform.localScale.z * scale);
        }
        GetComponent<AudioSource>().Play();
    }
}
