/*
 * Drives the game's community features (inbox, publishing, search, download, rating, delete,
 * sorting, top chart and server outage) by scripting taps and waits on a GameSession against a
 * local Server. Each test instance starts its own server with a fresh JSON store, and the
 * constructor points HTTP_PROXY at it before any session exists. Helpers either fill the server as
 * another player's game would (Ask, Publish) or seed the game's arrays directly (EditorPack).
 * Results are read back from the screen text the session returns and from server.Data. Dispose
 * closes the session before the server, then restores the proxy variable and removes the store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

/// <summary>The game's community calls, driven through the host against the server stand-in (HTTP_PROXY points at it).</summary>
public class CommunityGameTests : IDisposable
{
    /// <summary>
    /// A GUID in the name gives every test instance its own store, so no test starts with another's
    /// packs or players.
    /// </summary>
    readonly string store = Path.Combine(Path.GetTempPath(), "community-" + Guid.NewGuid().ToString("N") + ".json");
    /// <summary>
    /// Read before the constructor overwrites the process-wide variable, so Dispose can put it back
    /// for the classes that run without a server.
    /// </summary>
    readonly string oldProxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
    /// <summary>
    /// Not readonly: outage tests dispose the server and set this to null, and Dispose's
    /// null-conditional then skips it.
    /// </summary>
    Server server;
    /// <summary>
    /// Null until Open or the test itself creates a session, hence the null-conditional in Dispose.
    /// </summary>
    GameSession s;

    public CommunityGameTests()
    {
        // Port 0 lets the server take any free port, which is then read back through server.Port.
        server = Server.Start(0, store);
        Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + server.Port);
    }

    public void Dispose()
    {
        // The session goes first, so the game is shut down while its server is still listening.
        s?.Dispose();
        server?.Dispose();
        Environment.SetEnvironmentVariable("HTTP_PROXY", oldProxy);
        // File.Delete does not throw when the file is missing, so tests that never caused a write
        // still clean up quietly.
        File.Delete(store);
    }

    // A fresh game whose community access the test itself marks bought.
    void Open()
    {
        // The purchase is marked before any frame runs, so the first wait already brings up the
        // activation dialog.
        s = new GameSession();
        s.MarkBought("st_community4");
        Assert.Contains("DIALOG 5 OK | Access activated", s.Do("wait 1"));
        // Closing the dialog and waiting lets the menu settle, because taps made during a
        // transition are dropped.
        s.Do("tap DialogOK\nwait 4");
    }

    /// <summary>
    /// Lowercase hex of the MD5 of the UTF-8 bytes, always 32 characters.
    /// </summary>
    static string Md5(string s) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();

    // Puts data on the server as another player's game would: hashed holds the key values in the order the game
    // hashes them; fields are name/value pairs.
    string Ask(string page, string hashed, params string[] fields)
    {
        // The hash wraps the key values in a fixed prefix and suffix, and every form also carries
        // the same myform_ai entry the game sends.
        var form = new Dictionary<string, string> { ["myform_hash"] = Md5("Scarab" + hashed + "SALT_PLACEHOLDER"), ["myform_ai"] = "WindowsPlayer" };
        // Fields are read in name/value pairs with the "myform_" prefix added; an odd count throws
        // on fields[i + 1].
        for (int i = 0; i < fields.Length; i += 2) form["myform_" + fields[i]] = fields[i + 1];
        return server.Answer(page, form);
    }

    /// <summary>
    /// Ten original levels starting at index from, each followed by "|". Levels(5) gives levels 5
    /// to 14, the pack after the five tutorial levels, as "L5|L6|…|L14|".
    /// </summary>
    string Levels(int from) => string.Concat(((string[])s.Get("DATA_ORIG_Levels")).Skip(from).Take(10).Select(l => l + "|"));
    /// <summary>
    /// The hashed value is the code followed by codenum "0". Code "0" asks for a new author, so on
    /// an empty store Publish("0", …) yields pack "1-1". Publish("1", …) adds author 1's next pack,
    /// "1-2".
    /// </summary>
    string Publish(string code, string name, int from = 5) =>
        Ask("publish_st.php", code + "0", "code", code, "codenum", "0", "name", name, "levels", Levels(from));

    // An editor pack whose ten levels were all test-played.
    void EditorPack(string name)
    {
        // Get returns the game's own array, so cells written here are what the game reads. The
        // columns are name, published flag, levels, one state character per level, and the levels
        // last published.
        var ed = (string[,])s.Get("SETTING_Editor_Packs");
        ed[0, 0] = name; ed[0, 1] = "0"; ed[0, 2] = Levels(5); ed[0, 3] = "6666666666"; ed[0, 4] = "";
        // A count of 1 makes row 0 the only editor pack the tab lists.
        s.Set("SETTING_Editor_Packs_Count", 1);
    }

    /// <summary>
    /// Keeps only the text from the last "MODE " header on, so assertions see just the final screen
    /// of a multi-step script. It throws if no header appears.
    /// </summary>
    static string Last(string screens) => screens.Substring(screens.LastIndexOf("MODE "));
    /// <summary>
    /// Types the code on the keypad: '-' becomes SFormDash and any other character c becomes SForm
    /// plus c. For example, "1-1" taps SForm1, SFormDash, SForm1, then OK, with three seconds for
    /// the results.
    /// </summary>
    string Search(string code) => Last(s.Do("tap SearchBar\nwait 1\n" + string.Join("\n", code.Select(c => c == '-' ? "tap SFormDash" : "tap SForm" + c)) + "\ntap DialogOK\nwait 3"));

    [Fact]
    public void InboxLightsForTheServersMessageAndKeepsItWhenTheServerIsGone()
    {
        // The message is placed before the first session starts, so that session's opening fetch
        // receives it.
        server.SetMessage("News from the sands", "Hello, tomb raiders!", "http://example.org/news");
        s = new GameSession();
        Assert.Contains(" Inbox ", s.Opening);
        // Setting the field to null keeps Dispose from disposing the server a second time.
        server.Dispose(); server = null;
        // Reusing PrefsDir makes the second session load what the first one saved, including the
        // message.
        using var again = new GameSession(s.PrefsDir); // the fetch fails: the saved message stays, no dialog
        Assert.Contains(" Inbox ", again.Opening);
        Assert.DoesNotContain("DIALOG", again.Opening);
        string inbox = again.Do("tap Inbox");
        Assert.Contains("FORM INBOX", inbox);
        Assert.Contains("L -500,-430 News from the sands\nL -500,535 _", inbox);
        Assert.Contains("L -500,-330 Hello, tomb raiders!\n", inbox);
        Assert.Contains("OPEN URL http://example.org/news", again.Do("tap InboxLink"));
        // Viewing the message and following its link records it as read: STAT_LAST_MSG_READ
        // becomes 1.
        Assert.Equal(1, again.Get("STAT_LAST_MSG_READ"));
    }

    [Fact]
    public void PublishGivesTheCodeAndRepublishReplacesTheLevels()
    {
        Open();
        EditorPack("Red Cat");
        var ed = (string[,])s.Get("SETTING_Editor_Packs");
        string good = ed[0, 2];
        // Cutting everything up to the first '|' removes one level, leaving nine.
        ed[0, 2] = good.Substring(good.IndexOf('|') + 1); // nine levels: the server refuses it
        // panelCircle opens pack select, and two PackSelect taps step from the original packs to
        // the editor tab.
        s.Do("tap panelCircle\nwait 3\ntap PackSelect\ntap PackSelect\nwait 1");
        s.Do("tap PackPublish1\ntap DialogYes");
        Assert.Contains("DIALOG 5 OK | Publishing failed | Please try again later.", s.Do("wait 3"));
        // The refused publish leaves the published flag at "0".
        Assert.Equal("0", ed[0, 1]);
        // The same array is shared with the game, so restoring the cell is enough; nothing needs
        // to be reloaded.
        ed[0, 2] = good;
        Assert.Contains("DIALOG 6 Yes No | Publish pack?", s.Do("tap DialogOK\nwait 1\ntap PackPublish1"));
        s.Do("tap DialogYes\nwait 8");
        string tab = s.Do("wait 1");
        // After the upload the tab marks the pack online and shows its code "1-1", which is author
        // 1, pack 1.
        Assert.Contains(" online\n", tab);
        Assert.Contains(" 1-1\n", tab);
        // A published pack whose levels have not changed offers no Publish button.
        Assert.DoesNotContain("PackPublish1", tab);
        // The store was empty, so the server handed out author id 1 and the game kept it.
        Assert.Equal(1, s.Get("SETTING_PUBLISH_ID"));
        // GetSettingValue reads one character of the achievement string; character 68 becomes "1"
        // with this first publish.
        Assert.Equal("1", s.Call("GetSettingValue", s.Get("SETTING_Achievements"), 68));

        ed[0, 2] = Levels(15); // the pack was edited and test-played again
        // Rebuilding the tab brings PackPublish1 back, because the levels now differ from column
        // 4.
        s.Call("SetPacks");
        Assert.Contains("DIALOG 7 Yes No | Publish again?", s.Do("tap PackPublish1"));
        Assert.DoesNotContain("PackPublish1", s.Do("tap DialogYes\nwait 3"));
        // Single() proves that the republish replaced the levels of the existing server pack
        // instead of adding a second pack.
        Assert.Equal(Levels(15), server.Data.Packs.Single().Levels);
        Assert.Equal("1,1", $"{server.Data.Packs.Single().Author},{server.Data.Packs.Single().Num}");
        // Column 4 now holds the levels last sent, so the pack counts as unchanged again.
        Assert.Equal(ed[0, 2], ed[0, 4]);
    }

    [Fact]
    public void KeypadSearchFindsTheCodeAndTheDownloadedPackIsPlayedAndRated()
    {
        Open();
        // On an empty store this gives "1-1" with levels 5 to 14, then "1-2", author 1's second
        // pack, with levels 15 to 24.
        Publish("0", "Red Cat"); Publish("1", "Blue Dog", 15);
        s.Do("tap panelCircle\nwait 3\ntap PackSelect\nwait 1");
        // Pack1 on the community tab is an empty slot, so it opens the search listing all packs.
        string all = s.Do("tap Pack1\nwait 3");
        Assert.Contains("L -500,-410 1-2\nL -280,-420 Blue Dog\n", all); // newest first
        string found = Search("1-1");
        Assert.Contains("L -280,-420 Red Cat\n", found);
        Assert.DoesNotContain("Blue Dog", found);
        // A fresh pack row shows its date, a rating of 0.0 and 0 downloads.
        Assert.Matches(@"L -500,-340 \d{4}-\d\d-\d\d\nL -110,-340 0.0\nL 100,-340 0\n", found);

        Assert.Contains("DIALOG 10 Yes No | Download pack? | Download 1-1", s.Do("tap PackDownload1"));
        s.Do("tap DialogYes\nwait 8");
        // The downloaded list keeps each code between asterisks.
        Assert.Equal("*1-1*", s.Get("SETTING_Community_Packs_Downloaded"));
        Assert.Equal(1, server.Data.Packs[0].Downloads);
        // Slot 1 now holds the download, so the empty slot Pack2 is the one that opens the search.
        string again = s.Do("tap Pack2\nwait 3"); // the search form kept "1-1"
        Assert.Contains("L -280,-420 Red Cat\n", again);
        Assert.DoesNotContain("PackDownload1", again); // greyed: already downloaded
        s.Do("tap panelCircle\nwait 3");

        // Slot 1 now opens the downloaded pack's level grid, titled with its name.
        Assert.Contains("L -280,-575 Red Cat", s.Do("tap Pack1\nwait 3"));
        // On the rating form the key SForm3 sends a rating of 4, as the server's sum and the rated
        // list below show.
        s.Do("tap SearchRating\nwait 1\ntap SForm3\ntap DialogOK\nwait 3");
        Assert.Equal((4, 1), (server.Data.Packs[0].RatingSum, server.Data.Packs[0].RatingCount));
        // The rated list stores the code between asterisks followed by "=" and the rating.
        Assert.Equal("*1-1*=4*", s.Get("SETTING_Community_Packs_Rated"));
        // -400,-380 is the first cell of the grid, so this starts the pack's first level.
        Assert.Contains("MODE 3 GAME", s.Do("tap -400 -380\nwait 3"));
        Assert.Contains((string)s.Get("levelCURRENT"), Levels(5));
    }

    [Fact]
    public void ADeletedPackIsOfferedAgainAndDownloadsIntoItsSlotCountedOnce()
    {
        Open();
        Publish("0", "Red Cat");
        // The download fills community slot row 0.
        s.Do("tap panelCircle\nwait 3\ntap PackSelect\nwait 1\ntap Pack1\nwait 3\ntap PackDownload1\ntap DialogYes\nwait 8");
        var cp = (string[,])s.Get("SETTING_Community_Packs");
        // Column 1 of a community row holds the pack code.
        Assert.Equal("1-1", cp[0, 1]);
        // Confirming the delete clears the row's code.
        s.Do("tap PackDelete1\ntap DialogYes\nwait 1");
        using var again = new GameSession(s.PrefsDir); // a restart
        // The new session needs its own purchase mark to reach the community tab.
        again.MarkBought("st_community4");
        again.Do("wait 1\ntap DialogOK\nwait 4\ntap panelCircle\nwait 3\ntap PackSelect\nwait 1");
        cp = (string[,])again.Get("SETTING_Community_Packs");
        Assert.Equal("", cp[0, 1]);
        string found = Last(again.Do("tap Pack1\nwait 3"));
        Assert.Contains("L -280,-420 Red Cat\n", found);
        // A deleted pack is not greyed out: its Download button is offered again.
        Assert.Contains(" PackDownload1", found);
        again.Do("tap PackDownload1\ntap DialogYes\nwait 8");
        // cp was fetched before the download and still shows the new code, because the game writes
        // into the same array.
        Assert.Equal("1-1", cp[0, 1]);
        Assert.Equal("*1-1*", again.Get("SETTING_Community_Packs_Downloaded"));
        // The second download adds no second list entry and no second server count.
        Assert.Equal(1, server.Data.Packs[0].Downloads);
    }

    /// <summary>
    /// Takes the first three result rows by their fixed positions (y -410, -230 and -50 at x -500)
    /// and keeps the last word of each, the pack code. For example, it yields "3-1 2-1 1-1".
    /// </summary>
    static string Rows(string screen) => string.Join(" ", screen.Split('\n').Where(l => l.StartsWith("L -500,-410") || l.StartsWith("L -500,-230") || l.StartsWith("L -500,-50")).Select(l => l.Substring(l.LastIndexOf(' ') + 1)));

    [Fact]
    public void SortingReordersTheResultsAndAWrongCodeFindsNothing()
    {
        Open();
        // Three new authors on an empty store yield 1-1, 2-1 and 3-1, in that order.
        Publish("0", "Red Cat"); Publish("0", "Blue Dog"); Publish("0", "Old Sun");
        // Two downloads of pack 1-1; the hashed value "11" joins the code and codenum.
        for (int i = 0; i < 2; i++) Ask("download_st.php", "11", "code", "1", "codenum", "1", "dow", "1");
        // One rating of 5 for pack 2-1; the hashed value joins the rating 5 and the code 2.
        Ask("rating_st.php", "52", "code", "2", "codenum", "1", "rating", "5");
        s.Do("tap panelCircle\nwait 3\ntap PackSelect\nwait 1");
        // The default order is newest first.
        Assert.Equal("3-1 2-1 1-1", Rows(Last(s.Do("tap Pack1\nwait 3"))));
        // By downloads, 1-1 leads with 2, and the tied packs follow newest first.
        Assert.Equal("1-1 3-1 2-1", Rows(Last(s.Do("tap SearchDownloads\nwait 3"))));
        // By rating, 2-1 leads with its 5, and the tied packs follow newest first.
        Assert.Equal("2-1 3-1 1-1", Rows(Last(s.Do("tap SearchRating\nwait 3"))));
        // No pack has code 7-7, so the list shows its empty-result text.
        Assert.Contains("No results found, please / change your search options.", Search("7-7"));
    }

    [Fact]
    public void TopchartShowsThePlayerAmongTheBest()
    {
        Open();
        // Another player, id 7, with 900 achievement points and 500 levels; the hashed value
        // concatenates code, achievs and levels.
        Ask("topchart_st.php", "7900500", "code", "7", "achievs", "900", "levels", "500");
        // The player takes part in the chart as id 3.
        s.Set("SETTING_PUBLISH_ID", 3);
        s.Call("CalculateSettingsAndStats"); // the access achievement counts: the total differs from the last sent
        // Opening the chart resets this value to 0, as asserted below.
        s.Set("TMP_LAST_SCORE_CHECK_TIME", 3);
        string chart = Last(s.Do("tap ButtonAchievs\nwait 3\ntap ButtonTopchart\nwait 3"));
        int achievs = (int)s.Get("CALCULATED_TOTAL_ACHIEVS");
        // Player 7's row at y -240 sits above the player's own row at -170.
        Assert.Contains("L -350,-240 7\nL -50,-240 900\nL 250,-240 500\n", chart);
        Assert.Contains($"L -350,-170 3\nL -50,-170 {achievs}\nL 250,-170 {s.Get("CALCULATED_Levels_Finished")}\n", chart);
        // The total just sent is kept as the last checked value, and the server now stores it for
        // id 3.
        Assert.Equal(achievs, s.Get("TMP_LAST_SCORE_CHECK_VALUE"));
        Assert.Equal(0, s.Get("TMP_LAST_SCORE_CHECK_TIME"));
        Assert.Equal(achievs, server.Data.Players.Single(p => p.Id == 3).Achievs);
    }

    [Fact]
    public void WithTheServerStoppedEveryCallFailsAsTheGameShowsIt()
    {
        Open();
        Publish("0", "Red Cat");
        // An editor pack that is ready for publishing, so the publish attempt below can fail on
        // the network alone.
        EditorPack("Blue Dog");
        var cp = (string[,])s.Get("SETTING_Community_Packs"); // a pack downloaded before
        // Row 1 is filled by hand as an earlier download, so Pack2 opens its level grid for
        // rating.
        cp[1, 0] = "Old Sun"; cp[1, 1] = "1-2"; cp[1, 2] = "1"; cp[1, 3] = ""; cp[1, 4] = ""; cp[1, 5] = Levels(5);
        s.Do("tap panelCircle\nwait 3\ntap PackSelect\nwait 1");
        Assert.Contains("L -280,-420 Red Cat", s.Do("tap Pack1\nwait 3"));
        // The server stops only after the search has listed its results, so the following calls
        // hit a dead port.
        server.Dispose(); server = null;

        s.Do("tap PackDownload1\ntap DialogYes");
        Assert.Contains("DIALOG 5 OK | Download failed | Please check your internet connection!", s.Do("wait 3"));
        // A search that fails shows the error text in place of results.
        Assert.Contains("Error occured, please check / your internet connection!", Last(s.Do("tap DialogOK\nwait 1\ntap SearchDownloads\nwait 3")));

        s.Do("tap panelCircle\nwait 3\ntap Pack2\nwait 3\ntap SearchRating\nwait 1\ntap SForm4\ntap DialogOK");
        Assert.Contains("DIALOG 5 OK | Rating failed | Please check your internet connection!", s.Do("wait 3"));
        // The failed rating leaves the rated list empty.
        Assert.Equal("", s.Get("SETTING_Community_Packs_Rated"));

        s.Do("tap DialogOK\nwait 1\ntap panelCircle\nwait 3\ntap PackSelect\nwait 1\ntap PackPublish1\ntap DialogYes");
        Assert.Contains("DIALOG 5 OK | Publishing failed | Please check your internet connection!", s.Do("wait 3"));
        // The publish id stays 0 because no author id came back.
        Assert.Equal(0, s.Get("SETTING_PUBLISH_ID"));
        Assert.DoesNotContain(" Inbox ", s.Opening); // the server had no message
    }
}
