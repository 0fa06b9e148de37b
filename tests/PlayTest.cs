// What the play tests share: a start of the player through the host's own scenes (Host.Game), each
// test with its own prefs file. The engine is static, so the tests share one collection (run one
// at a time).
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }

[Collection("engine")]
public abstract class PlayTest : IDisposable
{
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
    protected Game game;

    /// <summary>A fixed seed: treasure blocks, crits and popups come the same way each run.</summary>
    protected PlayTest() { PlayerPrefs.path = prefs; PlayerPrefs.Reload(); UnityEngine.Random.InitState(7); }
    public void Dispose() { File.Delete(prefs); }

    /// <summary>A start of the player: boot, the loading screen, gamePlay.</summary>
    protected string Start()
    {
        game = new Game();
        game.Boot();
        game.Run("wait 5");
        Assert.Equal("gamePlay", Engine.loadedScene);
        return game.Run("show");
    }
    protected static string Line(string screen, string name)
    {
        return screen.Split('\n').FirstOrDefault(l => l.StartsWith(name + ": ")) ?? "";
    }
    protected static CreateBox Field { get { return CreateBox.staticScripts; } }
    /// <summary>Taps the field until n more blocks are broken (the first tap also passes tutorial 1).</summary>
    protected void Dig(int blocks)
    {
        int target = BlocksBroken() + blocks;
        for (int i = 0; i < 2000 && BlocksBroken() < target; i++)
        {
            game.Run("tap 360 500");
            game.Run("wait 0.1");
            NextTutorial();
        }
        Assert.True(BlocksBroken() >= target, "blocks broken: " + BlocksBroken());
    }
    /// <summary>A tutorial popup pauses the taps: the player reads and closes it.</summary>
    protected void NextTutorial()
    {
        for (int i = 0; i < 5 && GameObject.Find("Tutorial") != null; i++) game.Run("press Tutorial OnNextTutorial");
    }
    protected static int BlocksBroken() { return (int)AchivementManager.staticScripts.GetValueAchive((int)AchiveType.DestroyBlocks); }
}
