using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh load of the game (engine stand-in, store stand-in, Game, Host) in its own collectible load context,
/// started through the host: the opening screen is in Opening, Do runs host commands and returns what they print.
/// PlayerPrefs live in PrefsDir (a new temp folder, or the one given - to restart on the same prefs, open the
/// second session while the first is still undisposed).
/// </summary>
public sealed class GameSession : IDisposable
{
    static readonly string[] Own = { "UnityEngine", "Soomla", "Game", "Host" };
    const BindingFlags All = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
    readonly Context alc = new Context();
    readonly string oldDir = Environment.GetEnvironmentVariable("GAME_PREFS_DIR");
    readonly bool ownDir;
    readonly Type game, host;
    public string PrefsDir { get; }
    public string Opening { get; }

    public GameSession(string prefsDir = null)
    {
        ownDir = prefsDir == null;
        PrefsDir = prefsDir ?? Directory.CreateTempSubdirectory("game-prefs-").FullName;
        Environment.SetEnvironmentVariable("GAME_PREFS_DIR", PrefsDir);
        // The game's server address is never reached: without a test's own server, its calls go to a closed local port.
        if (Environment.GetEnvironmentVariable("HTTP_PROXY") == null) Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:9");
        host = alc.LoadFromAssemblyName(new AssemblyName("Host")).GetType("HostProgram");
        game = alc.LoadFromAssemblyName(new AssemblyName("Game")).GetType("Game");
        var w = new StringWriter();
        host.GetMethod("Start").Invoke(null, new object[] { w });
        Opening = w.ToString();
    }

    /// <summary>Runs host commands (one a line) and returns what they printed.</summary>
    public string Do(string commands)
    {
        var w = new StringWriter();
        foreach (string line in commands.Split('\n')) host.GetMethod("Execute").Invoke(null, new object[] { line, w });
        return w.ToString();
    }

    public object Get(string name) => Member(name) is FieldInfo f ? f.GetValue(null) : ((PropertyInfo)Member(name)).GetValue(null);
    public void Set(string name, object value)
    {
        if (Member(name) is FieldInfo f) f.SetValue(null, value); else ((PropertyInfo)Member(name)).SetValue(null, value);
    }
    public object Call(string method, params object[] args) =>
        Unwrap(() => game.GetMethods(All).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(null, args));

    /// <summary>As a finished store purchase: the store stand-in's test-only call, in this load.</summary>
    public void MarkBought(string itemId) =>
        Unwrap(() => Asm("Soomla").GetType("com.soomla.unity.TestStore").GetMethod("MarkBought").Invoke(null, new object[] { itemId }));

    /// <summary>Exceptions the engine caught in game callbacks.</summary>
    public IReadOnlyList<string> Errors => (List<string>)Asm("UnityEngine").GetType("UnityEngine.Engine").GetField("Errors").GetValue(null);

    MemberInfo Member(string name) => (MemberInfo)game.GetField(name, All) ?? game.GetProperty(name, All) ?? throw new MissingMemberException("Game", name);
    public Assembly Asm(string name) => alc.Assemblies.First(a => a.GetName().Name == name);
    static object Unwrap(Func<object> f)
    {
        try { return f(); } catch (TargetInvocationException e) { throw e.InnerException; }
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_PREFS_DIR", oldDir);
        alc.Unload();
        if (ownDir) try { Directory.Delete(PrefsDir, true); } catch (IOException) { }
    }

    sealed class Context : AssemblyLoadContext
    {
        public Context() : base(isCollectible: true) { }
        protected override Assembly Load(AssemblyName name) =>
            Own.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
    }
}
