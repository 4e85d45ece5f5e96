/*
 * Drives the game's tap and key handling through GameSession scripts, then checks mode headers,
 * label lines and game fields. The checks cover pack and level select, pause and next-level flow,
 * editor rows, dropped taps and the community tab. Most tests run with no server. The slot test
 * starts its own server and restores HTTP_PROXY in a finally block even if an assertion fails.
 * Requested reads, by reflection, the static list of product ids the game asked the store class
 * for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Loader;
using Xunit;

/// <summary>Taps on menus, packs, levels, forms and dialogs: Game.ControlClicked.</summary>
public class ControlTests
{
    /// <summary>
    /// Opens pack select from the menu; three seconds cover the transition.
    /// </summary>
    const string Packs = "tap panelCircle\nwait 3";
    /// <summary>
    /// Starts tutorial level 1 from the first grid cell and closes its hint dialog.
    /// </summary>
    const string Level1 = Packs + "\ntap Pack1\nwait 2\ntap -400 -380\nwait 4\ntap DialogOK\nwait 1";

    static string Last(string screens) => screens.Substring(screens.LastIndexOf("MODE "));

    // What the game asked the store stand-in for, in this session's load.
    static List<string> Requested(GameSession s) =>
        (List<string>)AssemblyLoadContext.GetLoadContext(s.Get("board").GetType().Assembly).Assemblies
            .First(a => a.GetName().Name == "Soomla").GetType("com.soomla.unity.StoreInventory").GetField("Requested").GetValue(null);

    [Fact]
    public void PlayOpensTheOriginalPacksAndTheBackKeyLeadsBackToTheMenu()
    {
        using var s = new GameSession();
        string packs = Last(s.Do(Packs));
        Assert.StartsWith("MODE 12 PACK_SELECT\n", packs);
        Assert.Contains("L -280,-370 Tutorial\n", packs);
        Assert.Contains("L -280,330 Golden Scarab\n", packs);
        // Pack 3 needs 30 falcons, and a fresh game has none.
        Assert.Contains("L -395,28 30\n", packs); // falcons still missing for pack 3
        string levels = Last(s.Do("tap Pack1\nwait 2"));
        Assert.StartsWith("MODE 13 LEVEL_SELECT\n", levels);
        Assert.Contains("L -280,-575 Tutorial\n", levels);
        // Each Escape steps back one screen: level select, then pack select, then the menu.
        Assert.StartsWith("MODE 12 PACK_SELECT\n", Last(s.Do("key Escape\nwait 3")));
        string menu = Last(s.Do("key Escape\nwait 4"));
        Assert.StartsWith("MODE 11 MENU\nSTATE t=", menu);
        Assert.Contains("setting=0 moding=0 pausing=0", menu);
        Assert.Contains("TAP panelCircle ButtonMusic ButtonSound ButtonAchievs", menu);
        // No errors were logged during the whole walk.
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void PacksThreeToFiveOpenOnlyWithTheirFalcons()
    {
        using var s = new GameSession();
        s.Do(Packs);
        // A locked pack shows dialog 4 and leaves packSel at 0.
        Assert.Contains("DIALOG 4 OK | Level pack locked | Gain 30 more Falcons", s.Do("tap Pack3"));
        Assert.DoesNotContain("DIALOG", s.Do("tap DialogOK\nwait 1"));
        Assert.Equal(0, s.Get("packSel"));

        // ten levels with three falcons each: 30 falcons, counted up when pack select opens
        s.Set("SETTING_ORIG_Levels", "00000" + new string('3', 10) + "-");
        s.Call("CalculateSettingsAndStats");
        // Leaves to the menu and reopens pack select, where the new total is applied.
        s.Do("key Escape\nwait 4\n" + Packs + "\nwait 4");
        Assert.Contains("DIALOG 4 OK | Level pack locked | Gain 30 more Falcons", s.Do("tap Pack4")); // 60 - 30
        s.Do("tap DialogOK\nwait 1");
        string pack3 = Last(s.Do("tap Pack3\nwait 3"));
        Assert.StartsWith("MODE 13 LEVEL_SELECT\n", pack3);
        Assert.Contains("L -280,-575 Mystery Ruins\n", pack3);
        // The pack opens and packSel becomes 3.
        Assert.Equal(3, s.Get("packSel"));
    }

    [Fact]
    public void TheGridStartsOnlyUnlockedLevelsOfThePack()
    {
        using var s = new GameSession();
        s.Set("SETTING_ORIG_Levels", "00000-"); // tutorial done, Lost Oasis level 1 open
        s.Do(Packs + "\ntap Pack2\nwait 2");
        foreach (string miss in new[] { "tap -200 -380", "tap -310 -380", "tap -400 -180", "tap -400 -500" })
            Assert.Contains("setting=0 moding=0", Last(s.Do(miss + "\nwait 1"))); // level 2 locked, gaps, above the grid
        // None of the missed taps selected a level.
        Assert.Equal(0, s.Get("levSel"));
        string level = s.Do("tap -400 -380\nwait 4");
        Assert.Contains("DIALOG 5 OK | Hint | Change Scarab's direction", level);
        Assert.Equal(1, s.Get("levSel"));
        // Lost Oasis level 1 is original index 5, right after the tutorial's five levels.
        Assert.Equal(((string[])s.Get("DATA_ORIG_Levels"))[5], s.Get("levelCURRENT"));
        Assert.Equal("Lost Oasis", s.Get("packNameSel"));
    }

    [Fact]
    public void TheCirclePausesResumesAndAfterAFinishStartsTheNextLevel()
    {
        using var s = new GameSession();
        s.Do(Level1);
        string paused = Last(s.Do("tap panelCircle\nwait 2"));
        Assert.StartsWith("MODE 5 PAUSE\n", paused);
        Assert.Contains("L -300,-105 PAUSE\n", paused);
        Assert.Contains("TAP panelCircle ButtonBackMenu ButtonReload", paused);
        Assert.Equal(1, s.Get("STAT_TOTAL_Pauses"));
        string resumed = Last(s.Do("tap panelCircle\nwait 2"));
        Assert.StartsWith("MODE 3 GAME\n", resumed);
        Assert.DoesNotContain("DIALOG", resumed); // the hint is not shown again

        // Tapping the scarab's tile sends it off; after the finish the circle reads NEXT.
        Assert.Contains("L -300,-105 NEXT\n", Last(s.Do("tile 3 6\nwait 8")));
        Assert.Contains("DIALOG 5 OK | Hint | Tap on Gate to close it", s.Do("tap panelCircle\nwait 4"));
        Assert.Equal(2, s.Get("levSel"));
        // Tutorial level 2 is original index 1.
        Assert.Equal(((string[])s.Get("DATA_ORIG_Levels"))[1], s.Get("levelCURRENT"));

        // into a pack still locked by falcons: its dialog, as a tap on it, and no level; with them, its first level
        s.Do("tap DialogOK\nwait 1");
        // Index 29 is Lost Oasis level 25, since that pack spans indices 5 to 29. Its 3 falcons
        // against pack 3's 30 leave 27 missing.
        s.Set("SETTING_ORIG_Levels", "00000" + new string('0', 24) + "3"); // 3 falcons, all on Lost Oasis 25
        s.Set("SETTING_Achievements", new string('1', 100)); // no achievement shows first
        // Finishing Lost Oasis level 25, the last of pack 2, makes NEXT lead into pack 3.
        s.Set("packSel", 2);
        s.Set("levSel", 25);
        s.Call("LevelFinished");
        s.Do("wait 6");
        string level = (string)s.Get("levelCURRENT");
        Assert.Contains("DIALOG 4 OK | Level pack locked | Gain 27 more Falcons", s.Do("tap panelCircle\nwait 1"));
        Assert.StartsWith("MODE 4 FINISHED\n", Last(s.Do("tap DialogOK\nwait 1")));
        // The refused NEXT loads no level.
        Assert.Equal(level, s.Get("levelCURRENT"));
        // Thirty falcons now unlock pack 3.
        s.Set("SETTING_ORIG_Levels", "00000" + new string('3', 10) + "-");
        s.Call("CalculateSettingsAndStats");
        s.Do("tap panelCircle\nwait 4");
        Assert.Equal((3, 1), (s.Get("packSel"), s.Get("levSel")));
        // Pack 3 level 1 is original index 5 + 25 = 30.
        Assert.Equal(((string[])s.Get("DATA_ORIG_Levels"))[30], s.Get("levelCURRENT"));

        // past the last original level: dialog type 2's path back to the level select
        s.Do("tap DialogOK\nwait 1");
        // Level 25 of pack 5 is the last original level.
        s.Set("packSel", 5);
        s.Set("levSel", 25);
        s.Call("LevelFinished");
        s.Do("wait 6");
        string back = Last(s.Do("tap panelCircle\nwait 6"));
        Assert.StartsWith("MODE 13 LEVEL_SELECT\n", back);
        Assert.Equal(5, s.Get("packSel"));
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void WithEveryEditorRowUsedCreateNewPackMakesNothing()
    {
        using var s = new GameSession();
        // All 100 editor rows are taken.
        s.Set("SETTING_Editor_Packs_Count", 100);
        // Two PackSelect taps reach the editor tab, and twenty right-arrow taps page through its
        // rows.
        s.Do(Packs + "\ntap PackSelect\ntap PackSelect\nwait 1\n" + string.Concat(Enumerable.Repeat("tap ButtonRight\nwait 1\n", 20)));
        // The entry still reads "Create new pack", but tapping it adds no row: the count stays
        // 100.
        Assert.Contains("L -280,-370 Create new pack\n", Last(s.Do("tap Pack1\nwait 2")));
        Assert.Equal(100, s.Get("SETTING_Editor_Packs_Count"));
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void TapsDuringATransitionOrBehindADialogOrTheInboxAreDropped()
    {
        using var s = new GameSession();
        // A message number above the read marker lights the Inbox.
        s.Set("STAT_LAST_MSG_NUM", 2);
        Assert.Contains("FORM INBOX", s.Do("wait 1\ntap Inbox"));
        // panelCircle behind the open inbox is dropped: the menu stays and the inbox remains.
        string inbox = s.Do("tap panelCircle\nwait 1");
        Assert.Contains("MODE 11 MENU", inbox);
        Assert.Contains("FORM INBOX", inbox);
        Assert.DoesNotContain("FORM INBOX", s.Do("key Escape\nwait 1"));
        // Closing the inbox records message 2 as read.
        Assert.Equal(2, s.Get("STAT_LAST_MSG_READ"));

        Assert.StartsWith("MODE 12 PACK_SELECT\n", Last(s.Do("tap panelCircle\ntap panelCircle\nwait 3"))); // second tap while opening
        // Pack 3 is locked, so its dialog opens.
        s.Do("tap Pack3");
        // A tap on Pack1 behind the dialog is dropped.
        string behind = Last(s.Do("tap Pack1\nwait 1"));
        Assert.Contains("setting=0 moding=0", behind);
        Assert.Contains("DIALOG 4 OK", behind);
        Assert.Equal(0, s.Get("packSel"));
        // Escape closes the dialog.
        Assert.DoesNotContain("DIALOG", s.Do("key Escape\nwait 1"));
    }

    [Fact]
    public void TheCommunityTabStaysLockedWhileTheStoreAnswersUnpaid()
    {
        using var s = new GameSession();
        s.Do(Packs + "\ntap PackSelect\nwait 1");
        Assert.Contains("L -280,-370 Gain Access!\n", s.Do("tap Pack1"));
        // Opening the community tab asks the store for exactly one product.
        Assert.Equal(new[] { "st_community4" }, Requested(s));
        // A positive timeout means the game is still waiting for the store's answer.
        Assert.True((float)s.Get("inappTimeout") > 0);
        string later = Last(s.Do("wait 21"));
        Assert.Contains("L -280,-370 Gain Access!\n", later);
        Assert.Equal(0f, s.Get("inappTimeout")); // the restore ran and found nothing bought
        Assert.False((bool)s.Get("INAPP_COMMUNITY"));
    }

    [Fact]
    public void WithAccessSlotsDeleteAskForMoreOrSearchAndPlayInTurn()
    {
        // The test brings up its own server and proxy here; the finally block restores the
        // variable and removes the store even on failure.
        string store = Path.Combine(Path.GetTempPath(), "control-" + Guid.NewGuid().ToString("N") + ".json");
        string oldProxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
        using var server = Server.Start(0, store);
        Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + server.Port);
        try
        {
            using var s = new GameSession();
            s.MarkBought("st_community4");
            // Closes the activation dialog that the purchase triggers.
            s.Do("wait 1\ntap DialogOK\nwait 4");
            var levels = ((string[])s.Get("DATA_ORIG_Levels")).Skip(5).Take(10).ToArray();
            var cp = (string[,])s.Get("SETTING_Community_Packs");
            // Rows 0 and 1 become downloads with codes 1-1 and 1-2. Both hold the same ten levels,
            // joined by "|" with no trailing bar.
            foreach (int row in new[] { 0, 1 }) { cp[row, 0] = "Red Cat"; cp[row, 1] = "1-" + (row + 1); cp[row, 5] = string.Join("|", levels); }
            s.Do(Packs + "\ntap PackSelect\nwait 2");

            Assert.Contains("DIALOG 9 Yes No | Delete pack?", s.Do("tap PackDelete2"));
            s.Do("tap DialogYes\nwait 1");
            // Confirming the delete clears row 1's code.
            Assert.Equal(string.Empty, cp[1, 1]);
            // Paging right reaches the entry that offers more slots.
            Assert.Contains("L -280,-370 Want more slots?\n", Last(s.Do("tap ButtonRight\nwait 1")));
            s.Do("tap Pack1\ntap ButtonLeft\nwait 1");
            // Tapping that entry asked the store only for the extra-slots product.
            Assert.Equal(new[] { "st_extraslots4" }, Requested(s));

            Assert.StartsWith("MODE 15 PACK_SEARCH\n", Last(s.Do("tap Pack2\nwait 3"))); // the emptied slot
            Assert.Equal(2, s.Get("packSel"));
            // SFormBack removes the 2 that was just typed, so the string reads "4-".
            Assert.Contains("FORM SEARCHFORM", s.Do("tap SearchBar\nwait 1\ntap SForm4\ntap SForm2\ntap SFormBack\ntap SFormDash"));
            Assert.Equal("4-", s.Get("SearchString"));
            s.Do("tap DialogOK\nwait 3\ntap SearchRating\nwait 3");
            // Tapping SearchRating on the results sets sort order 2.
            Assert.Equal(2, s.Get("SearchOrder"));
            s.Do("tap SearchRating\nwait 3");
            Assert.Equal(0, s.Get("SearchOrder")); // the same order again goes back to 0
            Assert.StartsWith("MODE 12 PACK_SELECT\n", Last(s.Do("tap panelCircle\nwait 3")));

            // Slot 1 still holds a download, so it opens that pack's level grid.
            Assert.Contains("L -280,-575 Red Cat", s.Do("tap Pack1\nwait 3"));
            s.Do("tap -400 -380\nwait 4");
            Assert.Equal(levels[0], s.Get("levelCURRENT"));
            s.Call("LevelFinished");
            // After the finish, NEXT loads the pack's second level.
            s.Do("wait 6\ntap panelCircle\nwait 4");
            Assert.Equal(2, s.Get("levSel"));
            Assert.Equal(levels[1], s.Get("levelCURRENT"));
            Assert.Empty(s.Errors);
        }
        finally { Environment.SetEnvironmentVariable("HTTP_PROXY", oldProxy); File.Delete(store); }
    }

    [Fact]
    public void TheEditorTabCreatesAPackRenamesItAndOpensItsLevels()
    {
        using var s = new GameSession();
        s.Do(Packs + "\ntap PackSelect\ntap PackSelect\nwait 1");
        // Tapping Pack1 on an empty editor tab creates a pack.
        string made = s.Do("tap Pack1\nwait 2");
        var ed = (string[,])s.Get("SETTING_Editor_Packs");
        // The name is two words, one from each name list.
        string[] words = ed[0, 0].Split(' ');
        Assert.Contains(words[0], (string[])s.Get("DATA_Names1"));
        Assert.Contains(words[1], (string[])s.Get("DATA_Names2"));
        Assert.Equal("0", ed[0, 1]);
        // Each of the ten new levels is "#ST11#" followed by 68 'A's and "#", and each is followed
        // by "|".
        Assert.Equal(string.Concat(Enumerable.Repeat("#ST11#" + new string('A', 68) + "#|", 10)), ed[0, 2]);
        // No level counts as test-played, which is why publishing is refused below.
        Assert.Equal("4444444444", ed[0, 3]);
        Assert.Equal(string.Empty, ed[0, 4]);
        Assert.Contains("L -280,-364 " + ed[0, 0] + "\n", made);
        Assert.Contains("L -280,-195 Create new pack\n", made);
        // The new pack is saved at once: a session opened on the same prefs loads a count of 1.
        using (var again = new GameSession(s.PrefsDir)) Assert.Equal(1, again.Get("SETTING_Editor_Packs_Count"));

        // Without access, Publish asks for it instead of publishing.
        Assert.Contains("DIALOG 5 OK | Community access needed", s.Do("tap PackPublish1"));
        s.Do("tap DialogOK\nwait 1");
        s.MarkBought("st_community4");
        // Closes the activation dialog.
        s.Do("wait 1\ntap DialogOK\nwait 1");
        Assert.Contains("DIALOG 5 OK | Pack not ready | Test-play all 10 levels", s.Do("tap PackPublish1"));
        // Three PackSelect taps cycle through the tabs and land back on the editor tab.
        s.Do("tap DialogOK\nwait 1\ntap PackSelect\ntap PackSelect\ntap PackSelect\nwait 1");

        ed[0, 0] = "Ancient Wind"; // first and last words: the arrows wrap
        s.Do("tap Pack1\nwait 3\ntap ButtonPackname\nwait 1");
        // "Ancient" is the first word of its list, so the left arrow wraps to "Yellow". "Wind" is
        // the last of its list, so the right arrow wraps to "Air".
        Assert.Contains("L -45,-300 Air\n", s.Do("tap Form1L\ntap Form2R"));
        Assert.Equal("Yellow", s.Get("Name1"));
        s.Do("tap DialogOK\nwait 1");
        // OK writes the chosen words into the pack's name cell.
        Assert.Equal("Yellow Air", ed[0, 0]);
        s.Set("UndoIndex", 3); // history left from before: the editor starts a fresh one
        // -200,-380 is the second grid cell, so this opens level 2 in the editor.
        Assert.Contains("MODE 1 EDITOR", s.Do("tap -200 -380\nwait 2"));
        Assert.Equal(2, s.Get("levSel"));
        Assert.Equal(0, s.Get("UndoIndex"));
        Assert.Empty(s.Errors);
    }
}
