// The start program's scene: builds in code the objects the game's scripts refer to (what the Unity scene
// and prefabs held). Positions the code never sets are a plausible layout chosen here; GUI-drawn parts
// (dialog buttons, forms) sit where GameGUI draws them (design units converted with D()).
using System;
using UnityEngine;

public static class Scene
{
    const int On = 1, Off = 2;
    static Game game;

    /// <summary>GameGUI design units per world unit outside the editor (camera half height SCREEN_RATIO*13.7 = 800 design units).</summary>
    public static float K => Screen.height / 2f / (Screen.height / (float)Screen.width * 13.7f) / (Screen.width / Game.ORIG_SCREEN_W);

    public static Game Build()
    {
        // The project's script execution order: the scarabs update last, so they read the marks (-99) that the stone
        // balls put on their tiles in the same frame, after Game has aged the board's marks.
        Engine.ExecutionOrder[typeof(Bug)] = 1;
        var cam = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        cam.orthographicSize = Screen.height / (float)Screen.width * 13.7f;
        var board = Go("board", 0, 0, 98, 30, 40, On, 0);
        Go("TouchControl", 0, 0, 0, 1, 1, 0, 0, typeof(TouchControl)).GetComponent<TouchControl>().board = board;

        var g = new GameObject("Game");
        for (int i = 0; i < 11; i++) g.AddComponent<AudioSource>();
        game = g.AddComponent<Game>();

        Ref("Board", board);
        Ref("LevelGroup", new GameObject("levelGroup"));
        foreach (var f in typeof(Game).GetFields())
            if (f.FieldType == typeof(GUISkin)) f.SetValue(game, new GUISkin { name = f.Name.Substring(3) });
            else if (f.FieldType == typeof(Texture)) f.SetValue(game, new Texture2D { name = f.Name.Substring(3) });
            else if (f.FieldType == typeof(Material)) f.SetValue(game, new Material { name = f.Name.Substring(3) });

        // backgrounds and decoration (renderers only)
        Ref("BoardTop", Go("boardTop", 0, 14, 97, 30, 6, On, 0));
        Ref("BoardBottom", Go("boardBottom", 0, -14, 97, 30, 6, On, 0));
        Ref("MenuTop", Go("menuTop", 0, 12, 96, 30, 12, On, 0));
        Ref("MenuBottom", Go("menuBottom", 0, -12, 96, 30, 12, On, 0));
        Ref("PanelTop", Go("panelTop", 0, 25.14038f, 12, 30, 20, On, 0));
        Ref("PanelBottom", Go("panelBottom", 0, -26.94642f, 12, 30, 20, On, 0));
        Ref("BlackLayer", Go("blackLayer", 32, 0, 35, 40, 40, On, 0));
        Ref("Selection", Go("selection", 40, 0, 34, 4, 4, On, 0));
        Ref("TitleBack", Go("TitleBack", 0, 20, 4, 26, 4, Off, 0));
        Ref("GameFalcons", Go("GameFalcons", 0, -14, 4, 6, 2, Off, 0));
        Ref("MiriRex", Go("MiriRex", 0, -20, 90, 6, 6, On, 0));
        Ref("WWWLoading", Go("WWWLoading", 0, 0, 1, 3, 3, Off, 0));
        Ref("Hand", Go("Hand", 0, -20, 1, 4, 4, Off, 0));
        Ref("HandTouch", Go("HandTouch", 0, -20, 1, 2, 2, Off, 0));
        Ref("Achiev", Go("Achiev", 0, -20, 2, 24, 6, Off, 0));
        for (int i = 1; i <= 3; i++)
        {
            Ref("Star" + i, Go("Star" + i, -12 + 6 * i, i == 2 ? 7 : 6, 3, 4.5f, 4.5f, Off, 0, typeof(AudioSource)));
            Ref("Star" + i + "Active", Go("Star" + i + "Active", -12 + 6 * i, i == 2 ? 7 : 6, 2.9f, 4.5f, 4.5f, Off, 0));
        }
        Ref("PanelParticles", Go("panelParticles", 0, 0, 9, 30, 2, On, 0, typeof(ParticleSystem)).particleSystem);
        // Game.Update switches this collider with the circle's plants; it sits behind everything tappable.
        Ref("PlayitoParticles", Go("PlayitoParticles", 0, 1.741379f, 60, 6, 6, Off, Off, typeof(ParticleSystem)).particleSystem);
        Ref("CircleParticles", Go("circleParticles", 0, 4.24f, 11, 1, 1, Off, 0, typeof(ParticleSystem), typeof(CircleParticles)).particleSystem);
        // the hier numbers that fade in and out on the pack and level select screens (0..7 and 10..17)
        for (int n = 0; n < 18; n++)
            if (n < 8 || n > 9) Go("Hier" + n, -9.1f + n % 8 * 2.6f, n < 8 ? 16.5f : -16.5f, 90, 2, 2, Off, 0, typeof(Hier)).GetComponent<Hier>().number = n;
        Go("FPSCounter", 0, 0, 0, 1, 1, 0, 0, typeof(FPSCounter));

        // the PLAY circle: menu centre (y 1.741379), pack select top edge (18.10754), level select/search (15.7808)
        Ref("PanelCircle", Go("panelCircle", 0, 18.10754f, 10, 6, 6, On, On, typeof(Control)));

        // menu and mode buttons (the game sets their y; x here); hidden ones move to x+40 (Button.Update)
        Btn("ButtonMusic", -5.5f, -7.584473f, 8, 3);
        Btn("ButtonSound", 5.5f, -7.584473f, 8, 3);
        Btn("ButtonAchievs", 0, -6.032707f, 29, 4);
        Btn("ButtonStats", -9, -9.3f, 8, 3);
        Btn("ButtonTopchart", 9, -9.3f, 8, 3);
        Btn("ButtonLeft", -7, -14.1f, 8, 3);
        Btn("ButtonRight", 7, -14.1f, 8, 3);
        Btn("ButtonBackMenu", -7, -34.624783f, 8, 4);
        Btn("ButtonReload", 7, -34.624783f, 8, 4);
        Btn("ButtonPackname", 6.5f, 12.6f, 8, 3);
        // editor (camera at x 1, half height 19.3): top bar, a bottom bar for the selected tile, sub menus over the black layer
        string[] top = { "ButtonPlay", "ButtonExit", "ButtonSelect", "ButtonFloor", "ButtonActive", "ButtonBugs", "ButtonScene" };
        string[] bottom = { "ButtonUndo", "ButtonRedo", "ButtonDelete", "ButtonRotate", "ButtonBlock", "ButtonSize", "ButtonAutorun" };
        string[][] subs = {
            new[] { "ButtonActiveFinish", "ButtonActiveGate", "ButtonActiveTurn", "ButtonActiveRuins", "ButtonActiveDiamond", "ButtonActiveHole", "ButtonActiveBall" },
            new[] { "ButtonBug1", "ButtonBug2", "ButtonBug3" }, new[] { "ButtonSceneWall", "ButtonScenePalm", "ButtonSceneVase" } };
        for (int i = 0; i < 7; i++)
        {
            Btn(top[i], -11.46214f + 4.2f * i, 17.25929f, 5, 4);
            Btn(bottom[i], -11.46214f + 4.2f * i, -17.25929f, 5, 4);
        }
        foreach (var row in subs)
            for (int i = 0; i < row.Length; i++) Btn(row[i], -11.46214f + 4.2f * i, 2, 5, 4);
        // the editor's 6x8 tiles: X column, Y row from the top as levelEditor counts them (0-based), at the selection
        // marker's positions (SetButtons), parked at x+40 outside the editor (Select.Update); in front of the
        // PLAY circle, which stays at the top (y 15.78) in the editor, behind the editor's buttons (z 5)
        for (int y = 0; y < 8; y++)
            for (int x = 0; x < 6; x++)
            {
                var s = Go("Select" + x + "_" + y, 30 + x * 4, 14 - y * 4, 9, 4, 4, 0, On, typeof(Select)).GetComponent<Select>();
                s.X = x; s.Y = y;
            }

        // menu: inbox icon (GameGUI switches it) and its web link, live in the menu only
        Ref("Inbox", Go("Inbox", 8.5f, 14.5f, 5, 3, 3, Off, Off, typeof(Control)));
        Ref("InboxLink", D("InboxLink", -500, 530, 1000, 60, 5, On, On, typeof(Control), typeof(Visiblator)));
        Vis("InboxLink", "11", true);

        // pack select: tab switch (live in pack select only), five slots (rows at y 8, 4, 0, -4, -8 as the fireworks), their parts
        Ref("PackSelect", Go("PackSelect", 0, 12.3f, 15, 14, 2.5f, On, On, typeof(Control), typeof(Visiblator)));
        Vis("PackSelect", "12", true);
        for (int i = 1; i <= 5; i++)
        {
            float y = 12 - 4 * i;
            Ref("Pack" + i, Go("Pack" + i, 0, y, 20, 22, 3.8f, Off, Off, typeof(Control)));
            Ref("Pack" + i + "sub", Go("Pack" + i + "sub", 0, y - 0.256276f, 21, 22, 1.5f, Off, 0));
            Ref("Pack" + i + "status", Go("Pack" + i + "status", -9, y, 19, 2, 2, Off, 0));
            Ref("PackPublish" + i, Go("PackPublish" + i, 9, y, 15, 3, 3, Off, Off, typeof(Control)));
            Ref("PackDelete" + i, Go("PackDelete" + i, 9, y, 15, 3, 3, Off, Off, typeof(Control)));
            // pack search result rows (GameGUI: y -410+180i .. -340+180i)
            Ref("PackDownload" + i, Go("PackDownload" + i, 9, (375 - 180 * (i - 1)) / K, 15, 3, 3, Off, Off, typeof(Control)));
        }
        Ref("PackName", Go("PackName", 0, 12.6f, 14, 13, 2.5f, Off, Off));
        Ref("SearchBar", Go("SearchBar", -2, 12.5f, 14, 10, 2.5f, Off, Off, typeof(Control)));
        Ref("SearchRating", Go("SearchRating", 6, 12.5f, 14, 2.5f, 2.5f, Off, Off, typeof(Control)));
        Ref("SearchDownloads", Go("SearchDownloads", 9.5f, 12.5f, 14, 2.5f, 2.5f, Off, Off, typeof(Control)));
        // achievements / level select / search backdrop: live in modes 13-15 (no code enables these renderers);
        // the back part carries the level grid's Control (ModeSetting 7 spreads it over the grid: x +-11, y +-12.5)
        Ref("AchievsTop", Go("AchievsTop", 0, -11.02951f, 30, 24, 3, Off, 0, typeof(Visiblator)));
        Vis("AchievsTop", "13,14,15", false);
        Ref("AchievsBottom", Go("AchievsBottom", 0, -11.02951f, 30, 24, 3, Off, 0, typeof(Visiblator)));
        Vis("AchievsBottom", "13,14,15", false);
        Ref("AchievsBack", Go("AchievsBack", 0, -11.02951f, 40, 22, 0, Off, Off, typeof(Control), typeof(Visiblator)));
        Vis("AchievsBack", "13,14,15", true);

        // dialog and forms, where GameGUI draws them
        Ref("DialogBlock", Go("DialogBlock", 0, 0, 3, 40, 40, Off, Off));
        Ref("DialogBack", D("DialogBack", -385, -245, 770, 350, 2.5f, Off, Off));
        Ref("DialogYes", D("DialogYes", -230, -5, 155, 155, 2, Off, Off, typeof(Control), typeof(AudioSource)));
        Ref("DialogOK", D("DialogOK", -77.5f, -5, 155, 155, 2, Off, Off, typeof(Control)));
        Ref("DialogNo", D("DialogNo", 75, -5, 155, 155, 2, Off, Off, typeof(Control)));
        int[] fx = { -384, -189, 34, 229 };
        string[] forms = { "Form1L", "Form1R", "Form2L", "Form2R" };
        for (int i = 0; i < 4; i++) Ref(forms[i], D(forms[i], fx[i], -210, 155, 155, 2, Off, Off, typeof(Control)));
        for (int i = 0; i < 10; i++) Ref("SForm" + i, D("SForm" + i, -384 + 154 * (i % 5), -400 + 154 * (i / 5), 155, 155, 2, Off, Off, typeof(Control)));
        Ref("SFormBack", D("SFormBack", -384, -92, 155, 155, 2, Off, Off, typeof(Control)));
        Ref("SFormDash", D("SFormDash", 232, -92, 155, 155, 2, Off, Off, typeof(Control)));

        // prefabs (Engine.MakePrefab: not live; Instantiate makes live clones)
        string[] nums = { "1", "2", "3", "4", "5", "6", "7", "8" };
        foreach (string n in nums)
        {
            Prefab("Floor" + n, "Floor", 4.38f, 0, typeof(Floor));
            Prefab("Wall" + n, "Wall", 4.38f, 0, typeof(Wall));
            Prefab("Amphora" + n, "Amphora", 4, 0, typeof(Plant));
        }
        for (int i = 1; i <= 4; i++)
        {
            Prefab("Grass" + i, "Floor", 4.38f, 0, typeof(Floor));
            Prefab("Palm" + i, "Plant" + i, 4, 0, typeof(Plant));
            Prefab("Switch" + i, "Switch", 4, 1, typeof(Switch), typeof(BoxCollider)).GetComponent<Switch>().Dir = i;
        }
        Prefab("Gate", "ObstacleFloor", 4.38f, 2, typeof(Gate), typeof(BoxCollider));
        Prefab("GateFree", "ObstacleFloor", 4.38f, 2, typeof(Gate), typeof(BoxCollider)).GetComponent<Gate>().Blocking = false;
        Prefab("Hole", "ObstacleFloor", 4.38f, 0, typeof(Hole));
        Prefab("Decay", "Decay", 4.38f, 2, typeof(Decay), typeof(ParticleSystem), typeof(BoxCollider));
        Prefab("Finish", "Finish", 4.38f, 1, typeof(Finish), typeof(ParticleSystem));
        Prefab("Diamond", "Diamond", 4, 0, typeof(Diamond));
        for (int t = 1; t <= 3; t++)
            foreach (bool small in new[] { false, true })
            {
                var bug = Prefab("Bug" + t + (small ? "S" : ""), "Bug", small ? 2.75f : 3.5f, 6,
                    typeof(Bug), typeof(Anim), typeof(ParticleSystem), typeof(BoxCollider)).GetComponent<Bug>();
                bug.Type = t; bug.Small = small; bug.Dir = 0;   // no heading until the first Update takes LastDir
            }
        var sphere = Prefab("Sphere", "Sphere", 1, 2, typeof(Sphere)).GetComponent<Sphere>();
        sphere.ball = Child(sphere.transform, "ball", 4);
        sphere.shadow = Child(sphere.transform, "shadow", 4.4f);
        Prefab("Zzz", "Untagged", 2, 0);
        Prefab("Fireworks", "Untagged", 10, 1);

        foreach (var f in typeof(Game).GetFields())
            if (f.Name.StartsWith("ref") && f.GetValue(game) == null) throw new InvalidOperationException("scene lacks " + f.Name);
        return game;
    }

    static void Ref(string name, UnityEngine.Object v) => typeof(Game).GetField("ref" + name).SetValue(game, v);

    /// <summary>An object with a renderer / box collider (0 none, On, Off = disabled) and the given components.</summary>
    static GameObject Go(string name, float x, float y, float z, float sx, float sy, int rend, int col, params Type[] comps)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        go.transform.localScale = new Vector3(sx, sy, 1);
        if (rend > 0) go.AddComponent<MeshRenderer>().enabled = rend == On;
        if (col > 0) go.AddComponent<BoxCollider>().enabled = col == On;
        foreach (Type t in comps) go.AddComponent(t);
        return go;
    }

    /// <summary>An object over a GameGUI rect (design units: origin at the screen centre, y down).</summary>
    static GameObject D(string name, float x, float y, float w, float h, float z, int rend, int col, params Type[] comps) =>
        Go(name, (x + w / 2) / K, -(y + h / 2) / K, z, w / K, h / K, rend, col, comps);

    static void Btn(string name, float x, float y, float z, float s)
    {
        var b = Go(name, x, y, z, s, s, On, On, typeof(AudioSource), typeof(Button)).GetComponent<Button>();
        b.colCount = 8; b.rowCount = 8;
        if (typeof(Game).GetField("ref" + name) != null) Ref(name, b.gameObject);
    }

    static void Vis(string name, string modes, bool useCollider)
    {
        var v = GameObject.Find(name).GetComponent<Visiblator>();
        v.VisibleInModes = modes;
        v.UseCollider = useCollider;
    }

    static GameObject Prefab(string name, string tag, float scale, int audios, params Type[] comps)
    {
        var go = Go(name, 0, 0, 0, scale, scale, On, 0);
        go.tag = tag;
        for (int i = 0; i < audios; i++) go.AddComponent<AudioSource>();
        foreach (Type t in comps) go.AddComponent(t);
        Engine.MakePrefab(go);
        Ref(name, go);
        return go;
    }

    static GameObject Child(Transform parent, string name, float scale)
    {
        var c = Go(name, 0, 0, 0.1f, scale, scale, On, 0);
        c.transform.parent = parent;
        return c;
    }
}
