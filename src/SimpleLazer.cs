/*
 * Fires one shot: the prefab is cloned at the spawn point, given this weapon's damage, scaled
 * uniformly by the level scale, and then the weapon's sound plays.
 */
using UnityEngine;

public class SimpleLazer : Weapon {
    public GameObject shot;
    public Transform shotSpawn;

    protected override void Shot() {
        GameObject clone;
        clone = Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
        clone.GetComponent<Damager>().damage = damage;
        float scale = getScale();
        clone.transform.localScale = new Vector3(clone.transform.localScale.x * scale, clone.transform.localScale.y * scale, clone.transform.localScale.z * scale);
        GetComponent<AudioSource>().Play();
    }
}
