using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The screens, driven through the host's commands
public class ScreenTests : Game
{
    /// <summary>
    /// Serializable so BinaryFormatter writes it; any type other than the save data must be refused
    /// on load.
    /// </summary>
    [Serializable]
    class Intruder { }

    /// <summary>
    /// Writes a save the way the game stores it, so a test can plant old or foreign data before
    /// start.
    /// </summary>
    static void Write(string path, object saved)
    {
        using FileStream file = File.Create(path);
        new BinaryFormatter().Serialize(file, saved);
    }

    /// <summary>
    /// One frame lets the scene change before the loaded name is read.
    /// </summary>
    static void Opens(string from, string button, string scene)
    {
        Open(from);
        Run("click " + button, "frames 1");
        Assert.Equal(scene, Application.loadedLevelName);
    }

    [Fact]
    public void StartShowsThreeNewSlotsAndASlotOpensMenu()
    {
        // Unknown commands and missing buttons are reported in the output, so the later commands
        // still run.
        string shown = Run("show", "jump", "click Nowhere", "click Slot1", "frames 1", "show");
        Assert.StartsWith("Saves\nSlot1/Text: New\n", shown);
        Assert.Contains("unknown command: jump\nno Button at Nowhere\n", shown);
        Assert.Contains("Slot3/Text: New", shown);
        Assert.EndsWith("\nMenu\n", shown);
    }

    [Fact]
    public void SlotIsCreatedLoadedAndShownAtTheNextStartAndEscapeAsksToQuit()
    {
        Run("click Slot2", "frames 1");
        Assert.True(File.Exists(data + "/galaxieData2.dat"));
        AudioSource music = control.GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.clip.name == "music0" && music.volume == 1);
        control.raiseLevel(21);
        control.setMedalsMember(0, 4);
        control.setMedalsMember(20, 2);
        control.Save();
        using (FileStream file = File.OpenRead(data + "/galaxieData2.dat"))
        {
            object saved = new BinaryFormatter().Deserialize(file);
            // Read by reflection because the save type is only reachable by name; a fresh save
            // carries version 37.
            Assert.Equal(37, saved.GetType().GetField("currentVersion").GetValue(saved));
        }
        Program.Start(data);
        string shown = Run("show", "hold Escape", "frames 1", "release Escape", "click Quit/KeepPlaying");
        Assert.Contains("Slot1/Text: New", shown);
        // Medal counts add up across levels: 4 + 2 = 6; level 21 shows as Max Level.
        Assert.Contains("Slot2/Level: Max Level\nSlot2/Medals: 6", shown);
        Assert.Null(GameObject.Find("Quit"));
        Run("hold Escape", "frames 1", "click Quit/Exit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MenuOpensEachScreen()
    {
        Opens("Menu", "Play", "Level0");
        foreach (string screen in new[] { "Saves", "Practice", "Options", "Info", "Statistics", "Credits" })
            Opens("Menu", screen, screen);
        control.raiseLevel(1);
        Opens("Menu", "Play", "Play");
        Run("click Menu", "hold Escape", "frames 2");
        Assert.Equal("Saves", Application.loadedLevelName);
    }

    [Fact]
    public void OptionsSetMusicAtOnceSaveBothAndResetDeletesTheSlot()
    {
        Open("Options");
        Run("toggle Music");
        Assert.Equal(0, control.GetComponent<AudioSource>().volume);
        Run("toggle ShootingUI", "click Menu", "frames 1");
        Program.Start(data);
        Open("Options");
        Assert.EndsWith("Music: off\nShootingUI: on\n", Run("show"));
        Run("click OpenConfirm", "click Confirm/CloseConfirm");
        Assert.Null(GameObject.Find("Confirm"));
        Run("click OpenConfirm", "click Confirm/Reset", "frames 1");
        Assert.False(File.Exists(data + "/galaxieData1.dat"));
        Assert.Equal("Saves", Application.loadedLevelName);
    }

    [Fact]
    public void LevelSelectOpensReachedLevelsWithTheirHighscoresAndMedals()
    {
        Open("Menu");
        control.raiseLevel(12);
        control.setScores(3, 75.5f);
        control.setMedalsMember(3, 2);
        Open("Play");
        string shown = Run("show");
        Assert.Contains("Levels/Phase1/Level3/Highscore: 01:15.50\nLevels/Phase1/Level3/Medal: silver", shown);
        Assert.DoesNotContain("Level10: not interactable", shown);
        Run("click Levels/ToPhase2");
        Assert.True(Find<Button>("Levels/Phase2/Level12").interactable);
        Assert.False(Find<Button>("Levels/Phase2/Level13").interactable);
        Run("click ToShop");
        Assert.Null(GameObject.Find("Levels"));
        Run("click ToLevels", "click Levels/ToPhase1");
        Assert.Null(GameObject.Find("Levels/Phase2"));
        Opens("Play", "Levels/Phase1/Level4", "Level4");
        // Continue opens the highest reached level, 12; at 12 + 9 = 21, the maximum, it stays on
        // Play.
        Opens("Play", "Continue", "Level12");
        control.raiseLevel(9);
        Opens("Play", "Continue", "Play");
        Opens("Play", "Menu", "Menu");
    }

    [Fact]
    public void ShopBuysRaisesAndSavesTheStat()
    {
        Open("Menu");
        // Lives cost 10: 60 leaves 50 and the next purchase costs 15.
        control.raiseMoney(60);
        Open("Play");
        Run("click ToShop", "click Shop/Lives/Buy");
        Assert.Equal("50", Text("Money"));
        Assert.Equal("15", Text("Shop/Lives/Cost"));
        Program.Start(data);
        Open("Play");
        Run("click ToShop");
        Assert.Equal(4, Find<Slider>("Shop/Lives/Progress").value);
        // Holding M for five frames adds one money per frame, 50 to 55.
        Run("hold M", "frames 5");
        Assert.Equal("Money: 55", Text("Money"));
    }

    [Fact]
    public void ShopItemsAreLockedMaxedOrShortOfMoney()
    {
        Open("Menu");
        control.raiseLevel(5);
        control.raiseCharacterStatsMember(0, 7);
        control.raiseMoney(55);
        Open("Play");
        string shown = Run("click ToShop", "show");
        Assert.Contains("Shop/Lives/Cost: -\nShop/Lives/Buy: not interactable\nShop/Lives/Buy: maxed", shown);
        Assert.Contains("Shop/FireRate/Buy: locked", shown);
        Assert.Contains("Shop/MiniShield/Cost: 50\nShop/MiniShield/Buy: normal", shown);
        Assert.Contains("Shop/Multishot/Buy: locked", shown);
        // MiniShield costs 50 of the 55, so at level 6 FireRate costing 15 is short of money with
        // 5 left.
        Run("click Shop/MiniShield/Buy");
        control.raiseLevel(1);
        Open("Play");
        shown = Run("click ToShop", "show");
        Assert.Contains("Shop/MiniShield/Buy: maxed", shown);
        Assert.Contains("Shop/FireRate/Cost: 15\nShop/FireRate/Buy: not interactable\nShop/FireRate/Buy: no money", shown);
    }

    [Fact]
    public void VictoryGivesMedalsMoneyAndTheNextLevel()
    {
        Open("Menu");
        Play(0);
        Run("frames 350", "hit End", "frames 2");
        string shown = Run("show");
        Assert.Contains("Timer: Time: 00:07.10\nLevel: Level 0 complete!\nMoney: Money 0 -> 9\nNewHighscore: New Highscore!\nDifference: \nNextMedal: 00:06.33", shown);
        Assert.Contains("Medal4: new bronze\nMedal5: new silver\nNextMedalImage2: gold", shown);
        Run("click NextLevel", "frames 1");
        Assert.Equal("Level1", Application.loadedLevelName);
        Program.Start(data);
        Assert.Contains("Slot1/Level: Level 1\nSlot1/Medals: 2", Run("show"));
    }

    [Fact]
    public void VictoryRulesForHighscoresMedalsMoneyAndWeapons()
    {
        Open("Menu");
        control.raiseLevel(5);
        control.setCurrentLevel(5);
        // First completion of level 5 pays 6; a slower 80 pays nothing and shows +4.50; 20 beats
        // 75.5 by 55.50 and pays 6 more.
        control.setTime(75.5f);
        Open("Victory");
        Assert.Contains("Money: Money 0 -> 6\nNewHighscore: New Highscore!", Run("show"));
        Assert.Equal("weapon1", Find<Image>("WeaponUnlockedPanel/Weapon").sprite.name);
        control.setTime(80);
        Open("Victory");
        Assert.Contains("Money: Money 6\nNewHighscore: HS: 01:15.50\nDifference: +00:04.50", Run("show"));
        Assert.Null(GameObject.Find("WeaponUnlockedPanel"));
        control.setTime(20);
        Open("Victory");
        string shown = Run("show");
        Assert.Contains("Money: Money 6 -> 12\nNewHighscore: New Highscore!\nDifference: -00:55.50\nNextMedal: \n", shown);
        Assert.Contains("Medal0: bronze\nMedal5: new silver\nMedal6: new gold\nMedal7: new master\n", shown);
        // Three victories on level 5 raise the reached level only once.
        Assert.Equal(6, control.getLevel());
        // raiseLevel adds, so this brings level 6 to 15.
        control.raiseLevel(15 - 6);
        control.setCurrentLevel(15);
        control.setTime(1000);
        Open("Victory");
        Assert.Equal("weapon2", Find<Image>("WeaponUnlockedPanel/Weapon").sprite.name);
        Assert.True(Find<Button>("NextLevel").interactable);
        control.setCurrentLevel(20);
        Open("Victory");
        // Level 20 has no next level.
        Assert.False(Find<Button>("NextLevel").interactable);
    }

    [Fact]
    public void DefeatCountsAndOffersReplayAndMenu()
    {
        Open("Menu");
        Character character = Play(3);
        character.takeDamage(3);
        character.takeDamage(1);
        Run("frames 2");
        Assert.Equal("music4", control.GetComponent<AudioSource>().clip.name);
        // Reloading checks what was saved: one defeat and 3 damage taken.
        control.Load();
        Assert.Equal(1, control.getStatisticsMember(5));
        Assert.Equal(3, control.getStatisticsMember(4));
        Opens("Defeat", "Replay", "Level3");
        Opens("Defeat", "Menu", "Menu");
        Assert.Equal("music0", control.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void StatisticsShowTheTotalsInTheirUnits()
    {
        Open("Menu");
        float[] totals = { 3, 4, 7200, 2.24f, 1.5f, 1, 30, 2, 1500 };
        for (int i = 0; i < totals.Length; i++)
            control.raiseStatisticsMember(i, totals[i]);
        Opens("Menu", "Statistics", "Statistics");
        // 7200 seconds shows as 2 hours, 2.24 rounds to 2.2, and 1500 meters shows as 1
        // kilometers.
        Assert.EndsWith("Victories: 3\nEnemiesDefeated: 4\nTime: 2 hours\nDamageDealt: 2.2\nDamageTaken: 1.5\nDefeats: 1\nShotsFired: 30\nPickUps: 2\nDistance: 1 kilometers\n", Run("frames 1", "show"));
        foreach (var (time, distance, shown) in new[] { (59f, 999f, "59 seconds 999 meters"), (60f, 1e6f, "1 minutes 1 megameters"), (86400f, 2e9f, "1 days 2 gigameters") })
        {
            // raiseStatisticsMember adds, so passing the target minus the current total sets it
            // exactly, e.g. 59 - 7200 = -7141 leaves 59 seconds.
            control.raiseStatisticsMember(2, time - control.getStatisticsMember(2));
            control.raiseStatisticsMember(8, distance - control.getStatisticsMember(8));
            Open("Statistics");
            Assert.Equal(shown, Text("Time") + " " + Text("Distance"));
        }
        Run("hold Escape", "frames 1");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void CreditsScrollUpToTheirEndUnlessTouched()
    {
        Open("Credits");
        Transform text = Find<Transform>("Text");
        Run("frames 9");
        Assert.Equal(-280, text.localPosition.y);
        // While touched the credits hold still; afterwards they stop at 300.
        Run("touch 10 10", "frames 10", "untouch");
        Assert.Equal(-280, text.localPosition.y);
        Run("frames 400");
        Assert.Equal(300, text.localPosition.y);
        Run("click Menu", "frames 1");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void OlderSavesAreUpgradedAtStartAndOtherTypesRefused()
    {
        Type type = typeof(GalaxieControl).Assembly.GetType("GalaxieData");
        object old = Activator.CreateInstance(type);
        // A version 35 save holds only eight statistics; after the upgrade statistic 7 keeps its 8
        // and the added statistic 8 starts at 0.
        foreach (var (field, value) in new (string, object)[] { ("characterStats", new float[] { 3, 1, 1, 2, 0, 1, 0, 5 }), ("level", 4), ("currentVersion", 35), ("scores", new float[21]), ("medals", new int[21]), ("statistics", new float[] { 1, 2, 3, 4, 5, 6, 7, 8 }) })
            type.GetField(field).SetValue(old, value);
        Write(data + "/galaxieData1.dat", old);
        Program.Start(data);
        Run("click Slot1", "frames 1");
        Assert.Equal(4, control.getLevel());
        Assert.Equal(8, control.getStatisticsMember(7));
        Assert.Equal(0, control.getStatisticsMember(8));
        var errors = new StringWriter();
        Console.SetError(errors);
        // Each unknown medal name logs one line, so two calls give two.
        Assert.Equal(0, control.getTimeMedal("gold", 0, "hours"));
        Assert.Null(control.getTimeMedal("wood"));
        Assert.Equal("Wrong string name\nWrong string name\n", errors.ToString());
        Write(data + "/galaxieData1.dat", new Intruder());
        Program.Start(data);
        // Split yields one more piece than there are matches, hence the minus one; the writer has
        // collected since the redirect, so start must log the refusal twice and the later click
        // once more.
        Assert.Equal(2, errors.ToString().Split("SerializationException: Unexpected type").Length - 1);
        Run("click Slot1", "frames 1");
        Assert.Equal("Saves", Application.loadedLevelName);
        Assert.Equal(3, errors.ToString().Split("SerializationException: Unexpected type").Length - 1);
        Run("click Slot2", "frames 1");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(File.Exists(data + "/galaxieData2.dat"));
    }
}
