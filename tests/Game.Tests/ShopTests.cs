/*
 * Drives the shop dialog through a Session by tapping UI paths and then checking dialog texts,
 * money and boost timers. Choose taps an item slot by appending its number to the Item path and
 * waits briefly, so each selection settles before anything is asserted. Gold items are checked
 * against the player's money and capacity. In-app items go through Store, whose paid flag is
 * turned on for part of one test and turned off again in a finally block.
 */
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    const string Item = "Overlay/ShopDialog/Dialog/Panel/Item";
    const string Buy = "Overlay/ShopDialog/Dialog/CheckDialog/Buy";

    static void Choose(Session s, int item)
    {
        // Item 3, for example, becomes "Overlay/ShopDialog/Dialog/Panel/Item3".
        s.Tap(Item + item);
        s.Wait(0.1f);
    }

    [Fact]
    public void TheShopOpensWithGoldAndStorePrices()
    {
        using (var s = new Session())
        {
            s.Tap("Overlay/Menu/Shop");
            s.Wait(0.1f);
            Assert.Equal("いらっしゃいませ、王様！\n何をご用命でしょうか？", s.Text("Overlay/ShopDialog/Dialog/Text"));
            Assert.Equal("100000G", s.Text(Item + "1/Price"));
            Assert.Equal("240円", s.Text(Item + "3/Price"));
            Assert.Equal("240円", s.Text(Item + "4/Price"));
        }
    }

    [Fact]
    public void AGoldItemIsConfirmedOnlyWhenItsPriceIsThereAndBuyingStartsItsBoost()
    {
        using (var s = new Session())
        {
            var money = s.Gm.MoneyM.Money;
            // ValMax is raised before Val is set so that balances of 50000 and 250000 fit; the
            // start-up cap shown in MoneyAndSaveTests is 1000.
            money.ValMax = 300000;
            money.Val = 50000;
            s.Tap("Overlay/Menu/Shop");
            s.Wait(0.1f);
            Choose(s, 1);
            Assert.Equal("王様、申し訳ございません\nお金が足りないようです。", s.Text("Overlay/ShopDialog/Dialog/Text"));
            // With too little money the confirmation dialog stays hidden and only the message
            // changes.
            Assert.False(s.Active("Overlay/ShopDialog/Dialog/CheckDialog"));

            money.Val = 250000;
            Choose(s, 1);
            Assert.Equal("さすが王様、お目が高い！\nこちらを購入されますか？", s.Text("Overlay/ShopDialog/Dialog/Text"));
            s.Tap(Buy);
            s.Wait(0.1f);
            // 250000 minus the 100000 price is 150000; the extra 100 allows for income earned
            // during the waits.
            Assert.InRange(money.Val, 150000, 150100);
            // The boost starts at 180 and may have ticked down by the time of the check, hence 179
            // to 180.
            Assert.InRange(s.Gm.ArmyM.Army.PowerUpRemaining, 179, 180);
            Assert.Equal("王様、お買い上げ\nありがとうございました！", s.Text("Overlay/ShopDialog/Dialog/Text"));

            Choose(s, 2);
            s.Tap(Buy);
            s.Wait(0.1f);
            Assert.True(money.IsPowerUp);
            Assert.InRange(money.PowerUpRemaining, 179, 180);
        }
    }

    [Fact]
    public void AnInAppItemAsksTheStoreAndIsGrantedOnlyWhenPaid()
    {
        using (var s = new Session())
        {
            s.Tap("Overlay/Menu/Shop");
            s.Wait(0.1f);
            Choose(s, 3);
            s.Tap(Buy);
            s.Wait(0.1f);
            // An unpaid purchase is only logged and grants nothing.
            Assert.Contains("store: item01 unpaid", s.Output);
            Assert.False(s.Gm.ArmyM.Army.IsPowerUp);

            Store.SetPaidForTests(true);
            try
            {
                Choose(s, 3);
                s.Tap(Buy);
                Choose(s, 4);
                s.Tap(Buy);
                s.Wait(0.1f);
            }
            finally
            {
                // Reset in finally so that an exception inside the block can't leave the store
                // paying for other tests.
                Store.SetPaidForTests(false);
            }
            // A paid in-app item gives 1800, ten times the gold item's 180.
            Assert.InRange(s.Gm.ArmyM.Army.PowerUpRemaining, 1799, 1800);
            Assert.InRange(s.Gm.MoneyM.Money.PowerUpRemaining, 1799, 1800);
        }
    }
}
