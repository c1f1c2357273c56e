/*
 * Pickup whose effect adds hp through the controller.
 */
using UnityEngine;

public class GetRedGem : GetItemByContact
{
    public float hp;

    protected override void OnGetItem(Collider other)
    {
        gameController.AddHp(hp);
    }
}
