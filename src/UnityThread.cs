using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One object for the whole run that runs actions queued from any thread (cloud and ad callbacks)
/// in its Update, in order, on the game's thread.
/// </summary>
public class UnityThread : MonoBehaviour
{
    private static UnityThread instance;
    private static List<Action> actionQueue = new List<Action>();

    public static void initUnityThread()
    {
        if (instance != null)
        {
            return;
        }
        GameObject obj = new GameObject("UnityThread");
        DontDestroyOnLoad(obj);
        instance = obj.AddComponent<UnityThread>();
    }

    public static void executeInUpdate(Action action)
    {
        lock (actionQueue)
        {
            actionQueue.Add(action);
        }
    }

    void Update()
    {
        List<Action> actions;
        lock (actionQueue)
        {
            actions = new List<Action>(actionQueue);
            actionQueue.Clear();
        }
        foreach (Action action in actions)
        {
            action();
        }
    }
}
