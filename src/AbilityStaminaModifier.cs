/*
 * Ties a character ability to stamina. Trigger sends a stamina request for the configured mode,
 * and it blocks the ability when the cost can't be met. Update permits the ability again once the
 * cost is affordable. In continuous mode the checked cost is one frame's drain, which is rate
 * times Time.deltaTime, not changeAmount.
 */
using RenraTro.SurvivalEndlessGame.Events;
using UnityEngine;

namespace RenraTro.SurvivalEndlessGame
{
    public class AbilityStaminaModifier : StaminaModifier
    {
        [SerializeField] private MoreMountains.TopDownEngine.CharacterAbility ability;
        [SerializeField] private CharacterStamina staminaComponent;

        protected virtual void OnValidate()
        {
            if (staminaComponent == null)
            {
                staminaComponent = GetComponentInParent<CharacterStamina>();
            }
        }

        protected virtual void Update()
        {
            if (ability.AbilityPermitted)
            {
                return;
            }

            // Uses the same cost rule as Trigger. For example, rate 20 at a 0.02 s frame asks for
            // 0.4.
            if (staminaComponent.CanAfford(modifyType == EStaminaModifyType.ContinouslyReduce ? Time.deltaTime * continouslyChangeRate : changeAmount))
            {
                ability.PermitAbility(true);
            }
        }

        public override void Trigger()
        {
            float cost = (modifyType == EStaminaModifyType.ContinouslyReduce ? Time.deltaTime * continouslyChangeRate : changeAmount);

            // When the cost isn't covered, no event is sent. The input is reset and the ability is
            // blocked until Update permits it again.
            if (!staminaComponent.CanAfford(cost))
            {
                ability.ResetInput();
                ability.PermitAbility(false);
                return;
            }

            switch (modifyType)
            {
                case EStaminaModifyType.Add:
                    CharacterStaminaEvent.Trigger(null, changeAmount, CharacterStaminaEventTypes.StaminaAddRequest);
                    break;
                case EStaminaModifyType.Reduce:
                    CharacterStaminaEvent.Trigger(null, changeAmount, CharacterStaminaEventTypes.StaminaReduceRequest);
                    break;
                case EStaminaModifyType.ContinouslyReduce:
                    CharacterStaminaEvent.Trigger(null, continouslyChangeRate, CharacterStaminaEventTypes.StaminaContinouslyReduceStartRequest);
                    break;
            }

            // Rechecked after the request has been sent, so the ability is blocked once stamina no
            // longer covers another use.
            if (!staminaComponent.CanAfford(cost))
            {
                ability.ResetInput();
                ability.PermitAbility(false);
            }
        }
    }
}
