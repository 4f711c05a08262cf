using System.IO;
using UnityEngine;
using Xunit;

public class SavingTests : GameTest
{
    [Fact]
    public void SaveThrottleCountsTenSecondsOfPlay()
    {
        Program.Start();
        GameManager gameManager = Get<GameManager>();
        FirebaseManager firebaseManager = Get<FirebaseManager>();
        GameManager.time = 30;
        SavingManager.saveData(gameManager, firebaseManager, true);
        Assert.Equal(30, Saved().lastSave);
        GameManager.time = 38;
        SavingManager.saveData(gameManager, firebaseManager, true);
        Assert.Equal(30, Saved().lastSave);
        GameManager.time = 41;
        SavingManager.saveData(gameManager, firebaseManager, true);
        Assert.Equal(41, Saved().lastSave);
        GameManager.time = 42;
        SavingManager.saveData(gameManager, firebaseManager, false);
        Assert.Equal(42, Saved().lastSave);
    }

    [Fact]
    public void LocalFileLoadsAfterFiveSecondsWithNothingLoaded()
    {
        Program.Start();
        Do("wait 0.1");
        File.WriteAllText(dataFile, "{\"coins\":444,\"unlockedWeapon\":[true,false,false,false,false]}");
        Do("wait 3");
        Assert.Equal(100, GameManager.coins);
        Do("wait 3");
        Assert.Equal(444, GameManager.coins);
    }
}

namespace io.fabric.unity.android
{
    /// <summary>
    /// The Android side's answer: the kits to start. Kit types are looked up in the game's own
    /// assembly, so a game class with a static start method stands for a kit; one kit's type is
    /// missing, another's method.
    /// </summary>
    public static class FabricInitializer
    {
        public static string JNI_InitializeFabric() { return "UnityThread.initUnityThread,No.Such.Kit.Init,GameManager.NoSuchInit"; }
    }
}

public class FabricTests : GameTest
{
    [Fact]
    public void InitializeStartsEachKitAndSkipsMissingOnes()
    {
        Fabric.Runtime.Fabric.Initialize();
        Assert.NotNull(GameObject.Find("UnityThread"));
    }
}
