/*
 * Makes a button switch the UI to a chosen menu through the UIController singleton. It listens for
 * clicks only while enabled.
 */
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace RenraTro.SurvivalEndlessGame
{
    [RequireComponent(typeof(Button))]
    public class MenuSwitcherButton : MonoBehaviour
    {
        [SerializeField] private Button buttonComponent;
        [SerializeField] private EMenu menuToSwitchTo = EMenu.MainMenu;

        /// <summary>
        /// Runs in the editor and fills an empty field with the Button on the same object.
        /// RequireComponent ensures that Button exists.
        /// </summary>
        private void OnValidate()
        {
            if(buttonComponent == null)
            {
                buttonComponent = GetComponent<Button>();
            }
        }

        private void OnEnable()
        {
            buttonComponent.onClick.AddListener(Trigger);
        }

        private void OnDisable()
        {
            buttonComponent.onClick.RemoveListener(Trigger);
        }

        private void Trigger()
        {
            MMSingleton<UIController>.Instance.SwitchMenu(menuToSwitchTo);
        }
    }
}
