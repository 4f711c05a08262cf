using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh run of the game, started as example/ starts it, with its data in a new folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataFile;
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        // A new process would start with every static at its initial value.
        foreach (Type type in typeof(GameManager).Assembly.GetTypes().Concat(typeof(EngineHost).Assembly.GetTypes()))
        {
            if (type.Name.Contains('<') || type.ContainsGenericParameters || (type.Namespace ?? "").StartsWith("Fabric")) continue;
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (type.TypeInitializer == null) continue;
            var rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
            ILGenerator il = rerun.GetILGenerator();
            il.Emit(OpCodes.Call, type.TypeInitializer);
            il.Emit(OpCodes.Ret);
            rerun.Invoke(null, null);
        }
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        dataFile = Application.persistentDataPath + "/data.bin";
        Console.SetError(log);
    }

    public void Dispose() { Directory.Delete(Application.persistentDataPath, true); }

    protected static string Do(params string[] commands) { return string.Concat(commands.Select(Program.Execute)); }

    protected static T Find<T>(string name) where T : Component { return GameObject.Find(name)?.GetComponent<T>(); }

    protected static string TextOf(string name) { return Find<Text>(name).text; }

    protected static bool Shown(string name) { return GameObject.Find(name) != null; }

    protected static T Get<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    protected GameData Saved() { return JsonUtility.FromJson<GameData>(File.ReadAllText(dataFile)); }

    /// <summary>Writes a save as the game writes it, then starts at the menu.</summary>
    protected void StartWith(Action<GameData> set)
    {
        var data = (GameData)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(GameData));
        data.unlockedWeapon = new[] { true, false, false, false, false };
        set(data);
        File.WriteAllText(dataFile, JsonUtility.ToJson(data));
        Program.Start();
    }

    /// <summary>From the menu: a new game, its tutorial tapped through.</summary>
    protected static void PlayNewGame()
    {
        Do("tap NewGame", "touch", "wait 0.6", "touch", "wait 0.6", "touch", "wait 0.6", "touch", "wait 0.6");
    }
}
