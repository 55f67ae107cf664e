/*
 * Loads a magazine weapon from the ammo inventory up to a given count. Each round loaded uses one
 * inventory item.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace RenraTro.SurvivalEndlessGame
{
public class WeaponAmmo : MoreMountains.TopDownEngine.WeaponAmmo
{
    public void FillWeaponWithAmmo(int amount)
    {
            if (AmmoInventory != null)
            {
                RefreshCurrentAmmoAvailable();
            }
            if (_ammoItem == null)
            {
                var results = AmmoInventory.InventoryContains(AmmoID);
                if (results.Count > 0)
                {
                    _ammoItem = AmmoInventory.Content[results[results.Count - 1]].Copy();
                }
            }
            if (_weapon.MagazineBased)
            {
                int j = 0;
                int ammoAvailable = CurrentAmmoAvailable - _weapon.CurrentAmmoLoaded;
                // amount is the target loaded count. For example, with 3 loaded, amount 10 and
                // available minus loaded equal to 4, seven passes use 4 items and the loaded count
                // becomes 7.
                for (int i = _weapon.CurrentAmmoLoaded; i < amount; i++)
                {
                    if (ammoAvailable > 0)
                    {
                        ammoAvailable--;
                        j++;
                        AmmoInventory.UseItem(AmmoID);
                    }
                }
                _weapon.CurrentAmmoLoaded += j;
            }
            RefreshCurrentAmmoAvailable();
        }
   }
}
