/*
 * Decides when game state is saved and loaded. lastSave and lastLoad are GameManager.time
 * readings, and 0 means none has happened yet. saveData always writes the first save and any save
 * with canWait false; other saves need more than 10 seconds since the last one. Each save goes to
 * FirebaseManager and to a JSON file that loadOfflineData reads back.
 */
using System;
using System.IO;
using UnityEngine;

public static class SavingManager
{
    public static bool dataLoaded = false;
    public static float lastSave = 0;
    public static float lastLoad = 0;
    public static void saveData(GameManager gameManager, FirebaseManager firebaseManager,bool canWait)
    {

        if ( lastSave == 0)
        {
            save_data(gameManager, firebaseManager);
        }else

        if ((lastSave < GameManager.time &&  GameManager.time - lastSave  > 10) || canWait == false)
        {
            save_data(gameManager, firebaseManager);
        }else
        return ;


    }

    private static void save_data(GameManager gameManager, FirebaseManager firebaseManager)  {
            // The stamp is taken before the write, so a failing write still counts as a save for
            // throttling.
            lastSave = GameManager.time;

            GameData data = new GameData(gameManager);

            firebaseManager.saveData(data);

            File.WriteAllText(Application.persistentDataPath + "/data.bin", JsonUtility.ToJson(data));

    }
    /// <summary>
    /// At a clock of 0 it always asks Firebase. Later it asks only if the clock has moved past the
    /// last load and a save came after that load, or no save has happened.
    /// </summary>
    public static void loadData(GameManager gameManager, FirebaseManager firebaseManager)
    {
    if(GameManager.time == 0)
    {
    firebaseManager.loadData();

    }else if(lastLoad < GameManager.time ) {

    if (lastLoad < lastSave || lastSave == 0) {

    firebaseManager.loadData();
    } 

    } 

    }

    /// <summary>
    /// Returns null when the file is missing, empty, or rejected by JsonUtility with an
    /// ArgumentException.
    /// </summary>
    public static GameData loadOfflineData(GameManager gameManager)
    {
        string path = Application.persistentDataPath + "/data.bin";
        if (File.Exists(path))
        {
            string json = File.ReadAllText(path);

            if (json.Length > 0)
            {
                try
                {
                    return JsonUtility.FromJson<GameData>(json);
                }
                catch (ArgumentException)
                {
                    return null;
                }
            }

        }
        return null;
    }
}
