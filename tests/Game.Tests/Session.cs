using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The Game scene on the engine stand-in as play starts it, with a save file of its own; a test
// fails on any exception the game's code threw.
public sealed class Session : IDisposable
{
    public readonly string Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    public Session(bool start = true)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Prefs);
        Console.SetOut(output);
        Player.Reset();
        if (start) Start();
    }

    public void Start()
    {
        Player.Register("Game", GameScene.Build);
        Player.Load("Game");
        Player.Frame();
    }

    // Starts the player anew on the same save, as a second launch of the app.
    public void Restart()
    {
        Player.Reset();
        Start();
    }

    public GameManager Gm { get { return GameManager.Instance(); } }
    public string Output { get { return output.ToString(); } }

    public void Wait(float seconds) { Player.Run(seconds); }

    public void Tap(string path) { Assert.Null(Player.Tap(path)); }

    public string Text(string path) { return GameObject.Find(path).GetComponent<Text>().text; }

    public bool Active(string path) { return GameObject.Find(path) != null; }

    public string Chat { get { return Text("Overlay/Chat/Text"); } }

    // A new game from its briefing to the island choice.
    public void ToIslandChoice()
    {
        Wait(6);
        Tap("Overlay/Chat/Button");
        Wait(5);
        Tap("Overlay/Chat/Button");
        Wait(3);
    }

    // Departs for the first island and starts its battle.
    public void ToBattle()
    {
        ToIslandChoice();
        Tap("Overlay/IslandDialog/Dialog/Island0");
        Wait(5);
        Tap("Overlay/Chat/Button");
        Wait(0.5f);
    }

    // Moves the battle on to the demon king, with no random deaths from now on.
    public EnemyState ToDemonKing()
    {
        var enemy = Gm.EnemyM.Enemy;
        Gm.ArmyM.DeathRemaining = 100;
        enemy.Phase = enemy.Units.Count - 1;
        enemy.SetEnemyUnit(enemy.Phase);
        return enemy;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(Prefs);
        Assert.Empty(Player.Errors);
    }
}
