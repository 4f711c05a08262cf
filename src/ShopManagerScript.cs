/*
 * Runs the coin shop panel and rewards in-app coin purchases. Opening pauses the game by setting
 * Time.timeScale to 0 and swaps the control UI for the shop, and closing reverses both. Each
 * purchase callback adds its coin amount to the static GameManager.coins, saves through
 * SavingManager and shows a short fading toast in txt.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Purchasing;

public class ShopManagerScript : MonoBehaviour
{
    public GameObject coinShop;
    public GameManager gameManager;
    public FirebaseManager firebaseManager;
    public Text txt;

    // Use this for initialization
    void Start()
    {
        // Replaces any references set in the inspector with the first instances found in the
        // scene.
        gameManager = FindObjectOfType<GameManager>();
        firebaseManager = FindObjectOfType<FirebaseManager>();
    }


    public void openShop()
    {
        // Start is run again here in case this is called before Start has run. The shop opens only
        // when GameManager.firstRun is false; otherwise the call does nothing.
        if(gameManager == null || coinShop == null)
            Start();

        if (gameManager.firstRun == false)
        {
            Time.timeScale = 0;
            gameManager.controlUI.SetActive(false);
            coinShop.SetActive(true);
        }
    }

    public void closeShop()
    {
        Time.timeScale = 1;
        gameManager.controlUI.SetActive(true);
        coinShop.SetActive(false);
    }

    //These functions are called by the in app purchases after they process the item
    //Do the corresponding reward and save the game with the new coin value 
    public void _100CoinDone()
    {
        // The total is changed before saving, so the saved data includes the new coins.
        GameManager.coins += 100;
        SavingManager.saveData(gameManager, firebaseManager, false);
        showToast("100 Coins Added", 3);
    }
    public void _500CoinDone()
    {
        GameManager.coins += 500;
        SavingManager.saveData(gameManager, firebaseManager, false);
        showToast("500 Coins Added", 3);
    }
    public void _800CoinDone()
    {
        GameManager.coins += 800;
        SavingManager.saveData(gameManager, firebaseManager, false);
        showToast("800 Coins Added", 3);
    }
    public void _1000CoinDone()
    {
        GameManager.coins += 1000;
        SavingManager.saveData(gameManager, firebaseManager, false);
        showToast("1000 Coins Added", 3);
    }
    public void _3000CoinDone()
    {
        GameManager.coins += 3000;
        SavingManager.saveData(gameManager, firebaseManager, false);
        showToast("3000 Coins Added", 3);
    }
    public void _5000CoinDone()
    {
        GameManager.coins += 5000;
        SavingManager.saveData(gameManager, firebaseManager, false);
        showToast("5000 Coins Added", 3);
    }

    //Purchase failed
    public void OnFailedIAP()
    {
        showToast("Failed to buy Item..", 3);
    }

    private void showToast(string text,int duration)
    {
        StartCoroutine(showToastCOR(text,duration));
    }

    private IEnumerator showToastCOR(string text, int duration)
    {
        // fadeInAndOut overwrites the colour with white at varying alpha, so the starting colour
        // is kept here and put back at the end.
        Color orginalColor = txt.color;

        txt.text = text;
        txt.enabled = true;
        yield return fadeInAndOut(txt, true, 0.5f);

        // Time on screen is about 0.5 s of fade in, then duration seconds fully visible, then 0.5
        // s of fade out, so the 3-second toasts above last about 4 s.
        float counter = 0;
        while (counter < duration)
        {
            counter += Time.deltaTime;
            yield return null;
        }

        yield return fadeInAndOut(txt, false, 0.5f);

        txt.enabled = false;
        txt.color = orginalColor;
    }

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
            // counter / duration runs from near 0 to at least 1 and Lerp clamps it, so the last
            // frame lands exactly on alpha b.
            float alpha = Mathf.Lerp(a, b, counter / duration);

            targetText.color = new Color(currentColor.r, currentColor.g, currentColor.b, alpha);
            yield return null;
        }
    }

}
