using System;
using System.Reflection;
using Xunit;

/// <summary>The rules a level's play rests on, on levels typed into the editor's Return-key box and test-played, and its sprite animation.</summary>
public class LevelTests
{
    const string ToEditor = "tap 0 -76\nwait 3\ntap PackSelect\ntap PackSelect\ntap Pack1\ntap Pack1\nwait 2\ntap -400 -380\nwait 3";

    static string Play(string level)
    {
        using var s = new GameSession();
        s.Do(ToEditor + "\nwait 0.5\nkey Return\nwait 0.5\ntype " + level + ",0,0,0\nwait 0.5\nkey Return\nwait 0.5\ntap ButtonPlay\nwait 8");
        string screen = s.Do("screen");
        Assert.Empty(s.Errors);
        return screen;
    }

    [Fact]
    public void ABigScarabPushesABallThroughATurnIntoTheHole()
    {
        // Going up, the ball on its left, the turn beyond it and the hole above the turn.
        Assert.Contains("ROW 2: 0 43 0 0 0 0 | -8 15 ", Play("#ST11#AAAAAAAAAAAAACsAAAAAAB8ByQEAAAAAAAEAAAAAAAFyAgAAAAAAAAAAAAAAAAAAAAAAAABj#"));
        // The same upside down: going down, the ball below it; made after the scarab, the ball still marks its tile first.
        Assert.Contains("ROW 7: 0 43 0 0 0 0 | -8 15 ", Play("#ST11#AAAAAAAAAABjAAAAAAAAAAAAAAAAAAAAAXACAAAAAAABAAAAIAHJAQAAACsAAAAAAAAAAAAA#"));
    }

    [Fact]
    public void AOneShotAnimationThatDestroysItselfTakesItsObjectAway()
    {
        using var s = new GameSession();
        Assembly engine = s.Asm("UnityEngine");
        Type anim = s.Asm("Game").GetType("Anim");
        object fx = Activator.CreateInstance(engine.GetType("UnityEngine.GameObject"), "Fx", new[] { engine.GetType("UnityEngine.Renderer"), anim });
        object a = fx.GetType().GetMethod("GetComponent", new[] { typeof(Type) }).Invoke(fx, new object[] { anim });
        anim.GetField("looping").SetValue(a, 0);
        anim.GetField("totalCells").SetValue(a, 2);
        anim.GetField("selfDestruct").SetValue(a, true);
        s.Do("wait 1");
        Assert.True(fx.Equals(null));
    }
}
