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
            Assert.Equal(new[] { false, true, true, true, true, true, true, true }, buttons.Select(b => b.LockImage.enabled));
            Assert.Equal("勇者よ！\n助けに行く島を選ぶのじゃ！", s.Chat);
            s.Wait(5);
            Assert.Contains("4人の姫を助けると", s.Chat);
        }
    }
}
