/*
 * Routes a button press to the persistent game manager: Trigger checks the serialized scene choice
 * and calls the matching load method, passing the serialized map only in the Map case.
 */
using MoreMountains.Tools;
using UnityEngine;

namespace RenraTro.SurvivalEndlessGame.Buttons
{
    public class SceneLoaderButton : MonoBehaviour
    {
        [SerializeField] private ESceneToLoad sceneToLoad;
        [SerializeField] private MapInfo mapToLoad;

        public void Trigger()
        {
            switch (sceneToLoad)
            {
                case ESceneToLoad.MainMenu:
                    MMPersistentSingleton<GameManager>.Instance.LoadMainMenu();
                    break;
                case ESceneToLoad.Map:
                    MMPersistentSingleton<GameManager>.Instance.LoadMap(mapToLoad);
                    break;
                case ESceneToLoad.CurrentMap:
                    // Reloads whatever map the game manager last stored, so mapToLoad is ignored
                    // here.
                    MMPersistentSingleton<GameManager>.Instance.LoadMap();
                    break;
                default: 
                    break;
            }
        }
    }
}
