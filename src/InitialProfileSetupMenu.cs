/*
 * Drives a two-step first-run profile setup. The name and class are stored as they are chosen.
 * Confirming unlocks the chosen class in the profile, finalizes setup and returns to the main
 * menu.
 */
using MoreMountains.Tools;
using UnityEngine;

namespace RenraTro.SurvivalEndlessGame
{
    public class InitialProfileSetupMenu : MonoBehaviour
    {
        [SerializeField] private GameObject step1;
        [SerializeField] private GameObject step2;

        /// <summary>
        /// Holds the id from the last SetClass call, and stays 0 until a class is chosen.
        /// </summary>
        private int selectedClassId;

        public void ConfirmSetup()
        {
            step2.SetActive(false);
            MMSingleton<UIController>.Instance.SwitchMenu(EMenu.MainMenu);
            // An id that isn't found in the profile is skipped without notice, and setup is
            // finalized anyway.
            if (MMPersistentSingleton<GameManager>.Instance.PlayerProfile.TryGetClass(selectedClassId, out ClassSaveData classSaveData))
            {
                classSaveData.Unlock();
            }
            MMPersistentSingleton<GameManager>.Instance.PlayerProfile.FinalizeSetup();
        }

        public void ContinueToStep2()
        {
            step1.SetActive(false);
            step2.SetActive(true);
        }

        public void BackToStep1()
        {
            step1.SetActive(true);
            step2.SetActive(false);
        }

        public void SetName(string newName)
        {
            MMPersistentSingleton<GameManager>.Instance.PlayerProfile.SetName(newName);
        }

        public void SetClass(Class newClass)
        {
            selectedClassId = newClass.Id;
        }
    }
}
