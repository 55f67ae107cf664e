/*
 * Singleton that shows one menu from its list at a time. On Awake it confines the cursor, hides
 * every menu and opens the main menu. SwitchMenu hides the current menu before showing the
 * requested one.
 */
using MoreMountains.Tools;
using UnityEngine;

namespace RenraTro.SurvivalEndlessGame
{
    public class UIController : MMSingleton<UIController>
    {
        [SerializeField] private UIMenu[] menus = new UIMenu[0];
        private UIMenu currentMenu;

        private void Awake()
        {
            Cursor.lockState = CursorLockMode.Confined;
            DisableAllMenus();

            SwitchMenu(EMenu.MainMenu);
        }

        public void StartGame()
        {
            MMPersistentSingleton<GameManager>.Instance.LoadMap();
        }

        public void SwitchMenu(EMenu menuToSwitchTo)
        {
            // _NONE only hides the current menu and leaves currentMenu set, so a later switch
            // hides it again before showing the next.
            if(menuToSwitchTo == EMenu._NONE)
            {
                if(currentMenu != null)
                {
                    currentMenu.Hide();
                }
                return;
            }
            // An unknown menu type is logged, and the current menu stays showing.
            if(!TryGetMenu(menuToSwitchTo, out UIMenu foundMenu))
            {
                MMDebug.DebugLogTime($"Failed to switch menu to {menuToSwitchTo}", "red");
                return;
            }
            if(currentMenu != null)
            {
                currentMenu.Hide();
            }
            currentMenu = foundMenu;
            currentMenu.Show();
        }

        private void DisableAllMenus()
        {
            foreach(UIMenu menu in menus)
            {
                menu.Hide();
            }
        }

        /// <summary>
        /// A linear search that returns the first menu of the type, so later duplicates are never
        /// found.
        /// </summary>
        private bool TryGetMenu(EMenu menuType, out UIMenu foundMenu)
        {
            foreach (UIMenu menu in menus)
            {
                if(menu.Type == menuType)
                {
                    foundMenu = menu;
                    return true;
                }
            }

            foundMenu = null;
            return false;
        }
    }
}
