/*
 * Drives the wave cycle with MoreMountains game events. Start prepares wave 1, and Update counts
 * it down and broadcasts WaveStarted. EnemyDied events heard during the running wave lower the
 * enemies left, and the last one triggers WaveSurvived and prepares the next wave.
 */
using MoreMountains.Tools;
using UnityEngine;

namespace RenraTro.SurvivalEndlessGame
{
    /// <summary>
    /// Prepares a wave, starts it TimeTillWaveStart seconds later and prepares the next once all of
    /// its enemies are killed.
    /// </summary>
    public class WaveManager : MonoBehaviour, MMEventListener<MMGameEvent>
    {
        [SerializeField] private float timeTillWaveStart = 5;
        [SerializeField] private int enemiesPerWave = 5;

        private float timeLeft;
        private bool isCountingDown;
        /// <summary>
        /// Stays 0 from preparation until the countdown ends, so deaths during the countdown are
        /// ignored.
        /// </summary>
        private int enemiesLeft;

        public float TimeTillWaveStart => timeTillWaveStart;
        public Wave CurrentWave { get; private set; }

        private void OnEnable()
        {
            this.MMEventStartListening<MMGameEvent>();
        }

        private void OnDisable()
        {
            this.MMEventStopListening<MMGameEvent>();
        }

        private void Start()
        {
            PrepareNextWave();
        }

        private void Update()
        {
            if (isCountingDown == false) return;

            // With timeLeft 3 and 0.5 s frames, the sixth Update starts the wave.
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
            {
                isCountingDown = false;
                enemiesLeft = CurrentWave.EnemyCount;
                MMGameEvent.Trigger(GameEvents.WaveStartedEventName);
            }
        }

        private void PrepareNextWave()
        {
            // Numbers run 1, 2, 3, and with enemiesPerWave 5 the waves bring 5, 10 and 15 enemies.
            CurrentWave = new Wave(CurrentWave == null ? 1 : CurrentWave.Number + 1, enemiesPerWave);
            timeLeft = timeTillWaveStart;
            isCountingDown = true;
            MMGameEvent.Trigger(GameEvents.WavePreparedEventName);
        }

        public void OnMMEvent(MMGameEvent eventType)
        {
            // Only deaths during a running wave count toward it.
            if (eventType.EventName != GameEvents.EnemyDiedEventName || enemiesLeft <= 0) return;

            enemiesLeft--;
            if (enemiesLeft == 0)
            {
                // WaveSurvived goes out before PrepareNextWave raises WavePrepared for the next
                // wave.
                MMGameEvent.Trigger(GameEvents.WaveSurvivedEventName);
                PrepareNextWave();
            }
        }
    }
}
