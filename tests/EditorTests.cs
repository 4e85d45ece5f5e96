using Xunit;

/// <summary>Editing level tiles: SelectTile places with a tool, selects, and moves a tile's content by drag.</summary>
public class EditorTests
{
    const string ToEditor = "tap 0 -76\nwait 3\ntap PackSelect\ntap PackSelect\ntap Pack1\ntap Pack1\nwait 2\ntap -400 -380\nwait 3";

    /// <summary>A new pack's level 1 in the editor (pack tab 3, "Create new pack", open it, level 1).</summary>
    static GameSession Editor()
    {
        var s = new GameSession();
        Assert.StartsWith("MODE 1 EDITOR", Last(s.Do(ToEditor)));
        return s;
    }

    static string Last(string screens) => screens.Substring(screens.LastIndexOf("MODE "));

    [Fact]
    public void ANewUserBuildsTestsAndKeepsALevel()
    {
        using var s = Editor();
        Assert.Contains("ROW 3: 1 1 1 0 0 0 |", Last(s.Do("tap ButtonFloor\ntile 1 3\ndrag 2 3 3 3")));
        s.Do("tap ButtonActive\ntap ButtonActiveFinish\ntile 4 3\ntap ButtonBugs\ntap ButtonBug1");
        string bug = Last(s.Do("tile 1 3"));
        Assert.Contains("ROW 3: 1/101 1 1 99 0 0 |", bug);
        Assert.Contains("BUG 1,3 dir=R move=0", bug);

        string sel = Last(s.Do("tap ButtonSelect\ntile 1 3"));
        Assert.Contains("SELECTED 1,3 layer 1", sel);
        Assert.Contains("TAP panelCircle ButtonPlay ButtonUndo ButtonExit ButtonSelect ButtonDelete ButtonFloor ButtonRotate ButtonActive ButtonBugs ButtonSize ButtonScene ButtonAutorun", sel);
        Assert.Contains("ROW 3: 1/102 1 1 99", s.Do("tap ButtonRotate"));
        Assert.Contains("ROW 3: 1/106 1 1 99", s.Do("tap ButtonSize"));
        Assert.Contains("ROW 3: 1/106.2 1 1 99", s.Do("tap ButtonAutorun"));
        Assert.Contains("ROW 3: 1/106 1 1 99", s.Do("tap ButtonUndo"));
        Assert.Contains("ROW 3: 1/106.2 1 1 99", Last(s.Do("tap ButtonRedo")));
        Assert.Contains("ROW 3: 1 1 1 99 0 0 |", Last(s.Do("tile 1 3\ntap ButtonDelete")));
        Assert.Contains("ROW 3: 1/101 1 1 99 0 0 |", Last(s.Do("tap ButtonUndo\ntap ButtonUndo\ntap ButtonUndo\ntap ButtonUndo")));

        Assert.Contains("MODE 2 PREVIEW", s.Do("tap ButtonPlay"));
        string run = s.Do("tile 1 3\nwait 1");
        Assert.Contains("BUG 1,3 dir=R move=2", run);
        Assert.Contains("FINISH 4,3 filled=1", run);
        Assert.StartsWith("MODE 1 EDITOR", Last(s.Do("wait 1")));
        Assert.NotEqual((byte)0, ((byte[])s.Get("levelStars"))[0]);

        Assert.StartsWith("MODE 13 LEVEL_SELECT", Last(s.Do("tap ButtonExit\nwait 2")));
        Assert.StartsWith("6444444444", ((string[,])s.Get("SETTING_Editor_Packs"))[0, 3]);
        Assert.Empty(s.Errors);

        using var again = new GameSession(s.PrefsDir);
        string back = Last(again.Do("tap 0 -76\nwait 3\ntap PackSelect\ntap PackSelect\ntap Pack1\nwait 2\ntap -400 -380\nwait 3"));
        Assert.StartsWith("MODE 1 EDITOR", back);
        Assert.Contains("ROW 3: 1/101 1 1 99 0 0 |", back);
    }

    [Fact]
    public void ToolsPlaceOnlyWhatMayStandThere()
    {
        using var s = Editor();
        // a bug needs a walkable tile: on an empty one nothing happens, not even an undo step
        Assert.Contains("ROW 2: 0 0 0 0 0 0 |", Last(s.Do("tap ButtonBugs\ntap ButtonBug1\ntile 1 2")));
        Assert.Equal(0, s.Get("UndoIndex"));
        s.Set("SETTING_Achievements", new string('1', 100));   // the golden scarab tool is earned
        s.Do("tap ButtonFloor\ndrag 1 2 4 2\ntap ButtonBugs\ntap ButtonBug3\ntile 1 2\ntap ButtonScene\ntap ButtonScenePalm\ntile 2 2\ntile 5 2");
        // golden scarabs always move; a palm brings its grass; a vase wants floor, not grass
        string o = Last(s.Do("tap ButtonScene\ntap ButtonSceneVase\ntile 2 2\ntile 3 2"));
        Assert.Contains("ROW 2: 1/121.2 21/211 1/221 1 21/211 0 |", o);
        Assert.Equal(8, s.Get("UndoIndex"));
        // a new tile takes away an object that cannot stand on it, and keeps one that can
        o = Last(s.Do("tap ButtonScene\ntap ButtonSceneWall\ntile 1 2\ntap ButtonFloor\ntile 3 2\ntile 2 2"));
        Assert.Contains("ROW 2: 11 1 1/221 1 21/211 0 |", o);
    }

    [Fact]
    public void SelectingShowsTheTileButtonsAndAnEmptyTileDeselects()
    {
        using var s = Editor();
        s.Do("tap ButtonFloor\ntile 2 5\ntap ButtonBugs\ntap ButtonBug2\ntile 2 5\ntap ButtonFloor\ntile 3 5\ntap ButtonSelect");
        int undo = (int)s.Get("UndoIndex");
        string floor = Last(s.Do("tile 3 5"));
        Assert.Contains("SELECTED 3,5 layer 0", floor);
        Assert.Contains("ButtonDelete ButtonFloor ButtonRotate ButtonActive ButtonBugs ButtonScene\n", floor);
        Assert.Contains("SELECTED 2,5 layer 1", Last(s.Do("tile 2 5")));
        Assert.Equal(111, (int)(byte)s.Get("ObjSelected"));
        string none = Last(s.Do("tile 6 8"));
        Assert.DoesNotContain("SELECTED", none);
        Assert.DoesNotContain("ButtonDelete", none);
        Assert.Equal(undo, s.Get("UndoIndex"));
    }

    [Fact]
    public void DraggingMovesTheContentAsOneUndoStep()
    {
        using var s = Editor();
        s.Do("tap ButtonFloor\ndrag 1 3 4 3\ntap ButtonScene\ntap ButtonSceneVase\ntile 2 3\ntap ButtonBugs\ntap ButtonBug1\ntile 1 3\ntap ButtonSelect");
        int undo = (int)s.Get("UndoIndex");
        // over the vase and on: what it passed over stays as it was
        string moved = Last(s.Do("drag 1 3 4 3"));
        Assert.Contains("ROW 3: 1 1/221 1 1/101 0 0 |", moved);
        Assert.Contains("SELECTED 4,3 layer 1", moved);
        Assert.Equal(undo + 1, s.Get("UndoIndex"));
        // a bug does not go onto empty tiles
        Assert.Contains("ROW 3: 1 1/221 1 1/101 0 0 |", Last(s.Do("drag 4 3 6 3")));
        Assert.Equal(undo + 1, s.Get("UndoIndex"));
        Assert.Contains("ROW 3: 1/101 1/221 1 1 0 0 |", Last(s.Do("tap ButtonUndo")));
        Assert.Contains("ROW 3: 1 1/221 1 1/101 0 0 |", Last(s.Do("tap ButtonRedo")));
        // a tile without an object moves as the tile
        Assert.Contains("ROW 3: 1 1/221 0 1/101 0 1 |", Last(s.Do("drag 3 3 6 3")));
        // a swipe that begins on an empty tile picks nothing up on its way
        Assert.Contains("ROW 3: 1 1/221 0 1/101 0 1 |", Last(s.Do("tile 5 3\ndrag 5 3 2 3")));
    }

    [Fact]
    public void APressOnAButtonDoesNotActOnTheBoard()
    {
        using var s = Editor();
        // press the floor tool above column 4 and slide down onto rows 1 and 2: the tool is chosen, nothing laid
        string o = Last(s.Do("drag 4 0 4 2"));
        Assert.Contains("ROW 1: 0 0 0 0 0 0 |", o);
        Assert.Contains("ROW 2: 0 0 0 0 0 0 |", o);
        Assert.Contains("ROW 2: 0 0 0 1 0 0 |", Last(s.Do("tile 4 2")));
    }
}
