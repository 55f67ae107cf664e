/*
 * Keeps game-wide state in a singleton that persists across scene loads: the player profile built
 * from the serialized classes, the chosen map and the difficulty. Buttons call LoadMainMenu or
 * LoadMap. LoadMap with a map first stores it as current, so the parameterless overload, which is
 * also used to reload, goes through the loading scene to that map's scene.
 */
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RenraTro.SurvivalEndlessGame
{
    /// <summary>
    /// Holds the player's profile and the current map and difficulty across scenes, and loads them.
    /// </summary>
    public class GameManager : MMPersistentSingleton<GameManager>
    {
        [SerializeField] private string mainMenuSceneName = "MainMenu";
        [SerializeField] private string loadingSceneName = "LoadingScreen";
        [SerializeField] private Class[] classes = new Class[0];
        [SerializeField] private MapInfo currentMap;
        [SerializeField] private EDifficulty currentDifficulty;

        public PlayerProfile PlayerProfile { get; private set; }
        public MapInfo CurrentMap => currentMap;
        public EDifficulty CurrentDifficulty => currentDifficulty;

        private void Awake()
        {
            // Built in Awake, so PlayerProfile is null for any caller that runs before this object
            // wakes.
            PlayerProfile = new PlayerProfile(classes);
        }

        public void LoadMainMenu()
        {
            SceneManager.LoadScene(mainMenuSceneName);
        }

        public void LoadMap(MapInfo map)
        {
            // Stored before loading so that later reloads and readers of CurrentMap see this map.
            currentMap = map;
            LoadMap();
        }

        public void LoadMap()
        {
            MMSceneLoadingManager.LoadScene(currentMap.SceneName, loadingSceneName);
        }
    }

    public enum EMenu
    {
        _NONE,
        OnlineConnectionMenu,
        InitialProfileSetupMenu,
        MainMenu,
        PlayMenu,
        OptionsMenu,
        LeaderboardMenu,
        AchievementsMenu,
        CreditsMenu
    }

    public enum EDifficulty
    {
        Easy,
        Medium,
        Hard
    }

public enum ELoadoutSlot
{
    Primary,
    Secondary,
    Melee
}

    public enum EStaminaModifyType
    {
        Add,
        Reduce,
        ContinouslyReduce
    }
}
