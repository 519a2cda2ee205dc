/*
 * Plays the ending that follows the rescue of the last princess. The lines of the ending table are
 * grouped by the phase number in their first column, and each group is read out in the chat, one
 * tap per line. A test reaches the ending either by winning the first battle with every other
 * princess already marked, or by calling EndingManager directly after two seconds of play, and
 * checks both branches of the select dialog.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EndingTests
{
    static List<string> Lines(int phase)
    {
        // A phase's lines, in table order, taken from column 2 with each '@' turned into a
        // newline.
        return CSVManager.Instance().EndingData.data.Where(row => row[0] == phase.ToString()).Select(row => row[2].Replace("@", "\n")).ToList();
    }

    // Reads out the lines of a phase, tapping the chat after each.
    static void TapThrough(Session s, int phase)
    {
        foreach (var line in Lines(phase))
        {
            s.Wait(4.5f);
            Assert.Equal(line, s.Chat);
            s.Tap("Overlay/Chat/Button");
        }
    }

    [Fact]
    public void WinningTheLastPrincessPlaysTheEndingToTheTitle()
    {
        using (var s = new Session())
        {
            s.ToBattle();
            var state = s.Gm.State;
            int last = state.Stages[0].PrincessIDs[0];
            // IsFirst is called for each of the 48 ids except the first princess of stage 0, the
            // call the princess list test uses to show a princess as rescued, so this battle's win
            // rescues the last one.
            for (int i = 0; i < 48; i++)
            {
                if (i != last) state.IsFirst(i);
            }
            s.ToDemonKing().HP = 1;
            s.Gm.ArmyM.UnitStates[0].InvasionNum = 1;
            s.Wait(7);
            s.Tap("Overlay/CompleteDialog/Dialog/Button");

            TapThrough(s, 0);
            s.Wait(3);
            TapThrough(s, 1);
            s.Wait(0.1f);
            // No leads to the lines of phase 2 and then a second question; Yes leads to phases 3
            // to 5, after which the hero is gone and the Title scene loads.
            s.Tap("Overlay/SelectDialog/Dialog/No");
            TapThrough(s, 2);
            s.Wait(0.1f);
            s.Tap("Overlay/SelectDialog/Dialog/Yes");
            TapThrough(s, 3);
            TapThrough(s, 4);
            TapThrough(s, 5);
            Assert.False(s.Active("Field/Castle/Hero"));
            s.Wait(0.1f);
            Assert.EndsWith("scene: Title\n", s.Output);
        }
    }

    [Fact]
    public void NoShufflesThePrincessesAndAsksAgain()
    {
        using (var s = new Session())
        {
            s.Wait(2);
            s.Gm.EDM.Init();
            var portraits = new HashSet<int>();
            for (int i = 0; i < 10; i++)
            {
                // Ten rounds of No followed by the BraveJump field event must show more than one
                // distinct portrait, each one within 1001 to 1048.
                s.Gm.EDM.OnNo();
                s.Gm.EDM.OnFieldEvent((int)EndingManager.AnmIDs.BraveJump);
                s.Wait(0.1f);
                portraits.Add(GameObject.Find("Overlay/Chat/Image").GetComponent<UICharacter>().characterIndex);
            }
            Assert.True(portraits.Count > 1);
            Assert.All(portraits, id => Assert.InRange(id, 1001, 1048));

            s.Gm.EDM.OnNo();
            TapThrough(s, 2);
            s.Wait(0.1f);
            Assert.True(s.Active("Overlay/SelectDialog/Dialog"));
        }
    }

    [Fact]
    public void ThePrincessQuestionAsksThroughTheSelectDialog()
    {
        using (var s = new Session())
        {
            s.Wait(2);
            s.Gm.EDM.Init();
            GTPrincessQ.Send();
            s.Wait(0.1f);
            s.Tap("Overlay/SelectDialog/Dialog/Yes");
            s.Wait(4.5f);
            Assert.Equal(Lines(3)[0], s.Chat);
        }
    }
}
