/*
 * Runs a first-run tutorial. Start pauses time, turns off the buttons and joysticks and shows the
 * first hint. Taps, next and back then step through tutObjects, and stepping past the last hint
 * calls startGame, which restores the controls and time and saves. The ready flag, which setReady
 * resets after half a real second, spaces out the steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class tutScript : MonoBehaviour
{
    private GameManager gameManager;
    public GameObject[] tutObjects;
    public GameObject panel;
    public Button pauseButton;
    public Button weaponButton;
    public Button shopButton;
    public Joystick shootJoystick;
    public Joystick moveJoystick;
    /// <summary>
    /// Position of the hint now shown in tutObjects, from 0 to tutObjects.Length; the end value
    /// means the tutorial is finished.
    /// </summary>
    private int index;
    public bool ready;
    void Start()
    {
        index = 0;
        ready = true;
        gameManager = FindObjectOfType<GameManager>();
        // Only on a first run; otherwise Update ignores touches too.
        if(gameManager.firstRun)
        {
            panel.SetActive(true);
            Time.timeScale = 0F;
            pauseButton.enabled = false;
            weaponButton.enabled = false;
            shopButton.enabled = false;
            shootJoystick.enabled = false;
            moveJoystick.enabled = false;
            tutObjects[index].SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Only a touch's first frame moves on, so a held finger shows one hint, and a touch on a
        // button such as Back is left to that button; the ready flag and its half-second cool-down
        // keep quick taps apart.
        if(gameManager.firstRun && Input.touchCount > 0)
        {
            Touch tapped = Input.GetTouch(0);
            if (tapped.phase == TouchPhase.Began && !EventSystem.current.IsPointerOverGameObject(tapped.fingerId))
            {
                next();
            }
        }
    }
    public void startGame()
    {
        panel.SetActive(false);
        pauseButton.enabled = true;
        weaponButton.enabled = true;
        shopButton.enabled = true;
        shootJoystick.enabled = true;
        moveJoystick.enabled = true;
        Time.timeScale = 1F;
        // Clearing firstRun stops Update from stepping further; saveData then receives the game
        // manager with the flag cleared.
        gameManager.firstRun = false;
        SavingManager.saveData(gameManager, FindObjectOfType<FirebaseManager>(), false);
    }
    public void next()
    {
        if(ready){
            ready = false;
            tutObjects[index].SetActive(false);
            index++;
            if(index<tutObjects.Length)
            {
                tutObjects[index].SetActive(true);
            }
            // With 3 hints, the third step moves index from 2 to 3, shows nothing and starts the
            // game.
            if(index == tutObjects.Length)
            {
                startGame();
            }
            StartCoroutine(setReady());
        }
    }
        public void back()
    {
        if(ready)
        {
            // At the first hint nothing changes, ready stays true, and only the cool-down
            // coroutine runs.
            if(index>0)
            {
                tutObjects[index].SetActive(false);
                index--;
                tutObjects[index].SetActive(true);
                ready = false;
            }
            StartCoroutine(setReady());
        }
    }

    public IEnumerator setReady()
    {
         // Waits in real time, because Time.timeScale is 0 during the tutorial and a scaled wait
         // would never end.
         yield return WaitForRealSeconds(0.5f);
    ready = true;
    }

     public static IEnumerator WaitForRealSeconds(float time)
     {
         float start = Time.realtimeSinceStartup;
         while (Time.realtimeSinceStartup < start + time)
         {
             yield return null;
         }
     }
}
