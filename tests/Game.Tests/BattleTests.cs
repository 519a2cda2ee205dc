using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Collects one column of every row of a CSV table in the form the chat shows it, each '@'
    /// becoming a newline, so a test can check that the chat shows one of the table's lines without
    /// knowing which one was picked.
    /// </summary>
    static string[] Lines(CSVData csv, int column)
    {
        return csv.data.Select(row => row[column].Replace("@", "\n")).ToArray();
    }

    [Fact]
    public void DepartingPaysTheIslandAndTheDemonKingsLineStartsTheBattle()
    {
        using (var s = new Session())
        {
            s.ToIslandChoice();
            long money = s.Gm.MoneyM.Money.Val;
            s.Tap("Overlay/IslandDialog/Dialog/Island0");
            s.Wait(0.1f);
            // The tap must take between 0 and 100 from the money read just before it, and must
            // never add to it.
            Assert.InRange(s.Gm.MoneyM.Money.Val, money - 100, money);
            Assert.False(s.Active("Overlay/IslandDialog/Dialog"));
            s.Wait(5);
            // After five seconds the chat must hold one of the demon king's opening lines; closing
            // it starts the war.
            Assert.Contains(s.Chat, Lines(CSVManager.Instance().ChatEnemyStartData, 0));
            s.Tap("Overlay/Chat/Button");
            s.Wait(1.5f);
            Assert.Equal(GameState.GamePhases.War, s.Gm.State.Phase);
            Assert.True(s.Active("Overlay/Buttons/Attack"));
            Assert.Contains("playing: BGM_05_1", Player.Show());
            Assert.Equal("1/2", s.Text("Overlay/Target/Text"));
        }
    }

    [Fact]
    public void TappingAttackWinsTheFirstIslandAndTheResultGoesBackToTheBriefing()
    {
        using (var s = new Session())
        {
            s.ToBattle();
            int seconds = 0;
            // The 150-tap cap ends the loop even if the battle never finishes, and a loop that
            // hits the cap then fails the 30 to 120 second range below.
            while (!s.Active("Overlay/CompleteDialog/Dialog") && seconds < 150)
            {
                s.Tap("Overlay/Buttons/Attack");
                s.Wait(1);
                seconds++;
            }
            Assert.InRange(seconds, 30, 120);
            Assert.True(s.Active("Field/Battle/Boss"));
            Assert.False(s.Active("Field/Battle/Barrier"));
            // The princess rescued here is the first listed for stage 0, and the result dialog
            // shows column 6 of her PrincessData row.
            int princess = s.Gm.State.Stages[0].PrincessIDs[0];
            Assert.True(s.Gm.State.IsClear(princess));
            Assert.Equal(CSVManager.Instance().PrincessData.data[princess][6].Replace("@", "\n"), s.Text("Overlay/CompleteDialog/Dialog/PrincessText"));
            Assert.StartsWith("出撃した勇者たちの人数 ", s.Text("Overlay/CompleteDialog/Dialog/Text"));
            Assert.StartsWith("x", s.Text("Overlay/CompleteDialog/Dialog/CoffinLine/CoffinText"));
            Assert.Contains(s.Text("Overlay/CompleteDialog/Dialog/BossText"), Lines(CSVManager.Instance().ChatEnemyEndData, 0));
            // The printed output must show a video ad by the time the result dialog is up.
            Assert.Contains("ad: video", s.Output);

            s.Tap("Overlay/CompleteDialog/Dialog/Button");
            s.Wait(6);
            Assert.Equal(GameState.GamePhases.Briefing, s.Gm.State.Phase);
            Assert.Contains(s.Chat, Lines(CSVManager.Instance().ChatKingBriefingData, 0));
            // A single win leaves the rescued count at 1 once the briefing comes back.
            Assert.Equal(1, s.Gm.State.Clear.PrincessNum);
        }
    }

    [Fact]
    public void FourRescuesOpenTheNextIslandInTheIslandChoice()
    {
        using (var s = new Session())
        {
            s.ToIslandChoice();
            var islands = GameObject.Find("Overlay/IslandDialog").GetComponent<IslandDialog>().IslandBtns;
            Assert.True(islands[1].LockImage.enabled);
            // ClearNum is set straight to 4 rather than won through four battles, and a
            // GTSelectStage message follows; three seconds later the second island's lock image
            // must be off and the king must announce it.
            s.Gm.State.Stages[0].ClearNum = 4;
            GTSelectStage.Send();
            s.Wait(3);
            Assert.False(islands[1].LockImage.enabled);
            Assert.Equal("勇者よ！\nさざなみの海島に\n行けるようになったぞ！", s.Chat);
        }
    }

    [Fact]
    public void CapacityAndIncomeUpgradesPayShowTheirEffectAndAdvanceTheTutorial()
    {
        using (var s = new Session())
        {
            s.ToBattle();
            var money = s.Gm.MoneyM.Money;
            s.Tap("Overlay/Buttons/Attack");
            s.Wait(1.5f);
            // One attack and 1.5 seconds bring the tutorial to MaxUp1; a MaxUp tap then raises the
            // money cap to 2000, steps the castle to 1 and moves the tutorial on to IncreasesUp1.
            Assert.Equal(GameState.TutorialPhases.MaxUp1, s.Gm.State.TutorialPhase);
            s.Tap("Overlay/Buttons/MaxUp");
            s.Wait(0.1f);
            Assert.Equal(2000, money.ValMax);
            Assert.True(s.Active("Overlay/Buttons/MaxUp/Effect"));
            Assert.Equal(1, s.Gm.FIM.CastleStep);
            Assert.Equal(GameState.TutorialPhases.IncreasesUp1, s.Gm.State.TutorialPhase);
            s.Wait(5);
            // The upgrade's effect object must be gone within five seconds, and the chat must show
            // row 2, column 2 of the tutorial table.
            Assert.False(s.Active("Overlay/Buttons/MaxUp/Effect"));
            Assert.Equal(CSVManager.Instance().ChatKingTutorialData.data[2][2].Replace("@", "\n"), s.Chat);

            // Six more seconds pass before the income upgrade, which must set the base income to
            // 200 and move the tutorial on to MaxUp2.
            s.Wait(6);
            s.Tap("Overlay/Buttons/IncreasesUp");
            s.Wait(0.1f);
            Assert.Equal(200, money.IncreasesValueOrg);
            Assert.True(s.Active("Overlay/Buttons/IncreasesUp/Effect"));
            Assert.Equal(GameState.TutorialPhases.MaxUp2, s.Gm.State.TutorialPhase);
        }
    }

    [Fact]
    public void TheJesterBecomesASageAfterLevelNine()
    {
        using (var s = new Session())
        {
            s.ToBattle();
            // The tutorial is ended and both money and its cap are set to 100,000,000, so neither
            // the tutorial nor the price can block the ten taps; GTUpdateCost is sent before any
            // tap, as in the gating test below.
            s.Gm.State.TutorialPhase = GameState.TutorialPhases.End;
            s.Gm.MoneyM.Money.ValMax = s.Gm.MoneyM.Money.Val = 100000000;
            GTUpdateCost.Send();
            s.Wait(0.1f);
            for (int i = 0; i < 10; i++)
            {
                s.Tap("Overlay/Buttons/Unit4");
                s.Wait(0.1f);
            }
            // Ten level-ups of unit 4 take it past level nine, after which it carries the name 賢者
            // at level 1, and its button shows that name, the level and a price of 10000G.
            var jester = s.Gm.ArmyM.UnitStates[4];
            Assert.Equal("賢者", jester.UnitName);
            Assert.Equal(1, jester.Level);
            Assert.Equal("賢者 Lv1 10000G", s.Text("Overlay/Buttons/Unit4/Text"));
        }
    }

    [Fact]
    public void AGameSavedInBattleGoesOnWithThatBattle()
    {
        using (var s = new Session())
        {
            s.ToBattle();
            s.Tap("Overlay/Buttons/Attack");
            s.Wait(5);
            var enemy = s.Gm.EnemyM.Enemy;
            int phase = enemy.Phase;
            long hpMax = enemy.HPMax;
            // The player is paused and then restarted on the same save file; the relaunch must
            // resume the War phase on stage 0, with the enemy's phase and maximum HP as they were
            // before, and with the battle field and Attack button present.
            Player.Pause(true);

            s.Restart();
            s.Wait(1.5f);
            Assert.Equal(GameState.GamePhases.War, s.Gm.State.Phase);
            Assert.Equal(0, s.Gm.State.CurrentStageID);
            Assert.Equal(phase, s.Gm.EnemyM.Enemy.Phase);
            Assert.Equal(hpMax, s.Gm.EnemyM.Enemy.HPMax);
            Assert.True(s.Active("Overlay/Buttons/Attack"));
            Assert.True(s.Active("Field/Battle"));
        }
    }
}

public class BattleRuleTests
{
    [Fact]
    public void AHeroDiesOnABarrierWithOneHitButGetsIntoTheDemonKing()
    {
        using (var s = new Session())
        {
            s.ToBattle();
            var army = s.Gm.ArmyM;
            var enemy = s.Gm.EnemyM.Enemy;
            // As in Session.ToDemonKing, this keeps random deaths from happening, so the single
            // death counted below comes from the barrier.
            army.DeathRemaining = 100;
            s.Tap("Overlay/Buttons/Attack");
            s.Wait(3.5f);
            // On a barrier the hero dies: one death, no invasion, the enemy in phase 1 and a
            // coffin spawned on the field.
            Assert.Equal(1, army.Army.DeadNum);
            Assert.Equal(0, army.UnitStates[0].InvasionNum);
            Assert.Equal(1, enemy.Phase);
            Assert.NotNull(GameObject.Find("Field/Battle/Coffin(Clone)"));

            s.ToDemonKing();
            s.Tap("Overlay/Buttons/Attack");
            s.Wait(3.5f);
            // At the demon king the same tap adds no death, and the hero's invasion count goes
            // from 0 to 1.
            Assert.Equal(1, army.Army.DeadNum);
            Assert.Equal(1, army.UnitStates[0].InvasionNum);
        }
    }

    [Fact]
    public void TheDemonKingHangsOnAtOneHpUntilTheHeroIsInside()
    {
        using (var s = new Session())
        {
            s.ToBattle();
            var army = s.Gm.ArmyM;
            var enemy = s.ToDemonKing();
            // Unit 1 is put inside with attack power 10, and HP is set to 5, so its hits would
            // take the king below zero; instead HP must hold at 1 and the war must go on, with the
            // king calling for the hero.
            army.UnitStates[1].InvasionNum = 1;
            army.UnitStates[1].AttackPower = 10;
            s.Wait(1.5f);
            enemy.HP = 5;
            s.Wait(5);
            Assert.Equal(1, enemy.HP);
            Assert.Equal(GameState.GamePhases.War, s.Gm.State.Phase);
            Assert.Equal("勇者よ、今じゃ！\nおぬしが出撃して\n魔王にトドメを刺すのじゃ！", s.Chat);

            // Once unit 0 is inside too, 1.5 seconds must be enough to reach EndOfWar.
            army.UnitStates[0].InvasionNum = 1;
            s.Wait(1.5f);
            Assert.Equal(GameState.GamePhases.EndOfWar, s.Gm.State.Phase);
        }
    }

    [Fact]
    public void TheTutorialPhaseGatesTheLevelUpButtons()
    {
        using (var s = new Session())
        {
            s.ToBattle();
            s.Gm.MoneyM.Money.ValMax = s.Gm.MoneyM.Money.Val = 100000;
            var open = new System.Collections.Generic.List<string>();
            // Enum.GetValues orders values by their unsigned size, so a negative value sorts after
            // every non-negative one.
            foreach (GameState.TutorialPhases phase in System.Enum.GetValues(typeof(GameState.TutorialPhases)))
            {
                s.Gm.State.TutorialPhase = phase;
                GTUpdateCost.Send();
                s.Wait(0.1f);
                bool hero = GameObject.Find("Overlay/Buttons/Unit0").GetComponent<UnityEngine.UI.Button>().interactable;
                bool warrior = GameObject.Find("Overlay/Buttons/Unit1").GetComponent<UnityEngine.UI.Button>().interactable;
                open.Add((hero ? "H" : "-") + (warrior ? "W" : "-"));
            }
            // GetValues lists Init (-1) last.
            Assert.Equal("-- -- -- H- -- -- -- -W HW --", string.Join(" ", open));
        }
    }
}
