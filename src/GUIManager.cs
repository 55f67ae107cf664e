/*
 * Extends the engine's GUI manager with a wave countdown. It listens for game events while
 * enabled. On a wave-prepared event it shows the countdown and starts it from the wave manager's
 * time until the wave begins. On wave start it hides the countdown.
 */
using MoreMountains.Tools;
using MoreMountains.TopDownEngine;
using RenraTro.SurvivalEndlessGame.UI;
using UnityEngine;
using UnityEngine.UI;

namespace RenraTro.SurvivalEndlessGame
{
    /// <summary>
    /// A class used to handle the in-game GUI
    /// </summary>
    public class GUIManager : MoreMountains.TopDownEngine.GUIManager, MMEventListener<MMGameEvent>
    {
        [SerializeField] private WaveCountdownUI waveCountdown;

        private void OnEnable()
        {
            this.MMEventStartListening();
        }

        private void OnDisable()
        {
            this.MMEventStopListening();
        }

        /// <summary>
        /// Does nothing when no countdown is assigned, so the manager works in scenes without one.
        /// </summary>
        public void SetWaveCountdownVisible(bool enable)
        {
            if(waveCountdown == null)
            {
                return;
            }
            waveCountdown.gameObject.SetActive(enable);
        }

        public void OnMMEvent(MMGameEvent eventType)
        {
            switch (eventType.EventName)
            {
                case GameEvents.WavePreparedEventName:
                    SetWaveCountdownVisible(true);
                    if (waveCountdown != null)
                    {
                        // Reads the delay from the EndlessGameMode singleton at the moment the
                        // event arrives.
                        waveCountdown.InitiateCountdown(MMSingleton<EndlessGameMode>.Instance.WaveManager.TimeTillWaveStart);
                    }
                    break;
                case GameEvents.WaveStartedEventName:
                    SetWaveCountdownVisible(false);
                    break;
            }
        }
    }
}
