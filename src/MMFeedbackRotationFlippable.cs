/*
 * Mirrors a rotation feedback for 2D characters. RemapCurveOne keeps its original value while the
 * character faces right and is negated while it faces left. This is redone before each play, so
 * the facing at play time decides the direction.
 */
using MoreMountains.Feedbacks;
using MoreMountains.TopDownEngine;
using UnityEngine;

namespace RenraTro.SurvivalEndlessGame
{
    public class MMFeedbackRotationFlippable : MMFeedbackRotation
    {
        [SerializeField] private bool flipRotationOnCharacterFlip = true;
        private CharacterOrientation2D orientationComponent;
        private float initialRemapCurveOne;
        /// <summary>
        /// Ensures only the first initialization caches the value. A repeat call therefore can't
        /// store an already negated value, such as -90 in place of 90.
        /// </summary>
        private bool isRemapCurveOneCached;

        protected override void CustomInitialization(GameObject owner)
        {
            base.CustomInitialization(owner);
            orientationComponent = GetComponentInParent<CharacterOrientation2D>();
            if (!isRemapCurveOneCached)
            {
                initialRemapCurveOne = RemapCurveOne;
                isRemapCurveOneCached = true;
            }

            UpdateRemapCurveOne();
        }

        protected override void CustomPlayFeedback(Vector3 position, float feedbacksIntensity = 1f)
        {
            UpdateRemapCurveOne();
            base.CustomPlayFeedback(position, feedbacksIntensity);
        }

        protected virtual void UpdateRemapCurveOne()
        {
            if (flipRotationOnCharacterFlip)
            {
                RemapCurveOne = orientationComponent.IsFacingRight ? initialRemapCurveOne : -initialRemapCurveOne;
            }
        }
    }
}
