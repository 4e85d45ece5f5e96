/*
 * Checks the session start: the menu screen and its tappable names, a music switch that survives a
 * new session on the same prefs directory, and a quit dialog whose Yes ends the host with QUIT.
 */
using System.Linq;
using Xunit;

/// <summary>The start: the host opens the menu, the music switch outlives a restart, Escape quits.</summary>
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
        // Switching music back on also starts it playing.
        Assert.Contains("music=on,playing", second.Do("tap ButtonMusic"));
    }

    [Fact]
    public void EscapeAsksToQuitAndYesEndsTheHost()
    {
        using var s = new GameSession();
        Assert.Contains("DIALOG 1 Yes No | Quit game? | Really abandon scarabs", s.Do("key Escape"));
        // QUIT is the last line the host prints.
        Assert.EndsWith("QUIT\n", s.Do("tap DialogYes"));
    }
}
