/*
 * Shows the game mode's money total. The label refreshes only when an enemy-died game event
 * arrives while enabled, so until then it keeps its scene text.
 */
using MoreMountains.Tools;
using TMPro;
using UnityEngine;

namespace RenraTro.SurvivalEndlessGame
{
    public class MoneyUI : MonoBehaviour, MMEventListener<MMGameEvent>
    {
        [SerializeField] private TMP_Text valueLabel;

        private void OnEnable()
        {
            this.MMEventStartListening();
        }

        private void OnDisable()
        {
            this.MMEventStopListening();
        }

        public void OnMMEvent(MMGameEvent eventType)
        {
            switch (eventType.EventName)
            {
                case GameEvents.EnemyDiedEventName:
                    valueLabel.text = MMSingleton<EndlessGameMode>.Instance.Money.ToString();
                    break;
            }
        }
    }
}
