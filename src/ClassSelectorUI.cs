/*
 * Reports the class this element represents when its toggle turns on. Turning a toggle off sends
 * nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace RenraTro.SurvivalEndlessGame
{
    public class ClassSelectorUI : MonoBehaviour
    {
        [SerializeField] private Class classToRepresent;
        [FormerlySerializedAs("Selected")] [SerializeField] private UnityEvent<Class> selected = new UnityEvent<Class>();

        public void OnToggleChanged(bool isOn)
        {
            if(!isOn)
            {
                return;
            }
            selected.Invoke(classToRepresent);
        }
    }
}
