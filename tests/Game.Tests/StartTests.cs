/*
 * Checks the game's start and its state rules: the opening briefing and island choice, money
 * income up to capacity, saving across a restart or pause, falling back to a new game on a damaged
 * save, letterboxing, and the rules kept by the tutorial phases, StageState and ClearState. Most
 * tests build a started Session and advance time with Wait. Tests that must change preferences or
 * the screen before start pass false and call Start themselves. The time away is simulated by
 * moving SavedTime back in steps of 1e7, which matches .NET's ten million ticks per second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewGameOpensOnTheBriefingThenTheIslandChoice()
    {
        using (var s = new Session())
        {
            // Each cell of this row is one chat page, and "@" marks a line break, so replacing it
            // with "\n" gives the text that is shown.
            var briefing = CSVManager.Instance().ChatKingBriefingData.data[0];
            s.Wait(6);
            Assert.Equal(briefing[0].Replace("@", "\n"), s.Chat);
            s.Tap("Overlay/Chat/Button");
            s.Wait(5);
            Assert.Equal(briefing[1].Replace("@", "\n"), s.Chat);
            s.Tap("Overlay/Chat/Button");
            s.Wait(3);

            var buttons = GameObject.Find("Overlay/IslandDialog").GetComponent<IslandDialog>().IslandBtns;
            Assert.True(s.Active("Overlay/IslandDialog/Dialog"));
            Assert.Equal(8, buttons.Length);
            Assert.Equal(CSVManager.Instance().StageData.data[1][1], buttons[1].NameText.text);
            // Only the first of the eight islands starts unlocked.
            Assert.Equal(new[] { false, true, true, true, true, true, true, true }, buttons.Select(b => b.LockImage.enabled));
            Assert.Equal("勇者よ！\n助けに行く島を選ぶのじゃ！", s.Chat);
            s.Wait(5);
            // After more time passes, the chat moves on to the next line about rescuing
            // princesses.
            Assert.Contains("4人の姫を助けると", s.Chat);
        }
    }
}

public class MoneyAndSaveTests
{
    [Fact]
    public void MoneyGrowsEverySecondUpToTheCapacity()
    {
        using (var s = new Session())
        {
            // At 100 per second, 3.5 s gives 300. By 13.5 s the total would be 1300, but it stops
            // at the 1000 capacity.
            s.Wait(3.5f);
            Assert.Equal(300, s.Gm.MoneyM.Money.Val);
            s.Wait(10);
            Assert.Equal(1000, s.Gm.MoneyM.Money.Val);
            Assert.Equal("1000 / 1000G", s.Text("Overlay/Status/Money"));
        }
    }

    [Fact]
    public void StartedAgainTheGameComesBackWithItsMoneyAndTheIncomeOfTheTimeAway()
    {
        using (var s = new Session())
        {
            s.Wait(4.5f);
            long money = s.Gm.MoneyM.Money.Val;
            Player.Pause(true);
            var save = DataController.Load<SaveData>(SaveDataManager.SaveKey);
            // Moving the save time back three seconds makes the restart count three seconds away.
            save.SavedTime -= 3 * (long)1e7;
            DataController.Save(SaveDataManager.SaveKey, save);

            s.Restart();
            // Three seconds away adds about 300; the upper bound of 400 allows for timing slack.
            Assert.InRange(s.Gm.MoneyM.Money.Val, money + 300, money + 400);
            // A restart always comes back in the Briefing phase, whatever the previous phase was.
            Assert.Equal(GameState.GamePhases.Briefing, s.Gm.State.Phase);
        }
    }

    [Fact]
    public void PauseSchedulesTheFullMoneyReminderAndResumeCancelsItAndPaysTheTimeAway()
    {
        using (var s = new Session())
        {
            s.Wait(4.5f);
            Player.Pause(true);
            // The reminder is scheduled through the Android plugin, and resuming cancels it with
            // the same id, 5338611.
            Assert.Contains("android: com.unityplugin.LocalNotification.sendNotification(\"勇者よ、お金が一杯になったぞ！\", 6, 5338611)", s.Output);
            // The live savedata is edited here, not the stored preferences, because the game
            // resumes without a restart.
            s.Gm.SaveM.savedata.SavedTime -= 2 * (long)1e7;
            Player.Pause(false);
            s.Wait(0.1f);
            Assert.EndsWith("android: com.unityplugin.LocalNotification.cancelNotification(5338611)\n", s.Output);
            // About 400 earned in 4.5 s plus about 200 for two seconds away gives 600; the bound
            // of 700 allows for slack.
            Assert.InRange(s.Gm.MoneyM.Money.Val, 600, 700);
        }
    }

    [Fact]
    public void ADamagedSaveStartsANewGame()
    {
        using (var s = new Session(false))
        {
            // Stored before Start, so loading meets text that isn't a valid save.
            PlayerPrefs.SetString(SaveDataManager.SaveKey, "damaged");
            s.Start();
            // The defaults of a new game are stage -1, tutorial phase Init and five unit states.
            Assert.Equal(-1, s.Gm.State.CurrentStageID);
            Assert.Equal(GameState.TutorialPhases.Init, s.Gm.State.TutorialPhase);
            Assert.Equal(5, s.Gm.ArmyM.UnitStates.Length);
        }
    }

    [Fact]
    public void ATallScreenIsLetterboxed()
    {
        using (var s = new Session(false))
        {
            // The aspect is 1080/2400 = 0.45. A height of 0.8 gives 1080/1920 = 0.5625, which is
            // 9:16, and y = 0.1 centres the band.
            Player.SetScreen(1080, 2400);
            s.Start();
            Rect rect = CameraManager.GetMainCamera().rect;
            Assert.Equal(0.1f, rect.y, 3);
            Assert.Equal(0.8f, rect.height, 3);
        }
    }
}

public class StateRuleTests
{
    [Fact]
    public void TutorialPhasesGateTheMoneyUpgrades()
    {
        using (var s = new Session())
        {
            var money = s.Gm.MoneyM.Money;
            money.Val = 100000;
            var open = new System.Collections.Generic.List<string>();
            foreach (GameState.TutorialPhases phase in System.Enum.GetValues(typeof(GameState.TutorialPhases)))
            {
                s.Gm.State.TutorialPhase = phase;
                money.UpdateCanLevelUp();
                open.Add((money.IsCanLevelUpMax ? "M" : "-") + (money.IsCanLevelUpIncreases ? "I" : "-"));
            }
            // GetValues lists Init (-1) last.
            Assert.Equal("M- -I M- -- M- -I M- -- MI --", string.Join(" ", open));
        }
    }

    [Fact]
    public void AnIslandOpensTheNextAfterFourRescuesAndRescuesEachPrincessOnceARound()
    {
        using (var s = new Session())
        {
            var stage = new StageState();
            stage.Init(0);
            Assert.True(stage.Islock);
            Assert.Equal(CSVManager.Instance().StageData.data[0][1], stage.Name);
            // Six princesses with ids 0 to 5.
            for (int i = 0; i < 6; i++) stage.AddPrincess(i, i + 1);
            stage.ShufflePrincess();
            var rescued = new System.Collections.Generic.List<int>();
            for (int i = 0; i < 4; i++)
            {
                // The next island stays locked until four rescues have been made.
                Assert.True(stage.IsNextLock());
                rescued.Add(stage.StageClear());
            }
            Assert.False(stage.IsNextLock());
            rescued.Add(stage.StageClear());
            rescued.Add(stage.StageClear());
            // Across six clears every princess comes back exactly once, in shuffled order.
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, rescued.OrderBy(id => id));
            // The seventh clear starts a new round, which begins with the first princess rescued
            // before.
            Assert.Equal(rescued[0], stage.StageClear());
        }
    }

    [Fact]
    public void APrincessIsFirstOnlyOnceAndTheRescuedAreCounted()
    {
        var clear = new ClearState();
        clear.Init();
        // IsFirst records the id, so it returns true only the first time and the count rises only
        // then.
        Assert.True(clear.IsFirst(5));
        Assert.False(clear.IsFirst(5));
        Assert.Equal(1, clear.GetClearNum());
        Assert.Equal(1, clear.PrincessNum);
        Assert.Equal(ClearState.ClearStates.NotAllClear, clear.IsAllClear());
        // Once ids 0 to 47 have all been recorded, IsAllClear reports AllClear.
        for (int i = 0; i < 48; i++) clear.IsFirst(i);
        Assert.Equal(ClearState.ClearStates.AllClear, clear.IsAllClear());
    }
}
