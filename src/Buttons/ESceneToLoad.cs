/*
 * Names which scene a scene-loader button asks the game manager to load.
 */
namespace RenraTro.SurvivalEndlessGame.Buttons
{
    public enum ESceneToLoad
    {
        MainMenu,
        Map,
        CurrentMap
    }
}
