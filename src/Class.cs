/*
 * A character class asset whose serialized id keys a profile's ClassSaveData.
 */
using UnityEngine;

namespace RenraTro.SurvivalEndlessGame
{
    public class Class : ScriptableObject
    {
        [SerializeField] private int id;

        public int Id => id;
    }
}
