// The start: does Unity's part for the game's scripts. Scenes builds each scene as it loads; this
// plays through the jobs in the order a player meets them, with clicks, typing, toggles and
// frames, and prints what each screen shows.
using System;
using MoreMountains.Tools;
using RenraTro.SurvivalEndlessGame;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Scenes;

static void Show(string text) => Console.WriteLine(text);
static void Frames(int count) { for (int i = 0; i < count; i++) Host.Frame(); }
static string Menus() => $"main menu {(MainMenu.gameObject.activeSelf ? "shown" : "hidden")}, options {(OptionsMenu.gameObject.activeSelf ? "shown" : "hidden")}";
// This is subscribed before Scenes.Start adds Build, so a multicast event prints this line before
// the loaded scene's objects are built.
SceneManager.sceneLoaded += (scene, mode) => Show($"-- scene {scene.name} loaded");

Show("== Profile setup");
Scenes.Start();
// Read only after Scenes.Start, so the stub singleton finds the GameManager that BuildMainMenu
// made with both classes and marks it DontDestroyOnLoad. Read earlier, it would create a bare
// GameManager, which BuildMainMenu's check would then keep.
var game = MMPersistentSingleton<GameManager>.Instance;
UI.SwitchMenu(EMenu.InitialProfileSetupMenu);
ProfileSetup.ContinueToStep2();
Show($"step 1 {Step1.activeSelf}, step 2 {Step2.activeSelf}");
ProfileSetup.BackToStep1();
Show($"back: step 1 {Step1.activeSelf}, step 2 {Step2.activeSelf}");
ProfileSetup.ContinueToStep2();
ProfileSetup.SetName("Ayla");
WarriorToggle.OnToggleChanged(true);
WarriorToggle.OnToggleChanged(false);
RangerToggle.OnToggleChanged(true);
ProfileSetup.ConfirmSetup();
game.PlayerProfile.TryGetClass(Ranger.Id, out var ranger);
game.PlayerProfile.TryGetClass(Warrior.Id, out var warrior);
Show($"profile {game.PlayerProfile.Name}: ranger unlocked {ranger.IsUnlocked}, warrior unlocked {warrior.IsUnlocked}, setup done {game.PlayerProfile.IsSetupFinalized}; {Menus()}");

Show("== Menus");
OptionsButton.onClick.Invoke();
Show($"options clicked: {Menus()}");
BackButton.onClick.Invoke();
Show($"back clicked: {Menus()}");
// BuildMainMenu gave UIController only the main, options, play and setup menus, so no UIMenu has
// type CreditsMenu.
UI.SwitchMenu(EMenu.CreditsMenu);
Show($"after credits (no such menu): {Menus()}");
UI.SwitchMenu(EMenu._NONE);
Show($"after none: {Menus()}");

Show("== Start game and loading screen");
UI.StartGame();
// These label fields still point at the loading screen's objects after the map loads, because only
// BuildLoadingScreen assigns them.
Show($"loading screen showed: {MapNameLabel.text}, {DifficultyLabel.text}, {MapImage.texture.name}; now in {SceneManager.GetActiveScene().name}");

Show("== Scene buttons");
// QuitButton belongs to the map built last and returns to the main menu, whose rebuild reassigns
// PlayDesertButton and ContinueButton.
QuitButton.Trigger();
PlayDesertButton.Trigger();
Show($"map button loaded {SceneManager.GetActiveScene().name}, loading screen showed {MapNameLabel.text}");
QuitButton.Trigger();
ContinueButton.Trigger();
Show($"current map button loaded {SceneManager.GetActiveScene().name}");

Show("== Waves and money");
var mode = MMSingleton<EndlessGameMode>.Instance;
// BuildMap sets a 3 s countdown and 2 enemies per wave number, so wave 1 has 2 enemies and wave 2
// has 4. The 100 + 50 frames cover that countdown at the 50 frames per second that the 2 s label
// assumes.
for (int wave = 0; wave < 2; wave++)
{
    Host.Frame();
    Show($"wave label {WaveLabel.text}, countdown {(Countdown.gameObject.activeSelf ? "shown" : "hidden")}: {CountdownLabel.text}");
    Frames(100);
    Show($"after 2 s: {CountdownLabel.text}");
    Frames(50);
    Show($"wave {mode.WaveManager.CurrentWave.Number} started: countdown {(Countdown.gameObject.activeSelf ? "shown" : "hidden")}");
    // EnemyCount is read once into enemies, so PrepareNextWave replacing CurrentWave on the last
    // kill does not lengthen the loop. At 15 per kill, Money reaches 30 after wave 1 and 90 after
    // wave 2.
    for (int enemies = mode.WaveManager.CurrentWave.EnemyCount; enemies > 0; enemies--)
    {
        mode.OnEnemyDied();
        Show($"enemy died: money label {MoneyLabel.text}");
    }
}
Host.Frame();
Show($"wave label {WaveLabel.text}, countdown {(Countdown.gameObject.activeSelf ? "shown" : "hidden")}: {CountdownLabel.text}");

Show("== Ability stamina");
// No frame runs inside this loop, so CharacterStamina.Update never recovers stamina between the
// sprint costs.
while (Movement.AbilityPermitted)
{
    SprintCost.Trigger();
    Show($"sprint: stamina {Stamina.CurrentStamina:F1}, sprint permitted {Movement.AbilityPermitted}");
}
int frames = 0;
// Each frame lets CharacterStamina.Update add recoveryRate 10 per second until sprint is permitted
// again.
for (; !Movement.AbilityPermitted; frames++) Host.Frame();
Show($"after {frames} frames: stamina {Stamina.CurrentStamina:F1}, sprint permitted {Movement.AbilityPermitted}");
Frames(400);
// CharacterStamina.Update gives no recovery while isDraining is set and resumes it once a stop
// request clears the flag.
SprintDrain.Trigger();
Frames(10);
Show($"drain for 10 frames: stamina {Stamina.CurrentStamina:F1}");
SprintDrain.StopTrigger();
Frames(10);
Show($"stopped, 10 frames later: stamina {Stamina.CurrentStamina:F1}");
Rest.Trigger();
Show($"rest: stamina {Stamina.CurrentStamina:F1}");

Show("== Weapon HUD and ammo");
static string Hud() => $"weapon {WeaponIcon.sprite.name}, ammo {LoadedLabel.text}/{AvailableLabel.text}, next {NextWeaponIcon.sprite.name} total {TotalLabel.text}";
Loadout.EquipSlot(ELoadoutSlot.Primary);
Show($"primary equipped: {Hud()}");
Loadout.EquipSlot(ELoadoutSlot.Secondary);
Show($"secondary equipped: {Hud()}");
// The pistol holds 5 rounds and the inventory 4 PistolRound, 9 in all, fewer than the 12 asked
// for.
PistolAmmo.FillWeaponWithAmmo(12);
Show($"pistol reloaded to {Pistol.CurrentAmmoLoaded}, rounds left in inventory {AmmoInventory.GetQuantity("PistolRound")}");
Loadout.EquipSlot(ELoadoutSlot.Primary);
Show($"primary equipped again: {Hud()}");

Show("== Weapon stamina");
while (WeaponHandler.AbilityPermitted)
{
    RifleStamina.Trigger();
    Show($"rifle use: stamina {Stamina.CurrentStamina:F1}, weapon permitted {WeaponHandler.AbilityPermitted}");
}
for (frames = 0; !WeaponHandler.AbilityPermitted; frames++) Host.Frame();
Show($"after {frames} frames: stamina {Stamina.CurrentStamina:F1}, weapon permitted {WeaponHandler.AbilityPermitted}");

Show("== Pathfinding");
Enemy.OnPathProgress += (next, corners, distance) => Show($"path progress: next corner {next} of {corners}, {distance:F2} away, enemy at {Enemy.transform.position}");
Enemy.SetNewDestination(Player.transform);
// The 1000-frame cap ends the wait even if NextWaypointIndex never returns to -1.
for (frames = 0; Enemy.NextWaypointIndex != -1 && frames < 1000; frames++) Host.Frame();
Show($"arrived after {frames} frames at {Enemy.transform.position}");
Enemy.SetNewDestination(null);
// The player is moved after the destination is cleared to check that the enemy no longer follows
// that transform.
Player.transform.position = new Vector3(-5, 0, 0);
Frames(10);
Show($"null destination: enemy stays at {Enemy.transform.position}");

Show("== Rotation feedback");
Recoil.Initialization(Player);
Recoil.Play(Player.transform.position);
Show($"facing right: recoil turns to {Recoil.transform.localEulerAngles.z}");
// A negative x makes SetMovement set CharacterOrientation2D.IsFacingRight to false before the next
// Play.
Movement.SetMovement(new Vector2(-1, 0));
Recoil.Play(Player.transform.position);
Show($"facing left: recoil turns to {Recoil.transform.localEulerAngles.z}");
Recoil.Initialization(Player);
Recoil.Play(Player.transform.position);
Show($"initialised again, facing left: recoil turns to {Recoil.transform.localEulerAngles.z}");
