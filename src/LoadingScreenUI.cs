/*
 * When the object wakes, reads the current map and difficulty once from the persistent
 * GameManager. It fills the loading screen with the map's name, its loading image and the
 * difficulty.
 */
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RenraTro.SurvivalEndlessGame
{
    public class LoadingScreenUI : MonoBehaviour
    {
        [SerializeField] private TMP_Text mapNameLabel;
        [SerializeField] private TMP_Text difficultyLabel;
        [SerializeField] private RawImage mapImage;

        private void Awake()
        {
            // With no current map, a message is logged and the labels and image keep what the
            // scene set.
            if (MMPersistentSingleton<GameManager>.Instance.CurrentMap == null)
            {
                MMDebug.DebugLogTime("Can't load map info on loading screen. No current map is available.", "", 3);
                return;
            }
            var currentMap = MMPersistentSingleton<GameManager>.Instance.CurrentMap;
            mapNameLabel.text = currentMap.DisplayName;
            difficultyLabel.text = MMPersistentSingleton<GameManager>.Instance.CurrentDifficulty.ToString();
            mapImage.texture = currentMap.LoadingImage;
        }
    }
}
