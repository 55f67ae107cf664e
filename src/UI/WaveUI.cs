/*
 * Updates a wave-number label whenever a WavePrepared game event arrives, reading the number from
 * the endless game mode's wave manager. It listens only while enabled.
 */
using MoreMountains.Tools;
using TMPro;
using UnityEngine;

namespace RenraTro.SurvivalEndlessGame.UI
{
    public class WaveUI : MonoBehaviour, MMEventListener<MMGameEvent>
    {
        [SerializeField] private TMP_Text waveLabel;

        private void OnEnable()
        {
            this.MMEventStartListening<MMGameEvent>();
        }

        private void OnDisable()
        {
            this.MMEventStopListening<MMGameEvent>();
        }

        public void OnMMEvent(MMGameEvent eventType)
        {
            // Every other MMGameEvent is ignored.
            if (eventType.EventName != GameEvents.WavePreparedEventName) return;

            // The event carries no number, so the current wave is read from the singleton.
            int waveNumber = MMSingleton<EndlessGameMode>.Instance.WaveManager.CurrentWave.Number;
            waveLabel.text = waveNumber.ToString();
        }
    }
}
