/*
 * Base for components that change stamina. They either add or remove changeAmount, or start a
 * continuous drain at continouslyChangeRate. Subclasses implement Trigger, and StopTrigger
 * requests that a continuous change stop.
 */
using RenraTro.SurvivalEndlessGame.Events;
using UnityEngine;

namespace RenraTro.SurvivalEndlessGame
{
    public abstract class StaminaModifier : MonoBehaviour
    {
        [SerializeField] protected EStaminaModifyType modifyType;
        [SerializeField] protected float changeAmount = 20;
        [SerializeField] protected float continouslyChangeRate = 20;

        public abstract void Trigger();

        public virtual void StopTrigger()
        {
            CharacterStaminaEvent.Trigger(null, 0, CharacterStaminaEventTypes.StaminaContinouslyStopRequest);
        }
    }
}
