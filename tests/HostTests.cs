using System.Linq;
using Xunit;

/// <summary>The start (issue 2): the host opens the menu, the music switch outlives a restart, Escape quits.</summary>
public class HostTests
{
    [Fact]
    public void StartOpensTheMainMenu()
    {
        using var s = new GameSession();
        Assert.StartsWith("MODE 11 MENU\n", s.Opening);
        Assert.Contains("setting=0 moding=0 pausing=0 music=on,playing", s.Opening);
        Assert.Contains("L -300,-105 PLAY\n", s.Opening);
        Assert.Contains("TAP panelCircle ButtonMusic ButtonSound ButtonAchievs", s.Opening);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void MusicSwitchIsKeptAcrossARestart()
    {
        using var first = new GameSession();
        Assert.Contains("music=off sound=on", first.Do("tap ButtonMusic"));
        using var second = new GameSession(first.PrefsDir);
        Assert.Contains("music=off sound=on", second.Opening);
        Assert.Contains("music=on,playing", second.Do("tap ButtonMusic"));
    }

    [Fact]
    public void EscapeAsksToQuitAndYesEndsTheHost()
    {
        using var s = new GameSession();
        Assert.Contains("DIALOG 1 Yes No | Quit game? | Really abandon scarabs", s.Do("key Escape"));
        Assert.EndsWith("QUIT\n", s.Do("tap DialogYes"));
    }

    [Fact]
    public void TapsReachObjectsByPointByTileAndByName()
    {
        using var s = new GameSession();
        Assert.Contains("ERROR no live object Nothing", s.Do("tap Nothing"));
        Assert.Contains("ERROR ButtonPlay is hidden", s.Do("tap ButtonPlay"));
        // the PLAY circle sits at world y 1.74, i.e. design y -76 (1200 design units across)
        Assert.Contains("MODE 12 PACK_SELECT", s.Do("tap 0 -76\nwait 3"));
        string level = s.Do("tap Pack1\nwait 2\ntap -400 -380\nwait 3\ntap DialogOK");
        Assert.Contains("ROW 6: 0 0 1/104 0 0 0 | -8 -8 0 -8 -8 -8", level);
        Assert.Contains("BUG 3,6 dir=U move=0", level);
        Assert.Contains("BUG 3,6 dir=U move=2", s.Do("tile 3 6"));
        Assert.Contains("MODE 4 FINISHED", s.Do("wait 6"));
    }
}
