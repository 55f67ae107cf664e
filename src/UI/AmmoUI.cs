/*
 * Fills the two ammo labels for a weapon just equipped. It has the weapon's WeaponAmmo refresh its
 * available count before reading it, then writes the loaded rounds and that count.
 */
using MoreMountains.TopDownEngine;
using TMPro;
using UnityEngine;

namespace RenraTro.SurvivalEndlessGame.UI
{
    public class AmmoUI : MonoBehaviour
    {
        [SerializeField] private TMP_Text loadedAmmoLabel;
        [SerializeField] private TMP_Text availableAmmoLabel;

        public void OnWeaponEquipped(Weapon weapon)
        {
            var weaponAmmo = weapon.GetComponent<WeaponAmmo>();
            weaponAmmo.RefreshCurrentAmmoAvailable();
            loadedAmmoLabel.text = weapon.CurrentAmmoLoaded.ToString();
            availableAmmoLabel.text = weaponAmmo.CurrentAmmoAvailable.ToString();
        }
    }
}
