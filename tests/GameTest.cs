using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as a fresh process would: static state back to its initial values, a
/// clean PlayerPrefs file, and the scene built and loaded by the example's own code.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameScene Scene;
    protected string PrefsFile = Path.Combine(Path.GetTempPath(), "racing-" + Guid.NewGuid() + ".txt");
    protected StringWriter Output = new StringWriter();

    protected GameTest() { Restart(); }

    /// <summary>Quits and starts the game again, keeping the PlayerPrefs file.</summary>
    protected void Restart()
    {
        foreach (var assembly in new[] { typeof(UI_Manager).Assembly, typeof(Engine).Assembly })
            foreach (var type in assembly.GetTypes().Where(t => !t.Name.Contains('<') && !t.ContainsGenericParameters))
            {
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, null);
                if (type.TypeInitializer == null) continue;
                // Runs the static initializer again, as a new process would.
                var rerun = new DynamicMethod("Rerun", null, null, type.Module, true);
                var il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                ((Action)rerun.CreateDelegate(typeof(Action)))();
            }
        PlayerPrefs.FilePath = PrefsFile;
        Console.SetOut(Output);
        Scene = Host.Start();
    }

    protected void Do(params string[] lines)
    {
        foreach (var line in lines) Host.Execute(line, Output);
    }

    protected string Shown()
    {
        var text = new StringWriter();
        Host.Show(text);
        return text.ToString();
    }

    /// <summary>A component of the scene's object of that name, shown or not.</summary>
    protected static T Get<T>(string name) where T : class => Engine.AllObjects().First(g => g.name == name).GetComponent<T>();

    protected static GameObject Object(string name) => Engine.AllObjects().First(g => g.name == name);

    protected void Seed(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    /// <summary>From the home screen to the end of the race's countdown.</summary>
    protected void StartRace() => Do("Action_Start_Play_Button", "Action_Game_Play_Button", "wait 3.5");

    public void Dispose()
    {
        File.Delete(PrefsFile);
        Assert.Empty(Engine.Errors);
    }
}
