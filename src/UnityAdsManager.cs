/*
 * Shows Unity Monetization ads. Each frame the rewarded-video button and its red dots are enabled
 * only while that placement is ready. A finished rewarded video grants 20 coins once per show.
 * ShowAd polls every 0.25 s until the interstitial placement is ready and then shows it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Monetization;

[RequireComponent(typeof(Button))]
public class UnityAdsManager : MonoBehaviour
{
    private string gameId = "YOUR_UNITY_ADS_GAME_ID"; 
    private bool testMode = false;
    public string adsId = "video";
    public string rewardedAdsId = "rewardedVideo";
    public GameManager gameManager;
    public Button rewadedVideoButton ;
    bool added;
    public Image redDot,btnRedDot;
    void Start()
    {
        if (gameManager == null) {
            gameManager = FindObjectOfType<GameManager>();
        }
        // The listener is added only when a button is assigned, and Update also skips button work
        // without one.
        if(rewadedVideoButton)rewadedVideoButton.onClick.AddListener(ShowRewardedAd);
        if(Monetization.isSupported) 
            Monetization.Initialize(gameId, testMode); 
    }

    void Update()
    {
        // redDot and btnRedDot are used whenever the button is set, so both must be assigned along
        // with it.
        if(rewadedVideoButton){
            rewadedVideoButton.interactable = Monetization.IsReady(rewardedAdsId);
            redDot.gameObject.SetActive(Monetization.IsReady(rewardedAdsId));
            btnRedDot.gameObject.SetActive(Monetization.IsReady(rewardedAdsId));
            
        }
        
    }

    public void ShowRewardedAd()
    {
        // Cleared on each show, so only the first Finished result for this show grants coins.
        added = false;//to prevent admultiple time
        ShowAdCallbacks showAdCallbacks = new ShowAdCallbacks();
        
        showAdCallbacks.finishCallback = HandleShowResult;

       // show ads and pass callback
        (Monetization.GetPlacementContent(rewardedAdsId) as ShowAdPlacementContent).Show(showAdCallbacks);
    }

    void HandleShowResult(ShowResult result)
    {
        // Skipped and failed results only log, and a second Finished result is ignored because
        // added is already set.
        if (result == ShowResult.Finished && !added)
        {
                added = true;
                gameManager.AddCoins(20);
            Debug.LogWarning("20 coins Added");

        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("The player skipped the video - DO NOT REWARD!");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }
    public void ShowAd(){
        Debug.Log("check ads");
        StartCoroutine(ShowAdWhenReady());
    }
    /// <summary>
    /// Keeps waiting for as long as the placement is not ready. If the content is not a
    /// ShowAdPlacementContent, nothing is shown.
    /// </summary>
    IEnumerator ShowAdWhenReady()
    {
        while (!Monetization.IsReady(adsId))
        {
                Debug.Log("ads not ready");
            yield return new WaitForSeconds(0.25f);
        }

        ShowAdPlacementContent ad = Monetization.GetPlacementContent(adsId) as ShowAdPlacementContent;
        Debug.Log("ads loaded");
        if (ad != null)
        {
                Debug.Log("show ads");

            ad.Show();
        }
    }
}
