// Stand-in for the TopDown Engine asset: MoreMountains.TopDownEngine (character, abilities,
// weapons, GUI manager), MoreMountains.Feedbacks (rotation feedback) and
// MoreMountains.InventoryEngine (items and inventories); only what the game calls.
using System.Collections.Generic;
using System.Linq;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.TopDownEngine
{
    public class CharacterStates
    {
        public enum CharacterConditions { Normal, Dead }
    }

    public class Character : MonoBehaviour
    {
        public MMStateMachine<CharacterStates.CharacterConditions> ConditionState = new MMStateMachine<CharacterStates.CharacterConditions>();
    }

    public class CharacterAbility : MonoBehaviour
    {
        public bool AbilityPermitted = true;
        public virtual bool AbilityAuthorized => AbilityPermitted;
        protected Character _character;
        protected MMStateMachine<CharacterStates.CharacterConditions> _condition;
        protected CharacterMovement _characterMovement;

        protected virtual void Start() => Initialization();

        protected virtual void Initialization()
        {
            _character = GetComponentInParent<Character>();
            _condition = _character.ConditionState;
            _characterMovement = _character.GetComponent<CharacterMovement>();
        }

        protected virtual void Update() => ProcessAbility();
        public virtual void ProcessAbility() { }
        public virtual void PermitAbility(bool abilityPermitted) => AbilityPermitted = abilityPermitted;
        /// <summary>No input system here, so there is no pressed input to release.</summary>
        public virtual void ResetInput() { }
    }

    public class CharacterMovement : CharacterAbility
    {
        public float MovementSpeed = 5f;
        private Vector2 _movement;

        public void SetMovement(Vector2 value)
        {
            _movement = value;
            var orientation = GetComponent<CharacterOrientation2D>();
            if (value.x != 0 && orientation != null) orientation.IsFacingRight = value.x > 0;
        }

        /// <summary>Moves once by the movement last set, after every Update of the frame, while authorized.</summary>
        protected virtual void LateUpdate()
        {
            if (AbilityAuthorized) transform.position += (Vector3)_movement * (MovementSpeed * Time.deltaTime);
            _movement = Vector2.zero;
        }
    }

    public class CharacterOrientation2D : CharacterAbility
    {
        public bool IsFacingRight = true;
    }

    public class CharacterHandleWeapon : CharacterAbility
    {
        public Weapon CurrentWeapon;

        /// <summary>Puts the old weapon away and takes the new one in hand, as its owner.</summary>
        public virtual void ChangeWeapon(Weapon newWeapon, string weaponID)
        {
            if (CurrentWeapon != null) CurrentWeapon.gameObject.SetActive(false);
            CurrentWeapon = newWeapon;
            newWeapon.Owner = GetComponentInParent<Character>();
            newWeapon.gameObject.SetActive(true);
        }

        /// <summary>No weapon fires here, so there is no use in progress to stop.</summary>
        public virtual void ForceStop() { }
    }

    public class Weapon : MonoBehaviour
    {
        public Character Owner { get; set; }
        public bool MagazineBased;
        public int CurrentAmmoLoaded;
    }

    public class WeaponAmmo : MonoBehaviour
    {
        public string AmmoID;
        public Inventory AmmoInventory;
        /// <summary>Rounds the weapon can use: those loaded and those of AmmoID in AmmoInventory.</summary>
        public int CurrentAmmoAvailable;
        protected Weapon _weapon;
        protected InventoryItem _ammoItem;

        protected virtual void Awake() => _weapon = GetComponent<Weapon>();

        public virtual void RefreshCurrentAmmoAvailable() => CurrentAmmoAvailable = AmmoInventory.GetQuantity(AmmoID) + _weapon.CurrentAmmoLoaded;
    }

    public class GUIManager : MMSingleton<GUIManager> { }

    public class InventoryWeapon : InventoryItem
    {
        public Weapon EquippableWeapon;
    }
}

namespace MoreMountains.Feedbacks
{
    public class MMFeedbackRotation : MonoBehaviour
    {
        public Transform AnimateRotationTarget;
        public float RemapCurveOne = 1f;

        public virtual void Initialization(GameObject owner) => CustomInitialization(owner);
        public virtual void Play(Vector3 position, float feedbacksIntensity = 1f) => CustomPlayFeedback(position, feedbacksIntensity);

        protected virtual void CustomInitialization(GameObject owner) { }

        /// <summary>Turns the target about z to RemapCurveOne times the intensity.</summary>
        protected virtual void CustomPlayFeedback(Vector3 position, float feedbacksIntensity = 1f) =>
            AnimateRotationTarget.localEulerAngles = new Vector3(0, 0, RemapCurveOne * feedbacksIntensity);
    }
}

namespace MoreMountains.InventoryEngine
{
    public class InventoryItem : ScriptableObject
    {
        public string ItemID;
        public string ItemName;
        public Sprite Icon;
        public int Quantity = 1;

        public virtual InventoryItem Copy() => (InventoryItem)MemberwiseClone();
    }

    public class Inventory : MonoBehaviour
    {
        public InventoryItem[] Content = new InventoryItem[0];

        public List<int> InventoryContains(string searchedItemID) =>
            Enumerable.Range(0, Content.Length).Where(i => Content[i] != null && Content[i].ItemID == searchedItemID).ToList();

        public int GetQuantity(string searchedItemID) => InventoryContains(searchedItemID).Sum(i => Content[i].Quantity);

        /// <summary>Uses one of the item: the last stack holding it loses one, and is emptied at 0.</summary>
        public bool UseItem(string itemID)
        {
            var found = InventoryContains(itemID);
            if (found.Count == 0) return false;
            int index = found[found.Count - 1];
            if (--Content[index].Quantity <= 0) Content[index] = null;
            return true;
        }
    }
}
