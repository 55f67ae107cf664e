/*
 * Equips one loadout slot. The slot's weapon goes to CharacterHandleWeapon, and every slot is then
 * told whether it holds the weapon in hand. Last, a LoadoutSlotEquipped CharacterLoadoutEvent
 * carries a LoadoutState of the equipped slot.
 */
using System;
using MoreMountains.TopDownEngine;
using RenraTro.SurvivalEndlessGame.Events;
using UnityEngine;

namespace RenraTro.SurvivalEndlessGame
{
    public class CharacterLoadout : MonoBehaviour
    {
        /// <summary>
        /// The default slots come in Primary, Secondary, Melee order, and Scenes fills indexes 0 to
        /// 2 by that order.
        /// </summary>
        [SerializeField] private LoadoutWeaponSlot[] weaponSlots =
        {
            new LoadoutWeaponSlot(ELoadoutSlot.Primary),
            new LoadoutWeaponSlot(ELoadoutSlot.Secondary),
            new LoadoutWeaponSlot(ELoadoutSlot.Melee)
        };

        public LoadoutWeaponSlot[] GetAllWeaponSlots()
        {
            return weaponSlots;
        }

        /// <summary>
        /// Called by the player's weapon-switch input.
        /// </summary>
        public void EquipSlot(ELoadoutSlot slotType)
        {
            var weaponHandler = GetComponent<CharacterHandleWeapon>();
            LoadoutWeaponSlot equippedSlot = Array.Find(weaponSlots, slot => slot.SlotType == slotType);
            weaponHandler.ChangeWeapon(equippedSlot.Weapon.EquippableWeapon, equippedSlot.Weapon.ItemID);

            foreach (LoadoutWeaponSlot slot in weaponSlots)
            {
                // Only the equipped slot gets the handler's CurrentWeapon and every other slot is
                // cleared, so IsEquipped is true for one slot at a time.
                slot.SetPhysicalWeapon(slot == equippedSlot ? weaponHandler.CurrentWeapon : null);
            }
            CharacterLoadoutEvent.Trigger(this, new LoadoutState(equippedSlot), CharacterLoadoutEventTypes.LoadoutSlotEquipped);
        }
    }
}
