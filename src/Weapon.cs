/*
 * Base weapon: Fire rate-limits calls to the subclass Shot, and Upgrade raises damage and the
 * level that sets the shot scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class Weapon : MonoBehaviour {
    public float damage;
    public float fireRate;

    private float nextFire;
    public int lvl = 1;
    private float[] scales = new float[] {
        0.7f, 0.8f, 1f, 1.2f, 1.4f
    };
    public Text lvlText;

    public void Fire() {
        // The time must be strictly later than nextFire: with fireRate 0.5, a shot at time 10
        // blocks firing until after 10.5.
        if (Time.time > nextFire) {
            nextFire = Time.time + fireRate;
            Shot();
        }
    }

    virtual protected void Shot() {
    }

    void Update() {
        if (lvlText != null) {
            lvlText.text = lvl.ToString();
        } else {
            lvlText = GameObject.FindGameObjectWithTag("WeaponLabel").GetComponent<Text>();
        }
    }

    public void Upgrade() {
        damage += 3;
        // Damage is capped at 17, and the level only rises when the cap isn't exceeded: 14 becomes
        // 17 and lvl goes up by one, while 17 stays 17.
        if (damage > 17) {
            damage = 17;
        } else {
            lvl++;
        }
    }

    protected float getScale() {
        // lvl is 1-based, so level 1 gives 0.7 and level 5 gives 1.4; levels past the table give 1.0.
        return lvl - 1 < scales.Length ? scales[lvl - 1] : 1.0f;
    }
}
