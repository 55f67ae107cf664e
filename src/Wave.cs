namespace RenraTro.SurvivalEndlessGame
{
    public class Wave
    {
        public int Number { get; }
        public int EnemyCount { get; }

        /// <summary>
        /// Each wave takes enemiesPerWave more enemies than the one before.
        /// </summary>
        public Wave(int number, int enemiesPerWave)
        {
            Number = number;
            EnemyCount = number * enemiesPerWave;
        }
    }
}
