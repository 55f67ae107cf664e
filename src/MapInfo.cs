/*
 * An asset describing a map: the name shown to the player, the picture for its loading screen and
 * the scene name to load.
 */
using UnityEngine;

namespace RenraTro.SurvivalEndlessGame
{
    public class MapInfo : ScriptableObject
    {
        [SerializeField] private string displayName;
        [SerializeField] private Texture loadingImage;
        [SerializeField] private string sceneName;

        public string DisplayName => displayName;
        public Texture LoadingImage => loadingImage;
        public string SceneName => sceneName;
    }
}
