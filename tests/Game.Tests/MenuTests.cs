/*
 * Checks the menu dialogs on the Game scene: achievements, the princess list, the five-page help,
 * options with credits and reset, and each dialog's close button. The tests open dialogs by
 * tapping "Overlay/Menu/..." paths, let 0.1 seconds pass so the taps take effect, and read list
 * rows by their child index under the dialog's scroll content.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Path suffix of the scroll list under each dialog, joined to the dialog's own path.
    /// </summary>
    const string Content = "/Dialog/Scroll View/Viewport/Content";

    [Fact]
    public void AchievementsListEveryRecordAndARecordClearsInBattle()
    {
        using (var s = new Session())
        {
            s.ToBattle();
            // Record 25 is won by a single victory: it must be uncleared in battle and cleared
            // within 1.5 seconds of ClearCount becoming 1.
            var record = s.Gm.AchievementM.Achievement.Records[25];
            Assert.False(record.IsClear);
            s.Gm.State.ClearCount = 1;
            s.Wait(1.5f);
            Assert.True(record.IsClear);

            s.Tap("Overlay/Menu/Achievement");
            s.Wait(0.1f);
            Transform list = GameObject.Find("Overlay/AchievementDialog" + Content).transform;
            Assert.Equal(CSVManager.Instance().AchievementData.data.Count, list.childCount);
            // A cleared row shows its text, a newline, then "達成日時 " followed by the clear time,
            // while an uncleared row such as row 0 ends with the newline alone.
            Assert.Equal("戦いに1回勝った\n達成日時 " + record.ClearText, list.GetChild(25).FindChild("Text").GetComponent<Text>().text);
            Assert.Equal("勇者を10人出撃させた\n", list.GetChild(0).FindChild("Text").GetComponent<Text>().text);
        }
    }

    [Fact]
    public void AClearedAchievementKeepsItsClearTime()
    {
        using (var s = new Session())
        {
            var record = s.Gm.AchievementM.Achievement.Records[25];
            // A record that is cleared with a set time, then updated with five wins and cleared
            // again, must keep its first time.
            record.Clear();
            record.ClearText = "2020/1/2 03:04";
            s.Gm.State.ClearCount = 5;
            s.Gm.AchievementM.UpdateAchievement(s.Gm);
            record.Clear();
            Assert.Equal("2020/1/2 03:04", record.ClearText);
        }
    }

    [Fact]
    public void ThePrincessListShowsTheRescuedAndWhereTheOthersWait()
    {
        using (var s = new Session())
        {
            s.Gm.State.IsFirst(0);
            s.Gm.State.Clear.ClearTime[0] = "2020/1/2 03:04";
            s.Tap("Overlay/Menu/Princess");
            s.Wait(0.1f);
            Transform list = GameObject.Find("Overlay/HimeDialog" + Content).transform;
            var princess = CSVManager.Instance().PrincessData.data;
            Assert.Equal(48, list.childCount);
            // Row text starts with "No." and the index plus one; the rescued princess shows her
            // name from column 2 and her rescue time.
            Assert.Equal("No.1 " + princess[0][2] + "\n救出日時 2020/1/2 03:04", list.GetChild(0).FindChild("Text").GetComponent<Text>().text);
            // Unrescued rows hide the name; the second row names the island where she can be
            // rescued, and the seventh row hides the island too.
            Assert.Equal("No.2 ？？？？姫\n「はじまりの草原島」で救出可能", list.GetChild(1).FindChild("Text").GetComponent<Text>().text);
            Assert.Equal("No.7 ？？？？姫\n「？？？？」で救出可能", list.GetChild(6).FindChild("Text").GetComponent<Text>().text);

            // Tapping a node of the list shows, with no Wait, column 5 of princess 0, the rescued
            // one, as the dialog's message.
            s.Tap("Overlay/HimeDialog" + Content + "/DialogPrincessNode(Clone)");
            Assert.Equal(princess[0][5].Replace("@", "\n"), s.Text("Overlay/HimeDialog/Dialog/Message"));
        }
    }

    [Fact]
    public void HelpSlidesBetweenFivePagesAndStopsAtBothEnds()
    {
        using (var s = new Session())
        {
            s.Tap("Overlay/Menu/Help");
            s.Wait(0.1f);
            var help = GameObject.Find("Overlay/HelpDialog").GetComponent<HelpDialog>();
            var strip = GameObject.Find("Overlay/HelpDialog/Dialog/page/page").GetComponent<RectTransform>();
            // Each page is 936 wide, so page n puts the strip at n × -936; for example page 4 sits
            // at -3744. Prev on page 0 and Next on page 4 leave the page where it is.
            var expected = new[] { 0, 0, 1, 2, 3, 4, 4, 3 };
            var taps = new[] { "Prev", "Next", "Next", "Next", "Next", "Next", "Prev" };
            for (int i = 0; i < expected.Length; i++)
            {
                if (i > 0) s.Tap("Overlay/HelpDialog/Dialog/" + taps[i - 1]);
                s.Wait(1.2f);
                Assert.Equal(expected[i] * -936, strip.anchoredPosition.x, 0);
                // Only the dot of the current page has the current-page sprite.
                Assert.Same(help.currentPageSprite, help.pageIcons[expected[i]].GetComponent<Image>().sprite);
            }
        }
    }

    [Fact]
    public void OptionsOpenTheCreditsAndResetStartsANewGame()
    {
        using (var s = new Session())
        {
            s.Wait(3);
            s.Gm.State.ClearCount = 3;
            s.Tap("Overlay/Menu/Option");
            s.Wait(0.1f);
            s.Tap("Overlay/OptionDialog/Dialog/Credit");
            s.Wait(0.1f);
            Assert.True(s.Active("Overlay/CreditDialog/Dialog"));
            Assert.False(s.Active("Overlay/OptionDialog/Dialog"));

            s.Tap("Overlay/Menu/Option");
            s.Wait(0.1f);
            s.Tap("Overlay/OptionDialog/Dialog/Reset");
            s.Wait(6);
            // The reset shows a popup ad before the Game scene loads again, so "scene: Game" must
            // come after the first "ad: popup" in the output.
            Assert.Contains("scene: Game", s.Output.Substring(s.Output.IndexOf("ad: popup")));
            // The reloaded game starts anew: no wins, and the first briefing line in the chat.
            Assert.Equal(0, s.Gm.State.ClearCount);
            Assert.Equal(CSVManager.Instance().ChatKingBriefingData.data[0][0].Replace("@", "\n"), s.Chat);

            // The music and sound objects are kept over the reload, and the new scene's copies go.
            foreach (var kept in new[] { "BGM", "SE" })
            {
                // One Destroy each must leave no BGM or SE object, which holds only if a single
                // copy of each survived the reload.
                UnityEngine.Object.Destroy(GameObject.Find(kept));
            }
            s.Wait(0.1f);
            Assert.False(s.Active("BGM") || s.Active("SE"));
        }
    }

    [Fact]
    public void EachDialogsCloseButtonHidesIt()
    {
        using (var s = new Session())
        {
            // Opening every menu, and the credits from the options, creates each dialog; the loop
            // then shows each dialog and checks that its close button hides it at once, with no
            // Wait.
            foreach (var menu in new[] { "Shop", "Achievement", "Princess", "Help", "Option" })
            {
                s.Tap("Overlay/Menu/" + menu);
                s.Wait(0.1f);
            }
            s.Tap("Overlay/OptionDialog/Dialog/Credit");
            s.Wait(0.1f);
            foreach (var dialog in new[] { "ShopDialog", "AchievementDialog", "HimeDialog", "HelpDialog", "OptionDialog", "CreditDialog" })
            {
                GameObject.Find("Overlay/" + dialog).GetComponent<DialogBase>().Show();
                s.Tap("Overlay/" + dialog + "/Dialog/Button");
                Assert.False(s.Active("Overlay/" + dialog + "/Dialog"));
            }
        }
    }

    [Fact]
    public void AMenuOpensOverTheIslandChoiceWhichStaysWhenItCloses()
    {
        using (var s = new Session())
        {
            s.ToIslandChoice();
            s.Tap("Overlay/Menu/Help");
            s.Wait(1);
            s.Tap("Overlay/HelpDialog/Dialog/Button");
            // The island choice must still work after the help dialog has been closed over it: the
            // tap costs between 0 and 100 and the phase becomes Departure.
            long money = s.Gm.MoneyM.Money.Val;
            s.Tap("Overlay/IslandDialog/Dialog/Island0");
            s.Wait(0.1f);
            Assert.InRange(s.Gm.MoneyM.Money.Val, money - 100, money);
            Assert.Equal(GameState.GamePhases.Departure, s.Gm.State.Phase);
        }
    }
}
