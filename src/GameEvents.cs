/*
 * Holds the event-name strings compared against MMGameEvent.EventName, so senders and listeners
 * such as the wave display match on one spelling.
 */
namespace RenraTro.SurvivalEndlessGame
{
    public static class GameEvents
    {
        public const string WavePreparedEventName = "WavePrepared";
        public const string WaveStartedEventName = "WaveStarted";
        public const string WaveSurvivedEventName = "WaveSurvived";
        public const string EnemyDiedEventName = "EnemyDied";
        public const string MoneyChangedEventName = "MoneyChanged";
    }
}
