/*
 * Counts down to a wave start on screen. InitiateCountdown sets the time and activates the
 * countdown, and Update subtracts frame time and rewrites the label until the time reaches zero.
 */
using MoreMountains.Tools;
using UnityEngine;
using TMPro;
using System.Globalization;

namespace RenraTro.SurvivalEndlessGame.UI
{
    public class WaveCountdownUI : MonoBehaviour
    {
        [SerializeField] private TMP_Text textLabel;
        [SerializeField] private string format = "Starts in {0}";
        private float time;
        private bool isCountdownActive;

        private void Update()
        {
            if (isCountdownActive == false) return;

            time -= Time.deltaTime;
            // The value is rounded up, so 2.3 seconds left shows as 3.
            textLabel.text = string.Format(format, Mathf.Ceil(time).ToString(CultureInfo.InvariantCulture));

            // The last text written stays on screen after the countdown stops.
            if (time <= 0)
            {
                isCountdownActive = false;
            }
        }

        public void InitiateCountdown(float timeInSeconds)
        {
            time = timeInSeconds;
            isCountdownActive = true;
        }
    }
}
