/*
 * A menu panel tagged with its EMenu type, shown or hidden by switching its whole GameObject on or
 * off.
 */
using UnityEngine;

namespace RenraTro.SurvivalEndlessGame
{
    public class UIMenu : MonoBehaviour
    {
        [SerializeField] private EMenu type;

        public EMenu Type => type;

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
