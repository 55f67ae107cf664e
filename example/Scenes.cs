// The scenes that the Unity editor would hold, built in code when SceneManager loads one: each
// object with its components and serialized fields. The example and the tests both use them.
using MoreMountains.Feedbacks;
using MoreMountains.InventoryEngine;
using MoreMountains.TopDownEngine;
using RenraTro.SurvivalEndlessGame;
using RenraTro.SurvivalEndlessGame.Buttons;
using RenraTro.SurvivalEndlessGame.UI;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WeaponAmmo = RenraTro.SurvivalEndlessGame.WeaponAmmo;

/// <summary>
/// Holds the objects of the scenes built so far. Each build overwrites only its own scene's fields,
/// so after the main menu is left, fields such as ProfileSetup still point at that menu's objects.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These assets are created once for the whole run, so every rebuilt main menu hands
    /// GameManager the same Warrior (id 1) and Ranger (id 2).
    /// </summary>
    public static readonly Class Warrior = Host.Create<Class>(("id", 1));
    public static readonly Class Ranger = Host.Create<Class>(("id", 2));
    public static readonly MapInfo Forest = Map("Forest"), Desert = Map("Desert");

    // Main menu
    public static UIController UI;
    public static UIMenu MainMenu, OptionsMenu;
    public static Button OptionsButton, BackButton;
    public static InitialProfileSetupMenu ProfileSetup;
    public static GameObject Step1, Step2;
    public static ClassSelectorUI WarriorToggle, RangerToggle;
    public static SceneLoaderButton PlayDesertButton, ContinueButton;
    // Loading screen
    public static TMP_Text MapNameLabel, DifficultyLabel;
    public static RawImage MapImage;
    // Map
    public static SceneLoaderButton QuitButton;
    public static WaveCountdownUI Countdown;
    public static TMP_Text WaveLabel, CountdownLabel, MoneyLabel, LoadedLabel, AvailableLabel, TotalLabel;
    public static GameObject Player;
    public static CharacterStamina Stamina;
    public static CharacterMovement Movement;
    public static AbilityStaminaModifier SprintCost, SprintDrain, Rest;
    public static CharacterHandleWeapon WeaponHandler;
    public static WeaponStaminaModifier RifleStamina;
    public static CharacterLoadout Loadout;
    public static Weapon Rifle, Pistol, Knife;
    public static WeaponAmmo PistolAmmo;
    public static Inventory AmmoInventory;
    public static Image WeaponIcon, NextWeaponIcon;
    public static CharacterPathfinder2D Enemy;
    public static MMFeedbackRotationFlippable Recoil;

    /// <summary>Builds each scene as SceneManager loads it; the game starts in the main menu.</summary>
    public static void Start()
    {
        // Removing before adding keeps exactly one Build handler, so calling Start again does not
        // build each loaded scene twice.
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
        Host.Clear();
        SceneManager.LoadScene("MainMenu");
    }

    private static void Build(Scene scene, LoadSceneMode mode)
    {
        // Any other name is a map, such as the Forest and Desert scene names that Map gives the
        // MapInfo assets.
        switch (scene.name)
        {
            case "MainMenu": BuildMainMenu(); break;
            case "LoadingScreen": BuildLoadingScreen(); break;
            default: BuildMap(); break;
        }
    }

    /// <summary>
    /// The scene name equals the display name, and the loading image is named after it: Desert
    /// gives DesertLoading.png.
    /// </summary>
    private static MapInfo Map(string name) =>
        Host.Create<MapInfo>(("displayName", name), ("sceneName", name), ("loadingImage", new Texture { name = name + "Loading.png" }));

    /// <summary>
    /// A null parent leaves the object at the root, since parent?.transform is then null.
    /// </summary>
    private static GameObject Child(string name, GameObject parent)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        return gameObject;
    }

    private static TMP_Text Label(string name, GameObject parent, string text = "") =>
        Child(name, parent).Add<TMP_Text>(("text", text));

    private static void BuildMainMenu()
    {
        // Once MMPersistentSingleton has marked the GameManager DontDestroyOnLoad, a return to the
        // main menu finds it here, and no second GameManager is made.
        if (Object.FindObjectOfType<GameManager>() == null)
        {
            new GameObject("GameManager").Add<GameManager>(("classes", new[] { Warrior, Ranger }), ("currentMap", Forest), ("currentDifficulty", EDifficulty.Medium));
        }
        var canvas = new GameObject("Canvas");
        MainMenu = Child("MainMenu", canvas).Add<UIMenu>(("type", EMenu.MainMenu));
        OptionsButton = Child("OptionsButton", MainMenu.gameObject).Add<MenuSwitcherButton>(("menuToSwitchTo", EMenu.OptionsMenu)).GetComponent<Button>();
        OptionsMenu = Child("OptionsMenu", canvas).Add<UIMenu>(("type", EMenu.OptionsMenu));
        // No menuToSwitchTo is set, so this button keeps MenuSwitcherButton's default target.
        BackButton = Child("BackButton", OptionsMenu.gameObject).Add<MenuSwitcherButton>().GetComponent<Button>();
        var playMenu = Child("PlayMenu", canvas).Add<UIMenu>(("type", EMenu.PlayMenu));
        PlayDesertButton = Child("PlayDesert", playMenu.gameObject).Add<SceneLoaderButton>(("sceneToLoad", ESceneToLoad.Map), ("mapToLoad", Desert));
        ContinueButton = Child("Continue", playMenu.gameObject).Add<SceneLoaderButton>(("sceneToLoad", ESceneToLoad.CurrentMap));

        var setupMenu = Child("InitialProfileSetupMenu", canvas).Add<UIMenu>(("type", EMenu.InitialProfileSetupMenu));
        Step1 = Child("Step1", setupMenu.gameObject);
        Step2 = Child("Step2", setupMenu.gameObject);
        // Step 2 starts inactive, so setup opens on step 1 with the class toggles, its children,
        // hidden.
        Step2.SetActive(false);
        // ProfileSetup must hold this scene's menu before ClassToggle runs, because each toggle's
        // event binds ProfileSetup.SetClass. On a rebuild, an earlier call would bind the previous
        // menu.
        ProfileSetup = setupMenu.gameObject.Add<InitialProfileSetupMenu>(("step1", Step1), ("step2", Step2));
        WarriorToggle = ClassToggle(Warrior);
        RangerToggle = ClassToggle(Ranger);

        // Only these four menus are registered; playMenu has no static field and is reached only
        // through this array.
        UI = canvas.Add<UIController>(("menus", new[] { MainMenu, OptionsMenu, playMenu, setupMenu }));
    }

    private static ClassSelectorUI ClassToggle(Class classToRepresent)
    {
        // Each toggle gets its own UnityEvent, whose one listener is ProfileSetup.SetClass.
        var selected = new UnityEngine.Events.UnityEvent<Class>();
        selected.AddListener(ProfileSetup.SetClass);
        return Child(classToRepresent.name, Step2).Add<ClassSelectorUI>(("classToRepresent", classToRepresent), ("selected", selected));
    }

    private static void BuildLoadingScreen()
    {
        var screen = new GameObject("LoadingScreen");
        MapNameLabel = Label("MapName", screen, "Map");
        DifficultyLabel = Label("Difficulty", screen, "Difficulty");
        MapImage = Child("MapImage", screen).Add<RawImage>();
        screen.Add<LoadingScreenUI>(("mapNameLabel", MapNameLabel), ("difficultyLabel", DifficultyLabel), ("mapImage", MapImage));
    }

    private static void BuildMap()
    {
        var hud = new GameObject("HUD");
        CountdownLabel = Label("WaveCountdown", hud);
        Countdown = CountdownLabel.gameObject.Add<WaveCountdownUI>(("textLabel", CountdownLabel));
        // The full name picks the game's GUIManager, since both imported namespaces declare one.
        hud.Add<RenraTro.SurvivalEndlessGame.GUIManager>(("waveCountdown", Countdown));
        WaveLabel = Label("Wave", hud);
        WaveLabel.gameObject.Add<WaveUI>(("waveLabel", WaveLabel));
        // Starts as 0, the money of a new EndlessGameMode.
        MoneyLabel = Label("Money", hud, "0");
        MoneyLabel.gameObject.Add<MoneyUI>(("valueLabel", MoneyLabel));
        QuitButton = Child("Quit", hud).Add<SceneLoaderButton>(("sceneToLoad", ESceneToLoad.MainMenu));

        var gameMode = new GameObject("GameMode");
        // With 2 enemies per wave number, wave n has 2n enemies, and each wave starts 3 s after it
        // is prepared.
        var waves = gameMode.Add<WaveManager>(("timeTillWaveStart", 3f), ("enemiesPerWave", 2));
        gameMode.Add<EndlessGameMode>(("waveManager", waves), ("rewardPerKill", 15));

        Player = new GameObject("Player");
        // Each CharacterAbility finds this Character with GetComponentInParent in Initialization,
        // which Start calls.
        Player.AddComponent<Character>();
        Movement = Player.AddComponent<CharacterMovement>();
        Player.AddComponent<CharacterOrientation2D>();
        WeaponHandler = Player.AddComponent<CharacterHandleWeapon>();
        // 100 stamina, recovering 10 per second whenever no drain runs.
        Stamina = Player.Add<CharacterStamina>(("maxStamina", 100f), ("recoveryRate", 10f));
        // All three modifiers act on Movement: Reduce, ContinouslyReduce at rate 50 and Add of 30.
        // The last two start disabled.
        SprintCost = Player.Add<AbilityStaminaModifier>(("ability", Movement), ("modifyType", EStaminaModifyType.Reduce));
        SprintDrain = Player.Add<AbilityStaminaModifier>(("ability", Movement), ("modifyType", EStaminaModifyType.ContinouslyReduce), ("continouslyChangeRate", 50f), ("enabled", false));
        Rest = Player.Add<AbilityStaminaModifier>(("ability", Movement), ("modifyType", EStaminaModifyType.Add), ("changeAmount", 30f), ("enabled", false));
        // The inventory must exist before Gun runs, because each gun's WeaponAmmo takes
        // AmmoInventory. It holds 40 RifleRound and 4 PistolRound.
        AmmoInventory = Child("AmmoInventory", Player).Add<Inventory>(("Content", new InventoryItem[]
        {
            Host.Create<InventoryItem>(("ItemID", "RifleRound"), ("Quantity", 40)),
            Host.Create<InventoryItem>(("ItemID", "PistolRound"), ("Quantity", 4))
        }));
        Rifle = Gun("Rifle", "RifleRound", 12);
        RifleStamina = Rifle.GetComponent<WeaponStaminaModifier>();
        Pistol = Gun("Pistol", "PistolRound", 5);
        PistolAmmo = Pistol.GetComponent<WeaponAmmo>();
        // Unlike the guns, the knife has no WeaponAmmo or WeaponStaminaModifier and is not
        // magazine based.
        Knife = Child("Knife", Player).Add<Weapon>(("MagazineBased", false));
        // Every weapon starts inactive; ChangeWeapon activates the one equipped and deactivates
        // the previous one.
        Knife.gameObject.SetActive(false);
        Loadout = Player.AddComponent<CharacterLoadout>();
        // These are CharacterLoadout's default slots in Primary, Secondary, Melee order, so index
        // 0 takes the rifle.
        var slots = Loadout.GetAllWeaponSlots();
        foreach (var (slot, weapon) in new[] { (slots[0], Rifle), (slots[1], Pistol), (slots[2], Knife) })
        {
            // Sets the slot's private weapon field. ItemID is the weapon's name, which EquipSlot
            // passes to ChangeWeapon, and the icon is named after it, such as RifleIcon.png.
            Host.Set(slot, "weapon", Host.Create<InventoryWeapon>(("ItemID", weapon.name), ("ItemName", weapon.name), ("Icon", new Sprite { name = weapon.name + "Icon.png" }), ("EquippableWeapon", weapon)));
        }
        Recoil = Child("RecoilFeedback", Player).Add<MMFeedbackRotationFlippable>(("RemapCurveOne", 15f));
        // The feedback turns its own transform, which the example reads after Play.
        Host.Set(Recoil, "AnimateRotationTarget", Recoil.transform);

        WeaponIcon = Child("WeaponIcon", hud).Add<Image>();
        var ammoUI = Child("Ammo", hud);
        LoadedLabel = Label("Loaded", ammoUI);
        AvailableLabel = Label("Available", ammoUI);
        ammoUI.Add<AmmoUI>(("loadedAmmoLabel", LoadedLabel), ("availableAmmoLabel", AvailableLabel));
        var nextWeapon = Child("NextWeapon", hud);
        NextWeaponIcon = Child("Icon", nextWeapon).Add<Image>();
        TotalLabel = Label("TotalAmmo", nextWeapon);
        var nextWeaponUI = nextWeapon.Add<LoadoutWeaponInfoUI>(("weaponIconImage", NextWeaponIcon), ("totalAmmoLabel", TotalLabel));
        Child("WeaponInfo", hud).Add<WeaponInfoUI>(("weaponRenderer", WeaponIcon), ("ammoComponent", ammoUI.GetComponent<AmmoUI>()), ("weaponSlot", nextWeaponUI));

        var enemy = new GameObject("Enemy");
        // The enemy starts at (10, 5, 0), away from the player at the origin.
        enemy.transform.position = new Vector3(10, 5, 0);
        enemy.AddComponent<Character>();
        enemy.Add<CharacterMovement>(("MovementSpeed", 4f));
        Enemy = enemy.Add<CharacterPathfinder2D>(("DistanceToWaypointThreshold", 0.5f));
    }

    /// <summary>
    /// Builds an inactive magazine weapon under Player with the given rounds loaded. A
    /// WeaponStaminaModifier reduces stamina by 25, and a WeaponAmmo draws ammoID from
    /// AmmoInventory.
    /// </summary>
    private static Weapon Gun(string name, string ammoID, int loaded)
    {
        var gun = Child(name, Player);
        var weapon = gun.Add<Weapon>(("MagazineBased", true), ("CurrentAmmoLoaded", loaded));
        gun.Add<WeaponStaminaModifier>(("weaponComponent", weapon), ("modifyType", EStaminaModifyType.Reduce), ("changeAmount", 25f));
        gun.Add<WeaponAmmo>(("AmmoID", ammoID), ("AmmoInventory", AmmoInventory));
        gun.SetActive(false);
        return weapon;
    }
}
