/*
 * Pickup that replaces the collector's Weapon child with a bonusWeapon copy placed at the same
 * spot and parented to the collector.
 */
using UnityEngine;

public class GetGoldGem : GetItemByContact
{
    public GameObject bonusWeapon;

    protected override void OnGetItem(Collider other)
    {
        Weapon destroyedPart = other.GetComponentInChildren<Weapon>();
        Transform partTransform = destroyedPart.gameObject.transform;
        Destroy(destroyedPart.gameObject);
        GameObject newWeapon = Instantiate(bonusWeapon, partTransform.position, partTransform.rotation);
        newWeapon.transform.parent = other.transform;
    }
}
