/*
 * Ties a weapon's use to its owner's stamina. Trigger sends the stamina request for the configured
 * mode. If changeAmount isn't affordable before or after that request, it force-stops the owner's
 * weapon handling and blocks it. Update permits the handler again once changeAmount is affordable.
 * Both methods look up the owner's components on every call.
 */
using UnityEngine;
using MoreMountains.TopDownEngine;
using MoreMountains.Tools;
using RenraTro.SurvivalEndlessGame.Events;

namespace RenraTro.SurvivalEndlessGame
{
    public class WeaponStaminaModifier : StaminaModifier
    {
        [SerializeField] protected Weapon weaponComponent;
        protected virtual void Update()
        {
            CharacterHandleWeapon charWeaponHandler = weaponComponent.Owner.gameObject.MMGetComponentNoAlloc<CharacterHandleWeapon>();
            if (charWeaponHandler.AbilityPermitted)
            {
                return;
            }

            // Affordability is judged against changeAmount in every mode, while continuous mode
            // sends continouslyChangeRate with its request.
            if (weaponComponent.Owner.gameObject.MMGetComponentNoAlloc<CharacterStamina>().CanAfford(changeAmount))
            {
                charWeaponHandler.PermitAbility(true);
            }
        }

        public override void Trigger()
        {
            var stamina = weaponComponent.Owner.gameObject.MMGetComponentNoAlloc<CharacterStamina>();
            var charWeaponHandler = weaponComponent.Owner.gameObject.MMGetComponentNoAlloc<CharacterHandleWeapon>();
            // When the cost isn't covered, no stamina event is sent.
            if (!stamina.CanAfford(changeAmount))
            {
                charWeaponHandler.ForceStop();
                charWeaponHandler.PermitAbility(false);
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

            // Rechecked after the request, so the weapon stops once stamina no longer covers
            // another use.
            if (!stamina.CanAfford(changeAmount))
            {
                charWeaponHandler.ForceStop();
                charWeaponHandler.PermitAbility(false);
            }
        }
    }
}
