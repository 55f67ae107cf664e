/*
 * Defines the payload broadcast through the MoreMountains event manager when a character loadout
 * changes or equips a slot. LoadoutState wraps the affected weapon slot, and the static Trigger
 * fills one shared instance and sends it to every listener registered for this event type.
 */
using MoreMountains.Tools;

namespace RenraTro.SurvivalEndlessGame.Events
{
    public struct LoadoutState
    {
        public LoadoutWeaponSlot Slot { get; }

        public LoadoutState(LoadoutWeaponSlot slot)
        {
            Slot = slot;
        }
    }

    public struct CharacterLoadoutEvent
    {
        public CharacterLoadout TargetLoadout;
        public LoadoutState LoadoutState;
        public CharacterLoadoutEventTypes EventType;
        /// <summary>
        /// Shared instance reused by every Trigger call; as a struct, a copy of it is what
        /// TriggerEvent receives.
        /// </summary>
        static CharacterLoadoutEvent e;

        public CharacterLoadoutEvent(CharacterLoadout targetLoadout, LoadoutState loadoutState,
            CharacterLoadoutEventTypes eventType)
        {
            TargetLoadout = targetLoadout;
            LoadoutState = loadoutState;
            EventType = eventType;
        }

        public static void Trigger(CharacterLoadout targetLoadout, LoadoutState loadoutState,
            CharacterLoadoutEventTypes eventType)
        {
            e.TargetLoadout = targetLoadout;
            e.LoadoutState = loadoutState;
            e.EventType = eventType;

            MMEventManager.TriggerEvent(e);
        }
    }

    public enum CharacterLoadoutEventTypes
    {
        LoadoutChanged,
        LoadoutSlotEquipped
    }
}
