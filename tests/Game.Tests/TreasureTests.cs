/*
 * Exercises treasure chests in battle. InBattle starts a session, moves it to battle and sets the
 * drop and death counters to 10000 so they don't run out during a test. OpenChest places a chest
 * of the given type, taps its UI button and waits for the chest to open and take effect. The tests
 * cover gold payouts and chat text, a chest that vanishes when left alone, bomb deaths and the
 * enemy's healing, the ad-gated boost potions, and which ads and chest drops happen outside battle
 * and in battle.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TreasureTests
{
    const string ChestButton = "Overlay/TreasureBoxUILayer/TreasureBoxButton(Clone)";

    static Session InBattle()
    {
        var s = new Session();
        s.ToBattle();
        s.Gm.TreasurC.DropRemaining = 10000;
        s.Gm.ArmyM.DeathRemaining = 10000;
        return s;
    }

    static void OpenChest(Session s, int type)
    {
        // The type is the int value of TreasureState.Types; 0 is the gold chest, as the first test
        // shows.
        s.Gm.TreasurC.SetBox(type);
        s.Wait(0.2f);
        s.Tap(ChestButton);
        // The 0.2 s wait lets the button appear, and the 2.5 s wait covers opening and payout.
        s.Wait(2.5f);
    }

    [Fact]
    public void ATappedGoldChestOpensAndPays()
    {
        using (var s = InBattle())
        {
            s.Gm.MoneyM.Money.Val = 0;
            OpenChest(s, 0);
            // The chest pays 500, and the 800 bound leaves room for income earned during the
            // waits.
            Assert.InRange(s.Gm.MoneyM.Money.Val, 500, 800);
            Assert.Equal("勇者は500G手に入れた", s.Chat);
            Assert.Equal(1, s.Gm.State.OpenTreasureCount);
            Assert.False(s.Active(ChestButton));
        }
    }

    [Fact]
    public void AnUntappedChestVanishesAfterThirtySeconds()
    {
        using (var s = InBattle())
        {
            s.Gm.TreasurC.SetBox(0);
            // The chest is still there at 29 s and gone by 30.5 s.
            s.Wait(29);
            Assert.True(s.Active(ChestButton));
            s.Wait(1.5f);
            Assert.False(s.Active(ChestButton));
            Assert.Null(GameObject.Find("Field/Battle/TreasureBoxes/TreasureBox(Clone)"));
        }
    }

    [Fact]
    public void ABombKillsHeroesAndTheDemonKingsPotionHealsHim()
    {
        using (var s = InBattle())
        {
            var hero = s.Gm.ArmyM.UnitStates[0];
            hero.InvasionNum = hero.CreateNum = 3;
            // The task is requested directly, without a tapped chest; a damage value of 2 kills
            // two heroes.
            GameManager.OnRequestTask(new GTOpenTreasure(new TreasureState { Type = TreasureState.Types.Damage, Value = 2 }));
            s.Wait(3);
            // 3 invading heroes minus 2 killed leaves 1.
            Assert.Equal(1, hero.InvasionNum);
            Assert.Equal(2, s.Gm.ArmyM.Army.DeadNum);
            Assert.Equal("勇者は2人死んでしまった", s.Chat);

            var enemy = s.Gm.EnemyM.Enemy;
            enemy.HP = 1;
            s.Gm.TreasurC.SetBox((int)TreasureState.Types.EnemyRecovery);
            s.Wait(0.2f);
            s.Tap(ChestButton);
            s.Wait(4);
            // The potion heals one fifth of HPMax; with an HPMax of 1000, HP goes from 1 to 201.
            Assert.Equal(1 + enemy.HPMax / 5, enemy.HP);
            Assert.Equal("魔王は" + enemy.HPMax / 5 + "回復", s.Chat);
        }
    }

    [Fact]
    public void APotionPausesTheBattleAndTheAdGrantsIt()
    {
        using (var s = InBattle())
        {
            OpenChest(s, (int)TreasureState.Types.PowerUp);
            // A potion chest pauses the battle and asks whether to watch an ad.
            Assert.True(s.Gm.Pause);
            Assert.True(s.Active("Overlay/SelectDialog/Dialog"));
            s.Tap("Overlay/SelectDialog/Dialog/Yes");
            s.Wait(1.5f);
            Assert.Contains("ad: rewardedVideo", s.Output);
            Assert.False(s.Gm.Pause);
            Assert.False(s.Active("Overlay/SelectDialog/Dialog"));
            Assert.InRange(s.Gm.ArmyM.Army.PowerUpRemaining, 175, 180);
            // The status shows the 3-minute boost counting down through 02:5x.
            Assert.StartsWith("攻撃2倍 02:5", s.Text("Overlay/Status/PowerUp"));
            Assert.Contains("playing: BGM_06", Player.Show());

            OpenChest(s, (int)TreasureState.Types.MoneyUp);
            s.Tap("Overlay/SelectDialog/Dialog/Yes");
            s.Wait(0.5f);
            Assert.True(s.Gm.MoneyM.Money.IsPowerUp);
            Assert.InRange(s.Gm.MoneyM.Money.PowerUpRemaining, 175, 180);

            // The number of pieces after splitting counts the reward ads shown so far; an equal
            // count after No means no new ad.
            int ads = s.Output.Split("ad: rewardedVideo").Length;
            float remaining = s.Gm.ArmyM.Army.PowerUpRemaining;
            OpenChest(s, (int)TreasureState.Types.PowerUp);
            s.Tap("Overlay/SelectDialog/Dialog/No");
            s.Wait(0.5f);
            Assert.False(s.Gm.Pause);
            Assert.Equal(ads, s.Output.Split("ad: rewardedVideo").Length);
            // Declining adds no time, so the existing boost keeps counting down.
            Assert.True(s.Gm.ArmyM.Army.PowerUpRemaining < remaining);
        }
    }

    [Fact]
    public void TheLaunchAdShowsAndAClosedListDropsThreeGoldChestsOnlyInBattle()
    {
        using (var s = new Session())
        {
            // The launch ad is logged when the session starts.
            Assert.Contains("ad: popup", s.Output);
            s.Tap("Overlay/Menu/Princess");
            s.Wait(0.5f);
            s.Tap("Overlay/HimeDialog/Dialog/Button");
            s.Wait(0.5f);
            Assert.Contains("ad: video", s.Output);
            // Outside battle, closing the princess list drops no chest.
            Assert.False(s.Active(ChestButton));

            s.ToBattle();
            s.Gm.TreasurC.DropRemaining = 10000;
            s.Tap("Overlay/Menu/Achievement");
            s.Wait(0.5f);
            s.Tap("Overlay/AchievementDialog/Dialog/Button");
            s.Wait(0.5f);
            // In battle, closing the achievement list drops three chests, and every one of them is
            // a Money chest.
            var chests = GameObject.Find("Overlay/TreasureBoxUILayer").GetComponentsInChildren<TrackingUI>();
            Assert.Equal(3, chests.Length);
            Assert.All(GameObject.Find("Field/Battle/TreasureBoxes").GetComponentsInChildren<TreasureBox>(),
                box => Assert.Equal(TreasureState.Types.Money, box.State.Type));
        }
    }
}
