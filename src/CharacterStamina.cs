/*
 * Keeps stamina between 0 and maxStamina. Requests from the MoreMountains event manager add or
 * subtract an amount, or start or stop a drain per second. Update applies the drain or recovery
 * each frame and raises RecoveryStarted or RecoveryStopped only when recovery switches.
 */
using MoreMountains.Tools;
using RenraTro.SurvivalEndlessGame.Events;
using UnityEngine;

namespace RenraTro.SurvivalEndlessGame
{
    /// <summary>
    /// The character's stamina: it takes the requests of CharacterStaminaEvent aimed at it or at no
    /// one, and recovers while no drain runs.
    /// </summary>
    public class CharacterStamina : MonoBehaviour, MMEventListener<CharacterStaminaEvent>
    {
        [SerializeField] private float maxStamina = 100;
        [SerializeField] private float recoveryRate = 10;

        private float drainRate;
        private bool isDraining;
        private bool isRecovering;

        public float CurrentStamina { get; private set; }

        private void Awake()
        {
            CurrentStamina = maxStamina;
        }

        private void OnEnable()
        {
            this.MMEventStartListening<CharacterStaminaEvent>();
        }

        private void OnDisable()
        {
            this.MMEventStopListening<CharacterStaminaEvent>();
        }

        private void Update()
        {
            if (isDraining)
            {
                // Clamped at 0: with drainRate 50 and a 0.1 s frame, 3 stamina becomes 0 rather
                // than -2.
                CurrentStamina = Mathf.Max(0, CurrentStamina - drainRate * Time.deltaTime);
            }

            // No recovery happens in a frame with the drain on, even below maxStamina.
            bool recover = !isDraining && CurrentStamina < maxStamina;
            if (recover)
            {
                CurrentStamina = Mathf.Min(maxStamina, CurrentStamina + recoveryRate * Time.deltaTime);
            }
            // Only a change raises an event. Draining from full raises none, stopping the drain
            // below max raises RecoveryStarted once, and reaching max raises RecoveryStopped.
            if (recover != isRecovering)
            {
                isRecovering = recover;
                CharacterStaminaEvent.Trigger(this, 0, recover ? CharacterStaminaEventTypes.RecoveryStarted : CharacterStaminaEventTypes.RecoveryStopped);
            }
        }

        public bool CanAfford(float cost)
        {
            // Equal amounts are affordable: 25 stamina pays a cost of 25.
            return CurrentStamina >= cost;
        }

        public void OnMMEvent(CharacterStaminaEvent staminaEvent)
        {
            // A request with no TargetStamina reaches every listening CharacterStamina; one aimed
            // elsewhere is ignored.
            if (staminaEvent.TargetStamina != null && staminaEvent.TargetStamina != this)
            {
                return;
            }

            switch (staminaEvent.EventType)
            {
                case CharacterStaminaEventTypes.StaminaAddRequest:
                    CurrentStamina = Mathf.Min(maxStamina, CurrentStamina + staminaEvent.ChangeAmount);
                    break;
                case CharacterStaminaEventTypes.StaminaReduceRequest:
                    CurrentStamina = Mathf.Max(0, CurrentStamina - staminaEvent.ChangeAmount);
                    break;
                case CharacterStaminaEventTypes.StaminaContinouslyReduceStartRequest:
                    // A second start request replaces the rate; the rate stays after a stop but is
                    // unused until the next start.
                    drainRate = staminaEvent.ChangeAmount;
                    isDraining = true;
                    break;
                case CharacterStaminaEventTypes.StaminaContinouslyStopRequest:
                    isDraining = false;
                    break;
            }
        }
    }
}
