/*
 * Checks the question and message dialogs: what each type shows, that No returns to where the
 * player was, that a closed hint stays closed, and that HideDialog hides every dialog part. It
 * also checks that pausing silences the sounds on bug and goal objects and that unpausing restarts
 * only those that were playing. Shown and Tagged reach the game's Unity objects through dynamic
 * and reflection.
 */
using System;
using System.Linq;
using Xunit;

/// <summary>Dialogs and paused sounds.</summary>
public class DialogTests
{
    /// <summary>
    /// Unlike ControlTests' version, this path leaves level 1's hint dialog open.
    /// </summary>
    const string Level1 = "tap panelCircle\nwait 3\ntap Pack1\nwait 2\ntap -400 -380\nwait 3";

    [Fact]
    public void QuestionsOpenAndNoGoesBackToWhereThePlayerWas()
    {
        using var s = new GameSession();
        Assert.Contains("DIALOG 1 Yes No | Quit game? | Really abandon scarabs", s.Do("key Escape"));
        string menu = s.Do("tap DialogNo\nwait 1");
        Assert.DoesNotContain("DIALOG", menu);
        Assert.Contains("L -300,-105 PLAY", menu);
        Assert.Contains("DIALOG 5 OK | Hint | Tap on Scarab to make him run.", s.Do(Level1));
        // Tapping the scarab's tile sets it running upward.
        Assert.Contains("BUG 3,6 dir=U move=2", s.Do("tap DialogOK\nwait 1\ntile 3 6"));
        Assert.Contains("MODE 5 PAUSE", s.Do("tap panelCircle\nwait 2"));
        Assert.Contains("DIALOG 2 Yes No | Back to menu? | Abandon your level and return", s.Do("tap ButtonBackMenu\nwait 1"));
        // No returns to the pause screen, not to the menu.
        string back = s.Do("tap DialogNo\nwait 1");
        Assert.Contains("MODE 5 PAUSE", back);
        Assert.DoesNotContain("DIALOG", back);
        Assert.Contains("DIALOG 3 Yes No | Restart level? | Abandon your level and start over?", s.Do("tap ButtonReload\nwait 1"));
        back = s.Do("tap DialogNo\nwait 1");
        Assert.Contains("MODE 5 PAUSE", back);
        Assert.DoesNotContain("DIALOG", back);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void AClosedHintDoesNotComeBackOnTheNextLevel()
    {
        using var s = new GameSession();
        s.Set("SETTING_ORIG_Levels", "00000--");   // pack 2: levels 1 and 2 open, only level 1 has a hint
        Assert.Contains("DIALOG 5 OK | Hint | Change Scarab's direction", s.Do("tap panelCircle\nwait 3\ntap Pack2\nwait 2\ntap -400 -380\nwait 3"));
        // Leaves through pause and Back to menu, then starts level 2 from the grid.
        string next = s.Do("tap DialogOK\nwait 1\ntap panelCircle\nwait 2\ntap ButtonBackMenu\nwait 1\ntap DialogYes\nwait 5\ntap -200 -380\nwait 4");
        next = next.Substring(next.LastIndexOf("MODE "));
        Assert.Contains("MODE 3 GAME", next);
        Assert.DoesNotContain("DIALOG", next);
    }

    static void Shown(GameSession s, string name, bool shown)
    {
        // Both flags are checked, because a part that is shown must also be tappable and a hidden
        // one must not be.
        dynamic go = s.Get(name);
        Assert.True(shown == (bool)go.renderer.enabled, name + " renderer");
        Assert.True(shown == (bool)go.collider.enabled, name + " collider");
    }

    [Fact]
    public void QuestionsShowYesAndNoMessagesOkAndHideClearsAll()
    {
        using var s = new GameSession();
        foreach (int type in Enumerable.Range(1, 10))
        {
            s.Call("ShowDialog", type);
            Assert.True((bool)s.Get("DIALOG"));
            Assert.Equal(type, s.Get("DialogType"));
            s.Do("wait 0.2");   // Update's show stage
            // Types 4 and 5 show only OK; every other type shows Yes and No. For example, type 9
            // is a question and type 5 is not.
            bool question = type != 4 && type != 5;
            Shown(s, "DialogBlock", true);
            Shown(s, "DialogBack", true);
            Shown(s, "DialogYes", question);
            Shown(s, "DialogNo", question);
            Shown(s, "DialogOK", !question);
            s.Call("HideDialog");
            Assert.False((bool)s.Get("DIALOG"));
            foreach (string name in new[] { "DialogBlock", "DialogBack", "DialogYes", "DialogNo", "DialogOK" }) Shown(s, name, false);
        }
    }

    static dynamic[] Tagged(GameSession s, string tag)
    {
        // The GameObject type is taken from a live object, so the static lookup runs in the Unity
        // assembly the game loaded.
        Type goType = ((object)s.Get("DialogYes")).GetType();
        return ((Array)goType.GetMethod("FindGameObjectsWithTag").Invoke(null, new object[] { tag })).Cast<dynamic>().ToArray();
    }

    [Fact]
    public void PausedSoundsOfBugsAndGoalsResumeWhenThePauseEnds()
    {
        using var s = new GameSession();
        s.Do(Level1 + "\ntap DialogOK\nwait 1\ntile 3 6\nwait 0.2");
        Type audioType = ((object)s.Get("DialogYes")).GetType().Assembly.GetType("UnityEngine.AudioSource");
        // The bug's third AudioSource, at index 2, is the one playing after the tap.
        dynamic running = Tagged(s, "Bug").Single().GetComponents(audioType)[2];
        dynamic goal = Tagged(s, "Finish").Single().audio;
        goal.Play();
        Assert.True((bool)running.isPlaying);
        Assert.Contains("MODE 5 PAUSE", s.Do("tap panelCircle\nwait 2"));
        Assert.False((bool)running.isPlaying);
        Assert.False((bool)goal.isPlaying);

        s.Do("tap panelCircle");
        // Polls in 0.05-second steps, at most 20 times, until the mode header reads GAME.
        for (int i = 0; i < 20 && !s.Do("wait 0.05").Contains("MODE 3 GAME"); i++) { }   // the panels open, then play goes on
        Assert.Equal(3, s.Get("MODE"));
        Assert.True((bool)running.isPlaying);
        Assert.True((bool)goal.isPlaying);
        // a sound that was not playing at the pause stays off
        goal.Stop();
        // Unpausing either way does not restart a sound that was stopped before.
        s.Call("UnPauseAudioInObjects", true);
        s.Call("UnPauseAudioInObjects", false);
        Assert.False((bool)goal.isPlaying);
    }
}
