/*
 * Runs the menu scene. In scene 0, Start loads the offline save and hands it to GameManager. It
 * then reads the resulting mixer values back into the sound sliders and the mute toggle, and shows
 * the resume button only when a wave is in progress. reload repeats that UI sync and is called
 * from GameManager.setLoadedData. resumeGame and newGame set the score statics before scene 1
 * loads through the loading screen. soundDone saves without throttling.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement   ;
public class MainSceneManager : MonoBehaviour
{
    public GameObject SoundUI;
    public GameManager gameManager;
    
    public Slider playerSoundSlider, weaponSoundSlider, bgSoundSlider , enemiesSoundSlider;
    public Toggle muteAllToggle;
    public GameObject resumeButton;

    /// <summary>
    /// Values last read from the mixer; a parameter that cannot be read is recorded as 0.
    /// </summary>
    public float muteAll, playerSound, weaponSound, enemySound, backgroundSound;

    // Use this for initialization
    void Start()
    {
      if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            // Keeps the screen from dimming while the game runs.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            gameManager = FindObjectOfType<GameManager>();

            // loadOfflineData returns null when there is no usable file, and setLoadedData then
            // changes nothing. When data is applied, setLoadedData also calls reload, so the sync
            // below runs twice.
            gameManager.setLoadedData(SavingManager.loadOfflineData(gameManager));

            // GetFloat returns false when the mixer has no such exposed parameter; the out value
            // is then replaced with 0.
            if (!gameManager.mixLevels.masterMixer.GetFloat("Master", out muteAll))
            {
                muteAll = 0; 
            }
            if (!gameManager.mixLevels.masterMixer.GetFloat("PlayerSound", out playerSound))
            {
                playerSound = 0;
            }
            if (!gameManager.mixLevels.masterMixer.GetFloat("WeaponSound", out weaponSound))
            {
                weaponSound = 0;
            }
            if (!gameManager.mixLevels.masterMixer.GetFloat("EnemiesSound", out enemySound))
            {
                enemySound = 0;
            }
            if (!gameManager.mixLevels.masterMixer.GetFloat("BackgroundMusic", out backgroundSound))
            {
                backgroundSound = 0;
            }
           

            // The WithoutNotify setters fill the controls without firing their change listeners,
            // so filling them does not write back to the mixer or trigger a save.
            playerSoundSlider.SetValueWithoutNotify(playerSound);
            enemiesSoundSlider.SetValueWithoutNotify(enemySound);
            bgSoundSlider.SetValueWithoutNotify(backgroundSound);
            weaponSoundSlider.SetValueWithoutNotify(weaponSound);
            // The toggle shows muted only when Master is exactly -80f.
            muteAllToggle.SetIsOnWithoutNotify(muteAll == -80f);

            // A wave number of 0 means there is nothing to resume, so the button is hidden; the
            // null checks let a menu without the button work.
            if (EnemyManager.waveNumber == 0 && resumeButton != null) {
                resumeButton.SetActive(false);
            }
            else if (resumeButton != null)
            {
                resumeButton.SetActive(true);
            }
        }
    }

/// <summary>
/// Repeats Start's mixer read and UI sync without loading a save.
/// </summary>
public void reload()
{
      if (!gameManager.mixLevels.masterMixer.GetFloat("Master", out muteAll))
            {
                muteAll = 0; 
            }
            if (!gameManager.mixLevels.masterMixer.GetFloat("PlayerSound", out playerSound))
            {
                playerSound = 0;
            }
            if (!gameManager.mixLevels.masterMixer.GetFloat("WeaponSound", out weaponSound))
            {
                weaponSound = 0;
            }
            if (!gameManager.mixLevels.masterMixer.GetFloat("EnemiesSound", out enemySound))
            {
                enemySound = 0;
            }
            if (!gameManager.mixLevels.masterMixer.GetFloat("BackgroundMusic", out backgroundSound))
            {
                backgroundSound = 0;
            }
           

            playerSoundSlider.SetValueWithoutNotify(playerSound);
            enemiesSoundSlider.SetValueWithoutNotify(enemySound);
            bgSoundSlider.SetValueWithoutNotify(backgroundSound);
            weaponSoundSlider.SetValueWithoutNotify(weaponSound);
            muteAllToggle.SetIsOnWithoutNotify(muteAll == -80f);

            if (EnemyManager.waveNumber == 0 && resumeButton != null) {
                resumeButton.SetActive(false);
            }
            else if (resumeButton != null)
            {
                resumeButton.SetActive(true);
            }
}

    public void resumeGame()
    {
         // The score restarts from the saved wave score, so the resumed run continues from where
         // that wave began.
         ScoreManager.score = EnemyManager.waveScore;
        LO_LoadingScreen.prefabName = "TW3_Style";
        LO_LoadingScreen.LoadScene(1);
    }

    public void newGame()
    {
        // The counters are zeroed before the unthrottled save, so the stored data records the
        // reset rather than the old run.
        EnemyManager.waveScore = 0; 
        EnemyManager.waveNumber = 0; 
        ScoreManager.score = 0; 

        SavingManager.saveData(gameManager, FindObjectOfType<FirebaseManager>(), false); 

        LO_LoadingScreen.prefabName = "TW3_Style";
        LO_LoadingScreen.LoadScene(1);;
    }

    public void soundSetting()
    {
        SoundUI.SetActive(true);
    }

    public void soundDone()
    {
        SoundUI.SetActive(false);
        // canWait is false, so the new sound settings are always saved.
        SavingManager.saveData (gameManager, FindObjectOfType<FirebaseManager>(), false);
    }

    public void Quit()
    {
        Application.Quit();
    }


}
