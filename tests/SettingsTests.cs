/*
 * Checks that settings, progress and statistics saved by one session are loaded by the next
 * session on the same prefs directory. It also covers the one-character helpers for setting
 * strings and the totals CalculateSettingsAndStats derives from the level and achievement strings.
 */
using System.Linq;
using Xunit;

/// <summary>Saved settings, progress and statistics.</summary>
public class SettingsTests
{
    /// <summary>
    /// Opens the achievements screen, then its statistics page.
    /// </summary>
    const string Stats = "tap ButtonAchievs\nwait 3\ntap ButtonStats\nwait 1";

    [Fact]
    public void FinishedLevelUnlocksTheNextAndAllOfItOutlivesARestart()
    {
        using var first = new GameSession();
        // A fresh game has only tutorial level 1 open, shown as a single "-".
        Assert.Equal("-", first.Get("SETTING_ORIG_Levels"));
        first.Set("STAT_TOTAL_Pauses", 10); // this finish earns "Relaxing Rookie", 5 points
        // The pack select shows 0 of the tutorial's 5 levels finished.
        Assert.Contains("L -80,-435 0 / 5", first.Do("tap panelCircle\nwait 3"));
        string run = first.Do("tap Pack1\nwait 2\ntap -400 -380\nwait 3\ntap DialogOK\nwait 1\ntile 3 6\nwait 16");
        Assert.Contains("MODE 4 FINISHED", run);
        // Level 1 finished with 0 falcons, and the '-' now opens level 2.
        Assert.Equal("0-", first.Get("SETTING_ORIG_Levels"));
        Assert.Contains("L -80,-435 1 / 5", first.Do("tap ButtonBackMenu\nwait 1\ntap DialogYes\nwait 5\ntap panelCircle\nwait 4"));
        // Switches sound off, so the second session can show that the change was kept.
        first.Do("tap panelCircle\nwait 4\ntap ButtonSound");
        string stats = first.Do(Stats);
        // the points total at once, levels played, achievements gained, scarabs touched and saved
        Assert.Contains("L -100,-670 5\n", stats);
        Assert.Contains("L 225,-240 1\n", stats);
        Assert.Contains("L 225,-120 1\n", stats);
        Assert.Contains("L 225,-60 1\n", stats);
        Assert.Contains("L 225,0 1\n", stats);

        using var second = new GameSession(first.PrefsDir);
        Assert.Contains("music=on,playing sound=off", second.Opening);
        Assert.Equal("0-", second.Get("SETTING_ORIG_Levels"));
        string again = second.Do(Stats);
        // The statistics column must match after the restart, apart from time played.
        Assert.Equal(Values(stats), Values(again));
        // level 2 is open now
        Assert.Contains("DIALOG 5 OK | Hint | Tap on Gate to close it", second.Do("tap ButtonAchievs\nwait 1\ntap ButtonAchievs\nwait 3\ntap panelCircle\nwait 3\ntap Pack1\nwait 2\ntap -200 -380\nwait 4"));
        Assert.Empty(second.Errors);
    }

    // the statistics column, without the time played (a new wall-clock minute may count)
    static string[] Values(string screen) =>
        screen.Substring(screen.LastIndexOf("TAP ")).Split('\n').Where(l => l.StartsWith("L 225,") && !l.StartsWith("L 225,-300 ")).ToArray();

    [Fact]
    public void SettingStringsReadOneCharacterReplaceItAndPadWithSpaces()
    {
        using var s = new GameSession();
        // Index 2 of "0-3" is "3", and index 3 lies past the end, which returns "".
        Assert.Equal("3", s.Call("GetSettingValue", "0-3", 2));
        Assert.Equal("", s.Call("GetSettingValue", "0-3", 3));
        Assert.Equal("0-4", s.Call("SetSettingValue", "0-3", 2, "4"));
        Assert.Equal("-", s.Call("SetSettingValue", "", 0, "-"));
        // Writing past the end pads with spaces: index 5 of "0-3" yields "0-3", two spaces, then
        // "1".
        Assert.Equal("0-3  1", s.Call("SetSettingValue", "0-3", 5, "1"));
        Assert.Equal(" ", s.Call("GetSettingValue", "0-3  1", 4));
    }

    [Fact]
    public void EveryFieldGroupComesBackAfterARestart()
    {
        using var first = new GameSession();
        var values = new (string name, object value)[] {
            ("SETTING_Sound", false), ("SETTING_Music", false), ("SETTING_Achievements", "1 1"), ("SETTING_ORIG_Levels", "012-"),
            ("SETTING_Editor_Packs_Count", 2), ("SETTING_Community_Packs_Count", 25), ("SETTING_Community_Packs_Rated", "*1-2*=4*"),
            ("SETTING_Community_Packs_Downloaded", "*1-2*"), ("SETTING_PUBLISH_ID", 7), ("STAT_LAST_MSG_NUM", 90), ("STAT_LAST_MSG_READ", 89),
            ("STAT_LAST_MSG_CAPTION", "News"), ("STAT_LAST_MSG_TEXT", "Line 1\nLine\t2"), ("STAT_LAST_MSG_URL", "http://example.invalid/"),
            ("STAT_TOTAL_Bugs_Touched", 11), ("STAT_TOTAL_Bugs_Saved", 12), ("STAT_TOTAL_Ruins_Destroyed", 13), ("STAT_TOTAL_Gates_Touched", 14),
            ("STAT_TOTAL_Turns_Touched", 15), ("STAT_TOTAL_Spheres_Holed", 16), ("STAT_TOTAL_Restarts", 17), ("STAT_TOTAL_Pauses", 18) };
        // Every field is set on the first session, written by the explicit save, and compared
        // after the reload.
        foreach (var v in values) first.Set(v.name, v.value);
        first.Set("STAT_TOTAL_Minutes", 500);
        first.Set("STAT_LAST_Minutes", 50);
        ((string[,])first.Get("SETTING_Editor_Packs"))[1, 0] = "Red Cat";
        ((string[,])first.Get("SETTING_Editor_Packs"))[1, 2] = "#ST11#A#|#ST11#B#";
        ((string[,])first.Get("SETTING_Editor_Packs"))[1, 3] = "4566";
        ((string[,])first.Get("SETTING_Community_Packs"))[24, 1] = "1-2";
        ((string[,])first.Get("SETTING_Community_Packs"))[24, 5] = "#ST11#C#";
        ((string[])first.Get("STAT_LAST_TOPCHART"))[29] = "Bob";
        // Saved explicitly, so nothing depends on the game saving at some later moment.
        first.Call("SaveSettingsAndStats");

        using var second = new GameSession(first.PrefsDir);
        foreach (var v in values) Assert.Equal(v.value, second.Get(v.name));
        Assert.InRange((int)second.Get("STAT_TOTAL_Minutes"), 500, 501); // a new wall-clock minute may count
        Assert.InRange((int)second.Get("STAT_LAST_Minutes"), 50, 51);
        var editor = (string[,])second.Get("SETTING_Editor_Packs");
        Assert.Equal(new[] { "Red Cat", "", "#ST11#A#|#ST11#B#", "4566", "" }, Enumerable.Range(0, 5).Select(c => editor[1, c]));
        Assert.Equal("", editor[0, 0]);
        var community = (string[,])second.Get("SETTING_Community_Packs");
        // Cells that were never set load as "".
        Assert.Equal(new[] { "", "1-2", "", "", "", "#ST11#C#" }, Enumerable.Range(0, 6).Select(c => community[24, c]));
        Assert.Equal("", community[0, 1]);
        var chart = (string[])second.Get("STAT_LAST_TOPCHART");
        Assert.Equal("Bob", chart[29]);
        Assert.Equal("", chart[0]);
        // Load ends with the totals
        Assert.Equal(3, second.Get("CALCULATED_TOTAL_FALCONS"));
        // "1 1" sets achievements 0 and 2. Index 0 is worth 10 points, as the totals test below
        // shows, so index 2 adds 5.
        Assert.Equal(15, second.Get("CALCULATED_TOTAL_ACHIEVS"));
    }

    [Fact]
    public void TotalsCountLevelStatesFalconsAndAchievementPoints()
    {
        using var s = new GameSession();
        // 105 characters: 5 tutorial levels plus 25 for each of packs 2 to 5.
        char[] levels = new string(' ', 105).ToCharArray();
        "00000" .CopyTo(0, levels, 0, 5);   // tutorial: finished, no falcons
        "4321-".CopyTo(0, levels, 5, 5);    // pack 2
        levels[30] = '3';                   // pack 3
        levels[104] = '2';                  // pack 5, last level
        s.Set("SETTING_ORIG_Levels", new string(levels));
        ((string[,])s.Get("SETTING_Community_Packs"))[2, 3] = "1 11";
        char[] achievs = new string('0', 100).ToCharArray();
        achievs[0] = achievs[65] = achievs[99] = '1';
        s.Set("SETTING_Achievements", new string(achievs));
        s.Call("CalculateSettingsAndStats");

        // The array holds pairs of levels finished and levels in each pack: 5/5, 4/25, 1/25, 0/25,
        // 1/25. The '-' marks a level that is open but not finished.
        Assert.Equal(new[] { 5, 5, 4, 25, 1, 25, 0, 25, 1, 25 }, (int[])s.Get("CALCULATED_LEVELS_IN_PACK"));
        // 5 + 4 + 1 + 1 = 11 original levels, plus the 3 non-space characters of community row 2's
        // "1 11".
        Assert.Equal(11 + 3, s.Get("CALCULATED_Levels_Finished"));   // 3 community levels
        // These counts are "at least n falcons" over original levels only: '4','3','2','1','3','2'
        // give 6 with at least one, 5 with two, 3 with three and 1 with four.
        Assert.Equal(6, s.Get("CALCULATED_1Falcon_Levels"));
        Assert.Equal(5, s.Get("CALCULATED_2Falcons_Levels"));
        Assert.Equal(3, s.Get("CALCULATED_3Falcons_Levels"));
        Assert.Equal(1, s.Get("CALCULATED_4Falcons_Levels"));
        Assert.Equal(3 + 3 + 2 + 1 + 3 + 2, s.Get("CALCULATED_TOTAL_FALCONS")); // a 4 shows 3 falcons
        // Achievements 0, 65 and 99 are worth 10, 40 and 1 points.
        Assert.Equal(10 + 40 + 1, s.Get("CALCULATED_TOTAL_ACHIEVS"));
        Assert.Equal(3, s.Get("CALCULATED_TOTAL_ACHIEVS_COUNT"));
    }
}
