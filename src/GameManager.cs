/*
 * Holds the session-wide game state and moves between scenes. Coins, the selected weapon, the
 * unlocked weapons, the run clock and the wave and score counters kept in other managers are
 * static, so they outlive scene loads. Update advances the clock that SavingManager uses to
 * throttle saves. RestartLevel and playerDead reset the UI and time scale and load a scene.
 * AddCoins shows a fading toast and saves. setLoadedData copies a loaded GameData into these
 * statics and into the audio mixer, then refreshes the menu when scene 0 is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;


public class GameManager : MonoBehaviour
{
public GameObject soundContainer, menuContainer, pauseUI, controlUI;
public UnityAdsManager adsManager;

    /// <summary>
    /// These statics belong to the type rather than to a GameManager instance, so their values
    /// carry over when a scene reloads.
    /// </summary>
    public static int   currentWeapon;
    public static int coins = 100;
    /// <summary>
    /// Five slots with only the first unlocked by default; setLoadedData replaces the array with a
    /// clone of the saved one.
    /// </summary>
    public static bool[] unlockedWeapon = {true, false, false, false, false};
    /// <summary>
    /// Seconds added in Update from the scaled Time.deltaTime, so the clock stops while
    /// Time.timeScale is 0; SavingManager compares it with lastSave and lastLoad.
    /// </summary>
    public static float time = 0;
    public bool isPaused;
    public bool firstRun;
    public  MixLevels mixLevels; 

    private MainSceneManager mainSceneManager;
    public Text txt;
    void Start()
    {
        mainSceneManager = FindObjectOfType<MainSceneManager>();
    }

    void Update()
    {
        time += Time.deltaTime;
    }
    /// <summary>
    /// Starts loading the scene and yields once per frame until the load reports done; nothing runs
    /// after the loop.
    /// </summary>
    IEnumerator LoadAsyncScene(int index)
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(index);
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }
    /// <summary>
    /// Wave and score statics are zeroed before scene 1 loads so the new level starts from nothing;
    /// the UI toggles and time scale of 1 undo a pause.
    /// </summary>
    public void RestartLevel()
    {
        EnemyManager.waveNumber= 0;
        EnemyManager.waveScore = 0;

        ScoreManager.score = 0;
        StartCoroutine (LoadAsyncScene (1));
        controlUI.SetActive (true);
        pauseUI.SetActive(false);
        soundContainer.SetActive(false);
        Time.timeScale = 1f;


    }
    public void playerDead()
    {
        // canWait is true here, so the save is skipped when the last save was 10 seconds or less
        // ago on the game clock.
        SavingManager.saveData (this, FindObjectOfType<FirebaseManager>(), true);
        if (adsManager != null)
        {
            adsManager.ShowAd();
        }
        // Scene 0 loads right after the ad is requested, and the time scale is reset so the menu
        // is not frozen.
        StartCoroutine(LoadAsyncScene(0));

        controlUI.SetActive(true);
        pauseUI.SetActive(false);
        soundContainer.SetActive(false);
        Time.timeScale = 1f;

    }
    public void Quit()
    {
        Application.Quit();
    }
    public void AddCoins(int amount)
    {
        // The body is handed to UnityThread.executeInUpdate rather than run at once; it adds the
        // coins, shows a three-second toast and saves with canWait false, so this save is never
        // throttled.
        UnityThread.executeInUpdate(() => 
        {

        coins += amount;
        showToast(amount+ " Coin Added..",3);
        SavingManager.saveData (this, FindObjectOfType<FirebaseManager>(), false);

        });
 
    }
    string toastText = "";
  void showToast(string text,int duration){
      toastText= "";
     StartCoroutine(showToastCOR(text,duration));
    }

    /// <summary>
    /// Keeps the text colour, fades in over 0.5 s, holds for duration seconds of scaled time and
    /// fades out over 0.5 s, so a duration of 3 shows the toast for about 4 seconds. It then hides
    /// the text and restores the colour.
    /// </summary>
    private IEnumerator showToastCOR(string text, int duration)
    {
        Color orginalColor = txt.color;

        txt.text = text;
        txt.enabled = true;

        //Fade in
        yield return fadeInAndOut(txt, true, 0.5f);

        //Wait for the duration
        float counter = 0;
        while (counter < duration)
        {
            counter += Time.deltaTime;
            yield return null;
        }

        //Fade out
        yield return fadeInAndOut(txt, false, 0.5f);

        txt.enabled = false;
        txt.color = orginalColor;
    }

    /// <summary>
    /// Steps the alpha from a to b over duration seconds, one step per frame; halfway, at counter
    /// 0.25 of 0.5, a fade-in gives alpha 0.5. Mathf.Lerp clamps its t, so an overshooting last
    /// frame still ends at b. RGB comes from Color.white, so the text is white while it fades.
    /// </summary>
    private IEnumerator fadeInAndOut(Text targetText, bool fadeIn, float duration)
    {
        //Set Values depending on if fadeIn or fadeOut
        float a, b;
        if (fadeIn)
        {
            a = 0f;
            b = 1f;
        }
        else
        {
            a = 1f;
            b = 0f;
        }

        Color currentColor = Color.white;
        float counter = 0f;

        while (counter < duration)
        {
            counter += Time.deltaTime;
            float alpha = Mathf.Lerp(a, b, counter / duration);

            targetText.color = new Color(currentColor.r, currentColor.g, currentColor.b, alpha);
            yield return null;
        }
    }
                
/// <summary>
/// A null argument leaves every value unchanged, which is what happens when no save file could be
/// read.
/// </summary>
public void setLoadedData(GameData data)
{
    if (data != null) {

    coins =  data.coins;
    ScoreManager.highScore = data.highScore;
    EnemyManager.waveNumber = data.waveNumber;
    EnemyManager.waveScore = data.waveScore;

    currentWeapon = data.currentWeapon;
    // Cloning keeps later unlocks from writing into the array held by data.
    unlockedWeapon= (bool[]) data.unlockedWeapon.Clone();
        firstRun = data.firstRun;

    mixLevels.masterMixer.SetFloat("Master", data.muteAll);
    mixLevels.masterMixer.SetFloat("PlayerSound", data.playerSound);
    mixLevels.masterMixer.SetFloat("WeaponSound", data.weaponSound);
    mixLevels.masterMixer.SetFloat("EnemiesSound", data.enemySound);
    mixLevels.masterMixer.SetFloat("BackgroundMusic", data.backgroundSound);

    SavingManager.dataLoaded = true;
    // lastLoad is stamped with the current clock, so SavingManager.loadData can tell whether a
    // save happened after this load.
    SavingManager.lastSave = data.lastSave;
    SavingManager.lastLoad = time;

    // The clock only moves forward. With time at 50 and a saved gameTime of 30 it stays 50; a
    // saved 120 raises it to 120.
    if (data.gameTime >= time)
    {
        time = data.gameTime;
    }
    // In the menu scene, the sliders and resume button are rebuilt from the values just applied;
    // the reference is looked up again if Start has not set it yet.
    if (SceneManager.GetActiveScene().buildIndex == 0)
    {
        if (mainSceneManager == null)
        {
             mainSceneManager = FindObjectOfType<MainSceneManager>();
        }
             mainSceneManager.reload();
    }

    }

}

}
