// The start program: builds the scene, runs the frames, reads commands (one a line) and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class HostProgram
{
    static readonly CultureInfo IC = CultureInfo.InvariantCulture;
    /// <summary>
    /// How many entries of Engine.OpenedUrls and Engine.Errors earlier screens already covered.
    /// Screen prints only the entries past these counts, so each URL or exception is reported once.
    /// </summary>
    static int urlsShown, errorsShown;

    static int Main() => Run(Console.In, Console.Out);

    /// <summary>
    /// Ends at the end of input, or as soon as Start or Execute returns false because the game quit
    /// or the `quit` command came. Every path returns 0.
    /// </summary>
    public static int Run(TextReader input, TextWriter output)
    {
        if (!Start(output)) return 0;
        string line;
        while ((line = input.ReadLine()) != null)
            if (!Execute(line, output)) return 0;
        return 0;
    }

    /// <summary>Builds the scene, runs frames until the opening fade has ended and the menu is up, then until
    /// its first caption shows (at most 3 s more); prints the screen.</summary>
    public static bool Start(TextWriter o)
    {
        Scene.Build();
        // The i > 10 term makes at least 11 frames run before the menu state can end the loop. The
        // 500 frames cap it at 10 s of simulated time if the menu never settles.
        for (int i = 0; i < 500 && !(Game.MODE == Game.MODE_MENU && Game.ModeSetting == 0 && Game.moding == 0
            && Game.pausing == 0 && CameraFade.CurrentColor.a <= 0 && i > 10); i++) Engine.Frame();
        // Engine.Drawn holds only the GUI items of the latest frame, so this waits for a Label in
        // one frame's drawing.
        for (int i = 0; i < 150 && !Engine.Drawn.Any(d => d.Kind == "Label"); i++) Engine.Frame();
        return Screen(o);
    }

    /// <summary>Runs one command and prints the screen; false once the game quit (or on `quit`).</summary>
    public static bool Execute(string line, TextWriter o)
    {
        string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || a[0].StartsWith("#")) return true;
        string err = null;
        try { err = Command(a[0], a.Skip(1).ToArray(), line.Trim()); }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { err = "bad arguments: " + line; }
        if (err == "quit") return false;
        if (err != null) o.WriteLine("ERROR " + err);
        // The wait is capped at 250 frames (5 s). Once QuitRequested is set, Screen prints QUIT
        // and returns false, which ends Run.
        if (Game.ModeSetting == 999)   // the fade-out to quit runs on to its end
            for (int i = 0; i < 250 && !Engine.QuitRequested; i++) Engine.Frame();
        return Screen(o);
    }

    /// <summary>
    /// Returns null on success or the text of an error. The input commands break out of the switch,
    /// so one frame plus 0.1 s of frames run before the screen prints; wait, screen, quit and
    /// errors return at once.
    /// </summary>
    static string Command(string cmd, string[] a, string line)
    {
        switch (cmd)
        {
            // A named tap needs a live object with an enabled collider, and a Button also needs
            // its renderer shown. The tap aims at the object itself rather than a point, so
            // overlapping colliders do not decide the target.
            case "tap" when a.Length == 1:
                var go = Find(a[0]);
                if (go == null) return "no live object " + a[0];
                if (go.GetComponent<Collider>() == null || !go.GetComponent<Collider>().enabled) return a[0] + " has no enabled collider";
                if (go.GetComponent<Button>() != null && !go.GetComponent<Renderer>().enabled) return a[0] + " is hidden";
                Engine.Tap(go);
                break;
            case "tap":
                // X and Y are offsets from the screen centre in the game's reference units, with y
                // growing downward as in GUI space. s scales them to pixels and GuiToScreen flips
                // y, so a position printed on an L line can be tapped as it stands.
                float s = UnityEngine.Screen.width / Game.ORIG_SCREEN_W;
                Engine.TapAt(Engine.GuiToScreen(UnityEngine.Screen.width / 2f + F(a[0]) * s, UnityEngine.Screen.height / 2f + F(a[1]) * s));
                break;
            case "tile":
                Engine.TapAt(Tile(int.Parse(a[0]), int.Parse(a[1])));
                break;
            case "drag":
                // Presses at the first tile, then moves one tile at a time: first along the row to
                // the target column, then along the column, giving two frames to each step before
                // releasing. For example, drag 1 1 3 2 passes 2,1 then 3,1 then 3,2.
                int c = int.Parse(a[0]), r = int.Parse(a[1]), c2 = int.Parse(a[2]), r2 = int.Parse(a[3]);
                Engine.MousePixels = Tile(c, r);
                Engine.MouseDown = true;
                Engine.Frame();
                while (c != c2 || r != r2)
                {
                    if (c != c2) c += Math.Sign(c2 - c); else r += Math.Sign(r2 - r);
                    Engine.MousePixels = Tile(c, r);
                    Engine.Frame(); Engine.Frame();
                }
                Engine.MouseDown = false;
                break;
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(a[0], true));
                break;
            case "type":
                // Everything after "type " in the trimmed line, inner spaces kept; a bare `type`
                // sets an empty string.
                Engine.TypedText = line.Length > 5 ? line.Substring(5) : "";
                break;
            case "wait":
                Engine.Run(F(a[0]));
                return null;
            case "screen":
                return null;
            case "quit":
                return "quit";
            default:
                return "unknown command: " + line + " (tap NAME | tap X Y | tile C R | drag C1 R1 C2 R2 | key NAME | type TEXT | wait S | screen | quit)";
        }
        Engine.Frame();
        Engine.Run(0.1f);
        return null;
    }

    static float F(string s) => float.Parse(s, IC);

    /// <summary>Screen point of level tile column c, row r from the top (1-based), as LoadLevelFromString places tiles.</summary>
    static Vector3 Tile(int c, int r) => Engine.WorldToScreen(new Vector3(-10 + (c - 1) * 4, 14 - (r - 1) * 4, 0));

    static GameObject Find(string name)
    {
        // Every live object has a Transform, so this lists them all. An exact name match wins over
        // a case-insensitive one, and among equal names the first found is used.
        var all = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToList();
        return all.FirstOrDefault(g => g.name == name) ?? all.FirstOrDefault(g => string.Equals(g.name, name, StringComparison.OrdinalIgnoreCase));
    }

    static object G(string name) => typeof(Game).GetField(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);

    static readonly Dictionary<int, string> Modes = new Dictionary<int, string> {
        { 0, "START" }, { 1, "EDITOR" }, { 2, "PREVIEW" }, { 3, "GAME" }, { 4, "FINISHED" }, { 5, "PAUSE" }, { 6, "PREGAME" },
        { 11, "MENU" }, { 12, "PACK_SELECT" }, { 13, "LEVEL_SELECT" }, { 14, "ACHIEVS" }, { 15, "PACK_SEARCH" } };
    static readonly string[] Dirs = { "-", "R", "D", "L", "U" };

    /// <summary>Prints the screen; false once the game asked to quit.</summary>
    static bool Screen(TextWriter o)
    {
        var sb = new StringBuilder();
        // On the console the URL is not repeated, because Application.OpenURL already wrote its
        // own OPEN URL line there.
        foreach (string u in Engine.OpenedUrls.Skip(urlsShown)) if (!ReferenceEquals(o, Console.Out)) sb.AppendLine("OPEN URL " + u);
        urlsShown = Engine.OpenedUrls.Count;
        // At most five distinct new exceptions are printed, first line each, yet the counter then
        // moves past all new ones, so the rest never show.
        foreach (string e in Engine.Errors.Skip(errorsShown).Distinct().Take(5)) sb.AppendLine("EXCEPTION " + e.Split('\n')[0].Trim());
        errorsShown = Engine.Errors.Count;
        if (Engine.QuitRequested) { o.Write(sb.Append("QUIT\n")); return false; }

        Modes.TryGetValue(Game.MODE, out string mname);
        sb.Append(string.Format(IC, "MODE {0} {1}\nSTATE t={2:0.00} setting={3} moding={4:0.##} pausing={5:0.##} music={6}{7} sound={8}\n",
            Game.MODE, mname, Time.time, Game.ModeSetting, Game.moding, Game.pausing, Game.SETTING_Music ? "on" : "off",
            Game.audioMenu != null && Game.audioMenu.isPlaying ? ",playing" : "", Game.SETTING_Sound ? "on" : "off"));
        var view = Camera.main;
        float half = view.orthographicSize, cx = view.transform.position.x;
        // Names each object once. It must carry a Control or Button and have an enabled collider.
        // Its renderer must be enabled unless it has none or carries a Control. It must lie within
        // half the view height of the camera's x and within half+1 of world y 0.
        var taps = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(m => m is Control || m is Button).Select(m => m.gameObject)
            .Where(g => g.GetComponent<Collider>().enabled && (g.GetComponent<Renderer>() == null || g.GetComponent<Renderer>().enabled || g.GetComponent<Control>() != null)
                && Math.Abs(g.transform.position.x - cx) < half && Math.Abs(g.transform.position.y) < half + 1)
            .Select(g => g.name).Distinct();
        sb.Append("TAP ").AppendLine(string.Join(" ", taps));

        float s = UnityEngine.Screen.width / Game.ORIG_SCREEN_W;
        // Applies the GUI matrix's scale and offset to each label's corner, then takes it relative
        // to the screen centre and divides by s, giving the same units as `tap X Y`.
        var labels = Engine.Drawn.Where(d => (d.Kind == "Label" || d.Kind == "TextArea") && !string.IsNullOrWhiteSpace(d.Text))
            .Select(d => (x: (d.Matrix.m00 * d.Rect.x + d.Matrix.m03 - UnityEngine.Screen.width / 2f) / s,
                          y: (d.Matrix.m11 * d.Rect.y + d.Matrix.m13 - UnityEngine.Screen.height / 2f) / s, t: Flat(d.Text), k: d.Kind)).ToList();
        // A label is dropped when a later one has the same text within 7 units on both axes, so
        // only the last drawn copy prints.
        for (int i = 0; i < labels.Count; i++)   // skip the shadow copies drawn a few units before the same text
            if (!labels.Skip(i + 1).Any(l => l.t == labels[i].t && Math.Abs(l.x - labels[i].x) <= 7 && Math.Abs(l.y - labels[i].y) <= 7))
                sb.Append(string.Format(IC, "{0} {1:0},{2:0} {3}\n", labels[i].k == "Label" ? "L" : "TEXTAREA", labels[i].x, labels[i].y, labels[i].t));

        if ((bool)G("DIALOG"))
        {
            string cap = (string)G("DialogCaption"), txt = (string)G("DialogText");
            // Caption and text are read from labels drawn at fixed spots, within 0.5 units. Where
            // none is found, the default tuple's text is null and the Game fields print instead.
            var lc = labels.LastOrDefault(l => Near(l.x, -360) && Near(l.y, -200)); var lt = labels.LastOrDefault(l => Near(l.x, -320) && Near(l.y, -115));
            sb.Append("DIALOG ").Append(G("DialogType")).Append(' ')
              .Append(string.Join(" ", new[] { "Yes", "No", "OK" }.Where(b => ((GameObject)G("Dialog" + b)).GetComponent<Renderer>().enabled)))
              .Append(" | ").Append(lc.t ?? cap).Append(" | ").AppendLine(lt.t ?? Flat(txt));
        }
        foreach (string f in new[] { "NAMEFORM", "SEARCHFORM", "RATINGFORM", "INBOX" }) if ((bool)G(f)) sb.AppendLine("FORM " + f);

        if (Game.MODE >= 1 && Game.MODE <= 6) Board(sb);
        o.Write(sb.ToString());
        o.Flush();
        return true;
    }

    static bool Near(float a, float b) => Math.Abs(a - b) < 0.5f;

    static string Flat(string t) => (t ?? "").Replace("\r", "").Replace("\n", " / ").Trim();

    /// <summary>Level rows from the top: tile[/object] codes of the level data, then the live field values; bugs, spheres, finishes.</summary>
    static void Board(StringBuilder sb)
    {
        // ed is indexed column, row from the top, layer; BOARD is indexed column, row from the
        // bottom, hence h - r for the same row.
        var ed = (byte[,,])G("levelEditor");
        var field = (int[,])G("BOARD");
        int w = Game.BOARD_W, h = Game.BOARD_H;
        for (int r = 1; r <= h; r++)
        {
            sb.Append("ROW ").Append(r).Append(':');
            // Each cell prints its layer-0 code, then /layer1 when that is nonzero, and .layer2
            // only after a /layer1. For example: 3/5.2, or just 3 when layer 1 is zero.
            for (int c = 0; c < w; c++) sb.Append(' ').Append(ed[c, r - 1, 0]).Append(ed[c, r - 1, 1] != 0 ? "/" + ed[c, r - 1, 1] + (ed[c, r - 1, 2] != 0 ? "." + ed[c, r - 1, 2] : "") : "");
            sb.Append(" |");
            for (int c = 0; c < w; c++) sb.Append(' ').Append(field[c, h - r]);
            sb.Append('\n');
        }
        foreach (var b in GameObject.FindGameObjectsWithTag("Bug").Select(g => g.GetComponent<Bug>()))
            sb.Append(string.Format(IC, "BUG {0} dir={1} move={2}{3}{4}\n", Pos(b.transform), Dirs[Math.Clamp(b.Dir, 0, 4)], b.Move,
                b.StartDelay > 0 ? string.Format(IC, " delay={0:0.##}", b.StartDelay) : "", b.Small ? " small" : ""));
        foreach (var g in GameObject.FindGameObjectsWithTag("Sphere")) sb.Append("SPHERE ").AppendLine(Pos(g.transform));
        foreach (var g in GameObject.FindGameObjectsWithTag("Finish")) sb.Append("FINISH ").Append(Pos(g.transform)).Append(" filled=").AppendLine(g.GetComponent<Finish>().Filled.ToString());
        if (Game.MODE == Game.MODE_EDITOR && Game.TileSelectedX >= 0) sb.Append("SELECTED ").Append(Game.TileSelectedX + 1).Append(',').Append(Game.TileSelectedY + 1).Append(" layer ").Append(Game.TileSelectedL).Append('\n');
    }

    /// <summary>Column,row (1-based, from the top) of a world position; one decimal while between tiles.</summary>
    static string Pos(Transform t) => string.Format(IC, "{0:0.#},{1:0.#}", (t.position.x + 10) / 4 + 1, (14 - t.position.y) / 4 + 1);
}
