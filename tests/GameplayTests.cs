using System.Collections.Generic;
using MoreMountains.Tools;
using RenraTro.SurvivalEndlessGame;
using RenraTro.SurvivalEndlessGame.Events;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;

public class GameplayTests : MMEventListener<CharacterStaminaEvent>
{
    private static EndlessGameMode Mode => MMSingleton<EndlessGameMode>.Instance;
    private readonly List<CharacterStaminaEventTypes> staminaEvents = new List<CharacterStaminaEventTypes>();

    public GameplayTests()
    {
        Scenes.Start();
        SceneManager.LoadScene("Forest");
        this.MMEventStartListening();
    }

    void MMEventListener<CharacterStaminaEvent>.OnMMEvent(CharacterStaminaEvent staminaEvent) => staminaEvents.Add(staminaEvent.EventType);

    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame();
    }

    private static void KillWave()
    {
        for (int enemies = Mode.WaveManager.CurrentWave.EnemyCount; enemies > 0; enemies--) Mode.OnEnemyDied();
    }

    [Fact]
    public void WaveHudCountsDownAndShowsTheNextWave()
    {
        // A HUD left without its optional countdown ignores the wave events.
        new GameObject("BareHud").Add<RenraTro.SurvivalEndlessGame.GUIManager>();
        Host.Frame();
        Assert.Equal("1", WaveLabel.text);
        Assert.Equal("Starts in 3", CountdownLabel.text);
        Frames(100);
        Assert.Equal("Starts in 1", CountdownLabel.text);
        Assert.True(Countdown.gameObject.activeSelf);
        Frames(50);
        Assert.False(Countdown.gameObject.activeSelf);

        KillWave();

        Assert.Equal("2", WaveLabel.text);
        Assert.True(Countdown.gameObject.activeSelf);
    }

    [Fact]
    public void NextWaveWaitsForEveryEnemyOfTheRunningWave()
    {
        Host.Frame();
        // Deaths before the wave starts do not count toward it.
        Mode.OnEnemyDied();
        Frames(150);
        Assert.Equal(2, Mode.WaveManager.CurrentWave.EnemyCount);
        Mode.OnEnemyDied();
        Assert.Equal("1", WaveLabel.text);
        Mode.OnEnemyDied();
        Assert.Equal("2", WaveLabel.text);
        Assert.Equal(4, Mode.WaveManager.CurrentWave.EnemyCount);
    }

    [Fact]
    public void EachEnemyDeathPaysTheReward()
    {
        Mode.OnEnemyDied();
        Mode.OnEnemyDied();

        Assert.Equal(30, Mode.Money);
        Assert.Equal("30", MoneyLabel.text);
    }

    [Fact]
    public void AbilityIsBlockedWhenStaminaRunsOutAndPermittedOnceItRecovers()
    {
        for (int use = 0; use < 5; use++) SprintCost.Trigger();
        Assert.Equal(0, Stamina.CurrentStamina);
        Assert.False(Movement.AbilityPermitted);

        Frames(99);
        Assert.False(Movement.AbilityPermitted);
        Frames(1);
        Assert.True(Movement.AbilityPermitted);

    }

    [Fact]
    public void AddRaisesStaminaUpToMax()
    {
        SprintCost.Trigger();
        SprintCost.Trigger();
        Rest.Trigger();
        Assert.Equal(90, Stamina.CurrentStamina);
        Rest.Trigger();
        Assert.Equal(100, Stamina.CurrentStamina);
    }

    [Fact]
    public void DrainRunsUntilStoppedAndHoldsRecoveryBack()
    {
        SprintCost.Trigger();
        SprintDrain.Trigger();
        Frames(10);
        Assert.Equal(70, Stamina.CurrentStamina, 3);
        Assert.DoesNotContain(CharacterStaminaEventTypes.RecoveryStarted, staminaEvents);

        SprintDrain.StopTrigger();
        Frames(10);

        Assert.Equal(72, Stamina.CurrentStamina, 3);
        Assert.Equal(CharacterStaminaEventTypes.RecoveryStarted, staminaEvents[^1]);
    }

    [Fact]
    public void RequestForAnotherCharacterStaminaIsIgnored()
    {
        var other = new GameObject("Other").AddComponent<CharacterStamina>();

        CharacterStaminaEvent.Trigger(other, 50, CharacterStaminaEventTypes.StaminaReduceRequest);

        Assert.Equal(100, Stamina.CurrentStamina);
        Assert.Equal(50, other.CurrentStamina);
    }

    [Fact]
    public void WeaponIsBlockedWhenStaminaRunsOutAndPermittedOnceItRecovers()
    {
        Loadout.EquipSlot(ELoadoutSlot.Primary);
        for (int use = 0; use < 4; use++) RifleStamina.Trigger();
        Assert.False(WeaponHandler.AbilityPermitted);

        Frames(125);

        Assert.True(WeaponHandler.AbilityPermitted);
    }

    [Fact]
    public void WeaponHudFollowsTheEquippedSlot()
    {
        Loadout.EquipSlot(ELoadoutSlot.Primary);
        Assert.Equal("Rifle", WeaponIcon.sprite.name[..5]);
        Assert.Equal(("12", "52"), (LoadedLabel.text, AvailableLabel.text));
        Assert.Equal("Pistol", NextWeaponIcon.sprite.name[..6]);
        Assert.Equal("9", TotalLabel.text);

        Loadout.EquipSlot(ELoadoutSlot.Secondary);
        Assert.Equal(Pistol, WeaponHandler.CurrentWeapon);
        Assert.Equal(("5", "9"), (LoadedLabel.text, AvailableLabel.text));
        Assert.Equal("Rifle", NextWeaponIcon.sprite.name[..5]);
        Assert.Equal("52", TotalLabel.text);
    }

    [Fact]
    public void NonMagazineWeaponHidesTheTotalAmmoLabel()
    {
        Host.Set(Loadout.GetAllWeaponSlots()[1], "weapon", null);

        Loadout.EquipSlot(ELoadoutSlot.Primary);

        Assert.Equal("Knife", NextWeaponIcon.sprite.name[..5]);
        Assert.False(TotalLabel.gameObject.activeSelf);
    }

    [Fact]
    public void ReloadLoadsUpToTheAmountFromTheInventory()
    {
        Loadout.EquipSlot(ELoadoutSlot.Primary);
        Rifle.GetComponent<WeaponAmmo>().FillWeaponWithAmmo(30);
        Assert.Equal(30, Rifle.CurrentAmmoLoaded);
        Assert.Equal(22, AmmoInventory.GetQuantity("RifleRound"));

        // The pistol's inventory holds only 4 rounds.
        PistolAmmo.FillWeaponWithAmmo(12);
        Assert.Equal(9, Pistol.CurrentAmmoLoaded);
        Assert.Equal(0, AmmoInventory.GetQuantity("PistolRound"));
    }

    [Fact]
    public void EnemyWalksItsPathToThePlayerAndStops()
    {
        var progress = new List<int>();
        Enemy.OnPathProgress += (next, corners, distance) => progress.Add(next);
        Host.Frame();
        Enemy.SetNewDestination(Player.transform);
        Frames(200);

        Assert.Equal(new[] { 1, -1 }, progress);
        Assert.True(Vector3.Distance(Enemy.transform.position, Player.transform.position) <= Enemy.DistanceToWaypointThreshold);

        Enemy.SetNewDestination(Player.transform);
        Enemy.SetNewDestination(null);
        var stoppedAt = Enemy.transform.position;
        Frames(10);
        Assert.Equal(stoppedAt, Enemy.transform.position);
    }

    [Fact]
    public void RecoilTurnsAgainstTheFacingOnce()
    {
        Movement.SetMovement(new Vector2(-1, 0));
        Recoil.Initialization(Player);
        Recoil.Initialization(Player);
        Recoil.Play(Player.transform.position);
        Assert.Equal(-15, Recoil.transform.localEulerAngles.z);

        Movement.SetMovement(new Vector2(1, 0));
        Recoil.Play(Player.transform.position);
        Assert.Equal(15, Recoil.transform.localEulerAngles.z);
    }
}
