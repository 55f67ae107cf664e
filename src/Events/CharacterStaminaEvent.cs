/*
 * Defines the stamina event sent through the MoreMountains event manager, carrying the target
 * stamina component, an amount and a request or recovery type. Trigger refills one static instance
 * and broadcasts it to all listeners of this event type.
 */
using MoreMountains.Tools;

namespace RenraTro.SurvivalEndlessGame.Events
{
    public struct CharacterStaminaEvent
    {
        public CharacterStamina TargetStamina;
        public float ChangeAmount;
        public CharacterStaminaEventTypes EventType;
        static CharacterStaminaEvent e;

        public CharacterStaminaEvent(CharacterStamina targetStamina, float changeAmount, CharacterStaminaEventTypes eventType)
        {
            TargetStamina = targetStamina;
            ChangeAmount = changeAmount;
            EventType = eventType;
        }

        /// <summary>
        /// Every field of the shared instance is overwritten here, so no data from a previous
        /// trigger carries over into the next broadcast.
        /// </summary>
        public static void Trigger(CharacterStamina targetStamina, float value, CharacterStaminaEventTypes eventType)
        {
            e.TargetStamina = targetStamina;
            e.ChangeAmount = value;
            e.EventType = eventType;
            
            MMEventManager.TriggerEvent(e);
        }
    }

    public enum CharacterStaminaEventTypes
    {
        StaminaAddRequest,
        StaminaReduceRequest,
        StaminaContinouslyReduceStartRequest,
        StaminaContinouslyStopRequest,
        RecoveryStarted,
        RecoveryStopped
    }
}
