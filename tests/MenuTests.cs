using System;
using System.Collections.Generic;
using System.IO;
using MoreMountains.Tools;
using RenraTro.SurvivalEndlessGame;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    private static GameManager Game => MMPersistentSingleton<GameManager>.Instance;

    public MenuTests()
    {
        Scenes.Start();
    }

    private static string Logged(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    private static List<string> ScenesLoadedBy(Action action)
    {
        var loaded = new List<string>();
        Action<Scene, LoadSceneMode> record = (scene, mode) => loaded.Add(scene.name);
        SceneManager.sceneLoaded += record;
        action();
        SceneManager.sceneLoaded -= record;
        return loaded;
    }

    [Fact]
    public void MenusShowOneAtATime()
    {
        Assert.True(MainMenu.gameObject.activeSelf);
        Assert.False(OptionsMenu.gameObject.activeSelf);

        OptionsButton.onClick.Invoke();
        Assert.False(MainMenu.gameObject.activeSelf);
        Assert.True(OptionsMenu.gameObject.activeSelf);

        UI.SwitchMenu(EMenu._NONE);
        Assert.False(OptionsMenu.gameObject.activeSelf);
        // A hidden menu's button is not listening.
        OptionsButton.onClick.Invoke();
        Assert.False(OptionsMenu.gameObject.activeSelf);
    }

    [Fact]
    public void UnknownMenuLeavesTheCurrentOneAndLogsInRed()
    {
        string log = Logged(() => UI.SwitchMenu(EMenu.CreditsMenu));

        Assert.Contains("<color=red>Failed to switch menu to CreditsMenu", log);
        Assert.True(MainMenu.gameObject.activeSelf);
    }

    [Fact]
    public void StartGameLoadsTheCurrentMapThroughTheLoadingScreen()
    {
        Assert.Equal(new[] { "LoadingScreen", "Forest" }, ScenesLoadedBy(UI.StartGame));
        Assert.Equal("Forest", MapNameLabel.text);
        Assert.Equal("Medium", DifficultyLabel.text);
        Assert.Equal(Forest.LoadingImage, MapImage.texture);
    }

    [Fact]
    public void SceneButtonsLoadTheirScene()
    {
        Assert.Equal(new[] { "LoadingScreen", "Desert" }, ScenesLoadedBy(PlayDesertButton.Trigger));
        Assert.Equal(Desert, Game.CurrentMap);
        Assert.Equal(new[] { "MainMenu" }, ScenesLoadedBy(QuitButton.Trigger));
        Assert.Equal(new[] { "LoadingScreen", "Desert" }, ScenesLoadedBy(ContinueButton.Trigger));
    }

    [Fact]
    public void LoadingScreenWithoutCurrentMapLogsAndKeepsItsLabels()
    {
        Host.Set(Game, "currentMap", null);

        string log = Logged(() => SceneManager.LoadScene("LoadingScreen"));

        Assert.Contains("No current map", log);
        Assert.Equal("Map", MapNameLabel.text);
        Assert.Equal("Difficulty", DifficultyLabel.text);
    }

    [Fact]
    public void ProfileSetupStoresNameAndUnlocksTheChosenClass()
    {
        UI.SwitchMenu(EMenu.InitialProfileSetupMenu);
        ProfileSetup.ContinueToStep2();
        Assert.True(Step2.activeSelf && !Step1.activeSelf);
        ProfileSetup.BackToStep1();
        Assert.True(Step1.activeSelf && !Step2.activeSelf);

        ProfileSetup.SetName("Ayla");
        RangerToggle.OnToggleChanged(true);
        WarriorToggle.OnToggleChanged(false);
        ProfileSetup.ConfirmSetup();

        Assert.Equal("Ayla", Game.PlayerProfile.Name);
        Assert.True(Game.PlayerProfile.IsSetupFinalized);
        Game.PlayerProfile.TryGetClass(Ranger.Id, out var ranger);
        Game.PlayerProfile.TryGetClass(Warrior.Id, out var warrior);
        Assert.True(ranger.IsUnlocked);
        Assert.False(warrior.IsUnlocked);
        Assert.True(MainMenu.gameObject.activeSelf);
    }

    [Fact]
    public void ProfileSetupWithoutAChosenClassUnlocksNothing()
    {
        Assert.False(Game.PlayerProfile.TryGetClass(0, out _));

        ProfileSetup.ConfirmSetup();

        Assert.True(Game.PlayerProfile.IsSetupFinalized);
        Assert.All(new[] { Warrior, Ranger }, c => Assert.False(Game.PlayerProfile.TryGetClass(c.Id, out var data) && data.IsUnlocked));
    }
}
