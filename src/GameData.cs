/*
 * Captures a snapshot of progress and audio settings for saving. The constructor copies static
 * values from GameManager, ScoreManager, EnemyManager and SavingManager, the signed-in email, and
 * five AudioMixer volumes. The Serializable public fields let JsonUtility turn it into the JSON
 * that FirebaseManager stores and reads back.
 */
using UnityEngine;
using UnityEngine.Audio;

[System.Serializable]
public class GameData
{
    /// <summary>
    /// Empty when nobody is signed in. FirebaseManager.saveData compares it with the signed-in
    /// email before writing.
    /// </summary>
    public string email;
    public int coins, highScore, waveNumber, waveScore, currentWeapon;
    public bool[] unlockedWeapon;

    public bool firstRun;

    /// <summary>
    /// Read from exposed AudioMixer parameters, and set to 0 when a parameter cannot be read.
    /// </summary>
    public float muteAll, playerSound, weaponSound, enemySound, backgroundSound;
    //bring the time when the game is saved
    public float lastLoad, lastSave, gameTime;

    public GameData(GameManager  gameManager)
    {
        this.coins = GameManager.coins;
        this.highScore = ScoreManager.highScore;
        this.waveNumber = EnemyManager.waveNumber;
        this.waveScore = EnemyManager.waveScore;
        this.currentWeapon = GameManager.currentWeapon;
        // Cloned so later unlocks in GameManager do not alter this snapshot.
        this.unlockedWeapon = GameManager.unlockedWeapon.Clone() as bool[];
        this.lastLoad = SavingManager.lastLoad;
        // lastSave is what FirebaseManager.loadData compares to choose between the offline and
        // cloud copies.
        this.lastSave = SavingManager.lastSave;
        this.gameTime = GameManager.time;
        this.firstRun = gameManager.firstRun;

        if (FirebaseManager.user != null)
        {
            this.email = FirebaseManager.user.Email;
        }
        else
        {
            this.email = "";
        }


        try
        {
            // GetFloat returns false when the named parameter is not exposed on the mixer, and the
            // value is then set to 0.
            if (!gameManager.mixLevels.masterMixer.GetFloat("Master", out muteAll))
            {
                muteAll = 0;
            }
        }
        catch(System.Exception e)
        {
            Debug.Log(e.Message);
            muteAll = 0;
        }
        try
        {
            if (!gameManager.mixLevels.masterMixer.GetFloat("PlayerSound", out playerSound))
            {
                playerSound = 0;

            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
            muteAll = 0;
        }
        try
        {
            if (!gameManager.mixLevels.masterMixer.GetFloat("WeaponSound", out weaponSound))
            {
                weaponSound = 0;
            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
            muteAll = 0;
        }
        try
        {
            if (!gameManager.mixLevels.masterMixer.GetFloat("EnemiesSound", out enemySound))
            {
                enemySound = 0;

            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
            muteAll = 0;
        }
        try
        {
            if (!gameManager.mixLevels.masterMixer.GetFloat("BackgroundMusic", out backgroundSound))
            {
                backgroundSound = 0;

            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
            muteAll = 0;
        }
    }
}
