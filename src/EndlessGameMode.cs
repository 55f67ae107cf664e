/*
 * Tracks money in the endless mode. Each enemy death adds rewardPerKill and broadcasts the
 * EnemyDied game event, which WaveManager counts toward the running wave.
 */
using MoreMountains.Tools;
using UnityEngine;

namespace RenraTro.SurvivalEndlessGame
{
    public class EndlessGameMode : MMSingleton<EndlessGameMode>
    {
        [SerializeField] private int rewardPerKill = 10;
        [SerializeField] private WaveManager waveManager;

        public int Money { get; private set; }
        public WaveManager WaveManager => waveManager;

        /// <summary>
        /// Called by an enemy's death event.
        /// </summary>
        public void OnEnemyDied()
        {
            Money += rewardPerKill;
            MMGameEvent.Trigger(GameEvents.EnemyDiedEventName);
        }
    }
}
