/*
 * Refreshes the player's weapon HUD when a loadout reports that a slot was equipped. The ammo
 * display is told about the slot's physical weapon, the icon shows the equipped item, and the
 * companion slot view is pointed at another weapon. It receives loadout events only while enabled,
 * and OnMMEvent forwards only the LoadoutSlotEquipped type.
 */
using UnityEngine;
using MoreMountains.Tools;
using UnityEngine.UI;
using RenraTro.SurvivalEndlessGame.Events;
using MoreMountains.InventoryEngine;

namespace RenraTro.SurvivalEndlessGame.UI
{
    public class WeaponInfoUI : MonoBehaviour, MMEventListener<CharacterLoadoutEvent>
    {
        [SerializeField] private string playerID = "Player1";
        [SerializeField] private Image weaponRenderer;
        [SerializeField] private AmmoUI ammoComponent;
        [SerializeField] private LoadoutWeaponInfoUI weaponSlot;

        #region Editor

        /// <summary>
        /// Runs in the editor and fills ammoComponent from the children only when the field is
        /// empty.
        /// </summary>
        private void OnValidate()
        {
            if (ammoComponent == null)
            {
                ammoComponent = GetComponentInChildren<AmmoUI>();
            }
        }

        #endregion

        #region MMEvents

        private void OnEnable()
        {
            this.MMEventStartListening<CharacterLoadoutEvent>();
        }

        private void OnDisable()
        {
            this.MMEventStopListening<CharacterLoadoutEvent>();
        }

        #endregion

        private void UpdateWeaponIcon(InventoryItem inventoryItem)
        {
            weaponRenderer.sprite = inventoryItem.Icon;
        }

        public void OnLoadoutSlotEquipped(CharacterLoadoutEvent loadoutEvent)
        {
            LoadoutState loadoutState = loadoutEvent.LoadoutState;

            // Ammo
            ammoComponent.OnWeaponEquipped(loadoutState.Slot.PhysicalWeapon);

            UpdateWeaponIcon(loadoutState.Slot.Weapon);

            // Next weapon slot
            foreach(var slot in loadoutEvent.TargetLoadout.GetAllWeaponSlots())
            {
                if (slot.IsEquipped || slot.Weapon == null) continue;

                weaponSlot.SetRepresentedWeapon(slot);
                return;
            }
        }

        public void OnMMEvent(CharacterLoadoutEvent eventType)
        {
            switch (eventType.EventType)
            {
                case CharacterLoadoutEventTypes.LoadoutSlotEquipped:
                    OnLoadoutSlotEquipped(eventType);
                    break;
            }
        }
    }
}
