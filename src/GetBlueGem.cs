/*
 * Pickup whose effect calls the controller's UpWeapon.
 */
using UnityEngine;

public class GetBlueGem : GetItemByContact
{
    protected override void OnGetItem(Collider other)
    {
        gameController.UpWeapon();
    }
}
