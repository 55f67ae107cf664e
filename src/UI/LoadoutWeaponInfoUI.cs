/*
 * Shows one loadout weapon slot as an icon and a total-ammo label. SetRepresentedWeapon stores the
 * slot and refreshes both views. Each refresh does nothing while no slot is set.
 */
using UnityEngine;
using RenraTro.SurvivalEndlessGame;
using MoreMountains.Tools;
using UnityEngine.UI;
using TMPro;

namespace RenraTro.SurvivalEndlessGame.UI
{
    public class LoadoutWeaponInfoUI : MonoBehaviour
    {
        [SerializeField] private Image weaponIconImage;
        [SerializeField] private TMP_Text totalAmmoLabel;

        private LoadoutWeaponSlot representedLoadoutSlot;

        public void SetRepresentedWeapon(LoadoutWeaponSlot loadoutSlot)
        {
            representedLoadoutSlot = loadoutSlot;

            UpdateAmmoVisualizer();
            UpdateWeaponIcon();
        }

        private void UpdateWeaponIcon()
        {
            if (representedLoadoutSlot == null) return;

            weaponIconImage.sprite = representedLoadoutSlot.Weapon.Icon;
        }

        private void UpdateAmmoVisualizer()
        {
            if (representedLoadoutSlot == null) return;

            var weapon = representedLoadoutSlot.Weapon.EquippableWeapon;
            // Weapons that are not magazine based hide the ammo label entirely instead of showing
            // a number.
            if (weapon.MagazineBased == false)
            {
                totalAmmoLabel.gameObject.SetActive(false);
                return;
            }

            // A magazine weapon without WeaponAmmo is logged in red, and the label is left as it
            // was.
            var weaponAmmo = weapon.GetComponent<WeaponAmmo>();
            if (weaponAmmo == null)
            {
                MMDebug.DebugLogTime($"Failed to get WeaponAmmo component. The weapon ({representedLoadoutSlot.Weapon.ItemName}) is missing the WeaponAmmo component.", "red");
                return;
            }

            // The count shown comes from the slot itself, not from the WeaponAmmo component, which
            // is only checked for presence.
            int totalAmmo = representedLoadoutSlot.GetTotalAmmo();
            totalAmmoLabel.gameObject.SetActive(true);
            totalAmmoLabel.text = totalAmmo.ToString();
        }
    }
}
