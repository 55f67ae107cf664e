using System;
using MoreMountains.InventoryEngine;
using MoreMountains.TopDownEngine;
using UnityEngine;

namespace RenraTro.SurvivalEndlessGame
{
    [Serializable]
    public class LoadoutWeaponSlot
    {
        [SerializeField] private ELoadoutSlot slotType;
        [SerializeField] private InventoryWeapon weapon;

        public ELoadoutSlot SlotType => slotType;
        public InventoryWeapon Weapon => weapon;
        public Weapon PhysicalWeapon { get; private set; }
        public bool IsEquipped => PhysicalWeapon != null;

        public LoadoutWeaponSlot(ELoadoutSlot slotType)
        {
            this.slotType = slotType;
        }

        /// <summary>
        /// The weapon in hand once this slot is equipped; null when it is not.
        /// </summary>
        public void SetPhysicalWeapon(Weapon physicalWeapon)
        {
            PhysicalWeapon = physicalWeapon;
        }

        /// <summary>
        /// Rounds loaded plus the rounds of the weapon's AmmoID in the character's ammo inventory.
        /// </summary>
        public int GetTotalAmmo()
        {
            var weaponAmmo = weapon.EquippableWeapon.GetComponent<WeaponAmmo>();
            return weapon.EquippableWeapon.CurrentAmmoLoaded + weaponAmmo.AmmoInventory.GetQuantity(weaponAmmo.AmmoID);
        }
    }
}
