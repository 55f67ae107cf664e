/*
 * Holds the player's profile: a name, a setup-finished flag and one ClassSaveData per class, each
 * of which starts locked and is unlocked on its own.
 */
using System;
using System.Collections.Generic;

namespace RenraTro.SurvivalEndlessGame
{
    [Serializable]
    public class PlayerProfile
    {
        private readonly List<ClassSaveData> classes = new List<ClassSaveData>();

        public string Name { get; private set; }
        public bool IsSetupFinalized { get; private set; }

        /// <summary>
        /// Every class starts locked.
        /// </summary>
        public PlayerProfile(IEnumerable<Class> classList)
        {
            foreach (Class classInfo in classList)
            {
                // One entry per class in list order; two classes with one id give two entries.
                classes.Add(new ClassSaveData(classInfo.Id));
            }
        }

        public void SetName(string newName)
        {
            Name = newName;
        }

        public bool TryGetClass(int id, out ClassSaveData classSaveData)
        {
            // List.Find gives null when no entry has the id, so the out value is null and the
            // result false; with duplicate ids the first entry wins.
            classSaveData = classes.Find(saveData => saveData.Id == id);
            return classSaveData != null;
        }

        public void FinalizeSetup()
        {
            IsSetupFinalized = true;
        }
    }

    [Serializable]
    public class ClassSaveData
    {
        public int Id { get; }
        public bool IsUnlocked { get; private set; }

        public ClassSaveData(int id)
        {
            Id = id;
        }

        public void Unlock()
        {
            IsUnlocked = true;
        }
    }
}
