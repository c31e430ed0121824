/*
 * Plays a once-a-day rewarded video ad and, after a fully watched one, asks the game server to
 * credit coins. Start shows the daily button unless PlayerPrefs holds today's date or a nonzero
 * DailyAdsChecker2. HandleShowResult starts GainAdsCoin only for a finished ad; that coroutine
 * posts the request, reports the outcome in the reward popup and stores the date. Both popups
 * scale through iTween onUpdate callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Networking;

public class UnityAdsManager : MonoBehaviour
{
    private const string android_game_id = "YOUR_ANDROID_GAME_ID";
    private const string ios_game_id = "YOUR_IOS_GAME_ID";
    private const string rewarded_video_id = "rewardedVideo";

    public GameObject PopupHolder;
    public GameObject DailyAdsPopup;
    public GameObject AdsRewardPopup;

    public GameObject DailyRewardButton;
    public GameObject DailyRewardClear;
    public UnityEngine.UI.Text AdsRewardPopupText;

    /// <summary>
    /// Dates are compared as local-time yyyy-MM-dd strings, so the button comes back once the
    /// device's calendar day changes.
    /// </summary>
    void Start()
    {
        Initialize();

        // 해당 기종 순서 
        // *check2* 데일리 보상 안전체크 (초기)
        // *check3* 데일리 보상 지급 체크 

        // 오늘 날짜 가져오기        
        string today = System.DateTime.Now.ToString("yyyy-MM-dd");

        // *check3* 
        //오늘 날짜가 데일리 보상 체크(기기)에 있는지 체크
        if (PlayerPrefs.GetString("DailyAdsChecker", string.Empty).Equals(today) == false)        //이런 키가 없으면 버튼 활성화
        {
            // *check2*
            if(PlayerPrefs.GetInt("DailyAdsChecker2", 0) == 0)  // 처음으로 받을 사람 
            {
                // DailyRewardClear is left in its scene state here; only the other branches switch
                // it on.
                DailyRewardButton.SetActive(true);                  // *보상 지급*
            }
            else
            {
                DailyRewardButton.SetActive(false);
                DailyRewardClear.SetActive(true);
            }
        }
        else
        {
            DailyRewardButton.SetActive(false);
            DailyRewardClear.SetActive(true);
        }
    }

    private void Initialize()
    {
       Advertisement.Initialize(android_game_id);       
    }

    public void ShowRewardedAd()
    {
        // When no ad is ready nothing happens and the player gets no message.
        if (Advertisement.IsReady(rewarded_video_id))
        {
            // The ad result arrives later in HandleShowResult, which decides whether coins are
            // requested.
            var options = new ShowOptions {resultCallback = HandleShowResult}; 
            Advertisement.Show(rewarded_video_id, options);
        }
    }

    //팝업 튀어나오기 이펙트   
    public void TransDailyAdsPopupScale(float t)
    {
        // iTween calls this with values from 0 to 1, overshooting with the back easing; z stays 1
        // so only width and height scale.
        DailyAdsPopup.transform.localScale = new Vector3(t, t, 1f);
    }
    public void TransAdsRewardPopupScale(float t)
    {
        AdsRewardPopup.transform.localScale = new Vector3(t, t, 1f);
    }

    public void OpenDailyAdsPopup()
    {
        PopupHolder.SetActive(true);
        // Starting from zero scale keeps the popup from appearing at full size for a frame before
        // the tween begins.
        DailyAdsPopup.transform.localScale = new Vector3(0, 0, 1);
        DailyAdsPopup.SetActive(true);
        iTween.ValueTo(this.gameObject, iTween.Hash("to", 1, "from", 0, "time", .5f, "easeType", "easeOutBack", "onUpdate", "TransDailyAdsPopupScale"));
    }
    public void CloseDailyAdsPopup()
    {
        // The holder is hidden at once, before the half-second shrink tween runs.
        PopupHolder.SetActive(false);
        iTween.ValueTo(this.gameObject, iTween.Hash("to", 0, "from", 1, "time", .5f, "easeType", "easeInBack", "onUpdate", "TransDailyAdsPopupScale"));
    }
    public void OpenAdsRewardPopup()
    {
        PopupHolder.SetActive(true);
        AdsRewardPopup.transform.localScale = new Vector3(0, 0, 1);
        AdsRewardPopup.SetActive(true);
        iTween.ValueTo(this.gameObject, iTween.Hash("to", 1, "from", 0, "time", .5f, "easeType", "easeOutBack", "onUpdate", "TransAdsRewardPopupScale"));
    }
    public void CloseAdsRewardPopup()
    {
        PopupHolder.SetActive(false);
        iTween.ValueTo(this.gameObject, iTween.Hash("to", 0, "from", 1, "time", .5f, "easeType", "easeInBack", "onUpdate", "TransAdsRewardPopupScale"));
    }

    
    IEnumerator GainAdsCoin()
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        values.Add("uid", UIDManager.GetCUID());
        // The amount travels as the string "2", the same figure shown in the success message.
        values.Add("amount", "2");
        UnityWebRequest www = UnityWebRequest.Post("http://game-server.example/secretlove/ads/wtrainee_dailyads.php", values);
        yield return www.SendWebRequest();                  //네트워크가 끝날 때까지 기다려.        
        // The daily popup closes for every outcome, before the response is examined.
        CloseDailyAdsPopup();

        if (www.isNetworkError || www.isHttpError)          // no answer: the day is not stored, so the button stays for another try
        {
            AdsRewardPopupText.text = "Network error. Please try again.";
            OpenAdsRewardPopup();
            www.Dispose();
            yield break;
        }

        // Any body starting with OK counts as a new payment; every other reply is reported as
        // already paid, and both lock the button.
        if (www.downloadHandler.text.StartsWith("OK"))                    //ok로 시작하면, 
        {
            DailyRewardButton.SetActive(false);
            DailyRewardClear.SetActive(true);
            AdsRewardPopupText.text = "2coin has been successfully paid!";
            OpenAdsRewardPopup();
        }
        else//아니라면 fail이 반환됨.
        {
            DailyRewardButton.SetActive(false);
            DailyRewardClear.SetActive(true);
            AdsRewardPopupText.text = "Aready paid!";
            OpenAdsRewardPopup();
        }
        // The error path disposed the request itself before leaving, so each request is disposed
        // exactly once.
        www.Dispose();

        //받았다는 우편물 시간 넣기
        string today_checker = System.DateTime.Now.ToString("yyyy-MM-dd");   // 오늘 날짜
        // Written only after the server answered; Start compares it with today's date on the next
        // launch.
        PlayerPrefs.SetString("DailyAdsChecker", today_checker);                   // 이제 켜질 때마다 여기에 날짜를 요구하게 된다.
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                
                StartCoroutine(GainAdsCoin());

                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
