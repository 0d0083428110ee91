/*
 * Drives the title screen. On Start it creates an ad helper, finds or creates the shared
 * GameDataManager and a SoundPlayer, then fills in the scores, avatar, experience bar, volume
 * icon, network-only buttons and a five-slot life gauge. While fewer than five lives remain,
 * Update runs a countdown in seconds that refills one life each time it runs out, and it writes
 * the life count, the countdown and the current time back to GameDataManager every frame. Each
 * button handler goes through CheckButtonPush, sets one flag and starts ClickButtonObject, which
 * waits for the button sound and then acts on the flag that is set. Leaving the scene or pausing
 * saves the life state through MoveLifeSet, and resuming applies the elapsed time again through
 * SetLifeGauge.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class Scene_Title : MonoBehaviour
{
    /// <summary>
    /// Found or created in SettingTitle; every read and write of lives, scores, level, avatar and
    /// settings in this class goes through it.
    /// </summary>
    private GameDataManager gameDataManagerObj;
    
    public GameObject gameDataManagerPrefab;
    public Text highScoreText;
    public GameObject highScoreIcon;
    public Text nowLevelText;
    private int nowExp;
    private int nextExp;
    public Image nowExpImage;
    /// <summary>
    /// Each of these eight flags marks a pending button action. While any of them is true,
    /// CheckButtonPush refuses new presses, and ClickButtonObject clears the one it handles.
    /// </summary>
    private bool startButtonFlag;
    private bool avatarButtonFlag;
    private bool facebookButtonFlag;
    private bool twitterButtonFlag;
    private bool reviewButtonFlag;
    private bool rankingButtonFlag;
    private bool volumeButtonFlag;
    private bool movieButtonFlag;
    public Text nowMaxScoreText;
    /// <summary>
    /// Current lives, kept between 0 and 5 by the refill and AddHitPoint clamps; a start press
    /// spends one.
    /// </summary>
    private int nowLifeValue;
    /// <summary>
    /// Life icons. The first nowLifeValue entries are shown, so 3 lives shows indices 0 to 2 and
    /// hides 3 and 4.
    /// </summary>
    public GameObject[] lifePainList = new GameObject[5];
    /// <summary>
    /// True only until the first SetLifeGauge call. It is set again on resume so the next
    /// SetLifeGauge applies the offline time through SetLifeValue.
    /// </summary>
    private bool firstTitleFlag = true;
    private bool timeCountFlag;
    private int startTimeValue;
    /// <summary>
    /// Seconds per life refill; 720 is displayed as 12:00.
    /// </summary>
    public int countMaxValue = 720;
    /// <summary>
    /// Seconds left in the current refill countdown, reduced by Time.deltaTime each frame.
    /// </summary>
    private float countTimeValue;
    public Text countTimeText;
    private int avatarNo;
    public Image avatarImage;
    private SoundPlayer soundPlayerObj;
    private float sePlayTime;
    private int nowButtonSe;
    public GameObject movieButton;
    public GameObject adsMoviePrefab;
    private AdsMovieExample adsMovieManager;
    private bool movieWatchedFlag;

    public Image movieButtonHukidashi;

    public GameObject[] networkButtonList;
    public GameObject unlockAvatarHukidashi_Obj;

    //Volume
    public Image volumeButtonImage;
    public Sprite[] volumeButtonImageList = new Sprite[2];


    // Use this for initialization
    void Start()
    {
        // The ad helper must exist before SettingTitle, because SetLifeGauge asks it whether an ad
        // is ready before showing the movie button.
        CreateAdsObject();
        SettingTitle();
    }

    // Update is called once per frame
    void Update()
    {
        // CountLifeTimeMethod runs before the saves so that the stored countdown and life count
        // match this frame; saving every frame keeps the stored timestamp at the latest frame.
        if (timeCountFlag)
        {
            CountLifeTimeMethod();

            //アプリ終了時用にセット
            gameDataManagerObj.SetLifeTime(System.DateTime.Now.ToString());
            gameDataManagerObj.SetNowLife(nowLifeValue);
            gameDataManagerObj.SetCountTime((int)countTimeValue);
        }
    }

    public void PushStartButton()
    {
        // Ignored while another button's action is still pending.
        if (CheckButtonPush())
        {
            startButtonFlag = true;
            nowButtonSe = soundPlayerObj.SE_Button;
            StartCoroutine("ClickButtonObject");
        }
    }

    public void PushAvatarButton()
    {
        if (CheckButtonPush())
        {
            avatarButtonFlag = true;
            nowButtonSe = soundPlayerObj.SE_Button;
            StartCoroutine("ClickButtonObject");
        }
    }

    public void PushMovieButton()
    {
        if (CheckButtonPush())
        {
            movieButtonFlag = true;
            nowButtonSe = soundPlayerObj.SE_Button;
            StartCoroutine("ClickButtonObject");
        }
    }

    void SettingTitle()
    {
        //シーン跨ぎのデータを呼び出すオブジェクトを生成
        gameDataManagerObj = FindObjectOfType<GameDataManager>();
        // The prefab must contain a GameDataManager, since the lookup is repeated right after
        // Instantiate.
        if (gameDataManagerObj == null)
        {
            Instantiate(gameDataManagerPrefab);
            gameDataManagerObj = FindObjectOfType<GameDataManager>();
        }

        //SoundManagerの生成
        Instantiate(gameDataManagerObj.soundPlayerPrefab);
        soundPlayerObj = FindObjectOfType<SoundPlayer>();

        //最高記録を読み込む
        highScoreText.text = ((int)(gameDataManagerObj.GetHighScoreHeight())).ToString() + "mm";

        // The high-score flag is cleared here, so the icon and the sound appear only on the first
        // title visit after a new record.
        if (gameDataManagerObj.GetHighScoreFlag())
        {
            highScoreIcon.SetActive(true);
            soundPlayerObj.PlaySE(soundPlayerObj.SE_HighScore);//高記録SE
            gameDataManagerObj.SetHighScoreFlag(false);
        }
        else
        {
            highScoreIcon.SetActive(false);
        }

        //史上最高記録を読み込む
        nowMaxScoreText.text = ((int)(gameDataManagerObj.GetNowMaxHeight())).ToString() + "mm";

        //アバター情報を読み込む
        avatarNo = gameDataManagerObj.GetAvatarNo();
        avatarImage.sprite = gameDataManagerObj.GetAvatarSpriteList(avatarNo);

        // Stretches the avatar's y scale by the sprite's height-to-width ratio. A sprite 2 wide
        // and 3 tall with y scale 1 gives 1.5.
        float spriteScaleSize = avatarImage.sprite.bounds.size.y / avatarImage.sprite.bounds.size.x * avatarImage.gameObject.transform.localScale.y;
        Vector3 scaleVec = avatarImage.gameObject.transform.localScale;
        scaleVec.y = spriteScaleSize;
        avatarImage.gameObject.transform.localScale = scaleVec;
        Debug.Log("spriteScaleSize: " + spriteScaleSize);

        // The no-lives hint bubble starts hidden and is shown only by WaitHukidashiAlpha.
        movieButtonHukidashi.gameObject.SetActive(false);

        //UnlockAvatar
        if (gameDataManagerObj.GetUnlockAvatarFlag())
        {
            unlockAvatarHukidashi_Obj.SetActive(true);
            gameDataManagerObj.SetUnlockAvatarFlag(false);
        }
        else
        {
            unlockAvatarHukidashi_Obj.SetActive(false);
        }



        // Buttons in networkButtonList are hidden while the device is offline.
        SetNetworkButton(NetworkCheck());
        SettingVolume();
        SetLifeGauge();
        SettingExpData();
        StartLoginRanking();
    }

    public void SettingExpData()
    {
        // The last index of the level list counts as the cap. With 10 entries, level 9 and above
        // show MAX.
        if (gameDataManagerObj.GetNowLevel() >= (gameDataManagerObj.GetLevelDataListLength() - 1))
        {
            nowLevelText.text = "MAX";
        }
        else
        {
            nowLevelText.text = gameDataManagerObj.GetNowLevel().ToString();
        }

        nowExp = gameDataManagerObj.GetNowEXP();
        nextExp = gameDataManagerObj.GetNextLevelEXP();

        Vector2 imageSizeDelta = nowExpImage.rectTransform.sizeDelta;
        // Bar width is experience as a percentage of the next-level requirement: 30 of 120 gives
        // 30 / 1.2 = 25. The int is promoted to float, so the division keeps fractions.
        imageSizeDelta.x = nowExp / (nextExp * 0.01f);
        nowExpImage.rectTransform.sizeDelta = imageSizeDelta;
    }

    


    void SetLifeGauge()
    {
        // On first entry SetLifeValue takes the offline time off the stored countdown, once, so
        // time spent closed still refills lives.
        if (firstTitleFlag)
        {
            //ここであらためてライフ回復判定をする⇓
            gameDataManagerObj.SetLifeValue();
            firstTitleFlag = false;
        }
        else
        {
            //ライフ回復ダイアログから起動した場合にこの処理通過
            countTimeValue = countMaxValue;
            
        }
        
        nowLifeValue = gameDataManagerObj.GetNowLife();

        for(int i = 0; i < lifePainList.Length; i++)
        {
            if(i < nowLifeValue)
            {
                lifePainList[i].SetActive(true);
            }
            else
            {
                lifePainList[i].SetActive(false);
            }
        }

        // With fewer than five lives, the countdown resumes from the saved value, or from
        // countMaxValue when the saved value is zero or less. The movie button is offered only
        // when the device is online and an ad is ready.
        if(nowLifeValue < 5)
        {
            startTimeValue = System.DateTime.Now.Second;
            timeCountFlag = true;
            countTimeValue = gameDataManagerObj.GetCountTime();
            if (countTimeValue <= 0)
            {
                countTimeValue = countMaxValue;
            }

            if(NetworkCheck() && CheckMovieAds())
            {
                movieButton.SetActive(true);
            }
            else
            {
                movieButton.SetActive(false);
            }
            
        }
        else
        {
            // At full lives the countdown stops and the display reads 00:00.
            timeCountFlag = false;
            movieButton.SetActive(false);
            countTimeText.text = "00:00";
        }
    }

    bool CheckMovieAds()
    {
        bool retFlag = false;
        // A ready rewarded ad or a ready plain ad is enough.
        if(adsMovieManager.GetMovieReady_Reward() || adsMovieManager.GetMovieReady_Show())
        {
            retFlag = true;
        }

        return retFlag;
    }

    void SettingLife()
    {

    }

    bool CheckButtonPush()
    {
        // Acts as a single lock: any pending flag blocks new presses until ClickButtonObject
        // clears it.
        if(startButtonFlag || avatarButtonFlag || facebookButtonFlag || twitterButtonFlag || reviewButtonFlag || rankingButtonFlag || volumeButtonFlag || movieButtonFlag)
        {
            return false;
        }
        return true;
    }

    IEnumerator ClickButtonObject()
    {
        // With volume off the wait is zero seconds, so the action does not wait for a sound.
        if (gameDataManagerObj.GetVolumeData())
        {
            sePlayTime = soundPlayerObj.GetSeLength(nowButtonSe);
        }
        else
        {
            sePlayTime = 0;
        }
        
        soundPlayerObj.PlaySE(nowButtonSe);
        yield return new WaitForSeconds(sePlayTime);
        // The first true flag, checked in this order, is the one handled.
        if (startButtonFlag)
        {
            startButtonFlag = false;

            // With lives left, the game data is prepared, one life is spent and saved through
            // MoveLifeSet, and then the main scene loads. With no lives, the hint bubble near the
            // movie button fades in and out instead.
            if(nowLifeValue > 0)
            {
                gameDataManagerObj.SettingGameData();

                nowLifeValue--;
                MoveLifeSet();
                SceneManager.LoadScene("Scene_Main");
                
            }
            else
            {
                StartCoroutine("WaitHukidashiAlpha");
            }
        }
        else if (avatarButtonFlag)
        {
            avatarButtonFlag = false;
            // Life state is saved before leaving so the countdown can continue from the stored
            // timestamp.
            MoveLifeSet();
            SceneManager.LoadScene("Scene_Avatar");
        }
        else if (facebookButtonFlag)
        {
            facebookButtonFlag = false;
            Application.OpenURL("https://www.facebook.com/sample.game.page/");
        }
        else if (twitterButtonFlag)
        {
            twitterButtonFlag = false;

            string tweetMessage = string.Empty;

            // CheckUseLanguage picks which of two message texts is used. The high score leads the
            // text, which is URL-escaped before being opened as a share link.
            if (gameDataManagerObj.CheckUseLanguage())
            {
                tweetMessage = ((int)(gameDataManagerObj.GetHighScoreHeight())).ToString() + "mm\n#高く飛びたいでござる #FlyHighNinja" +
            "\n\nHP>http://homepage.example/\n世界の果てのさらに先！キミは\"真実\"にたどり着くことができるか！？\nおバカな激ムズアクションゲーム";

            }
            else
            {
                tweetMessage = ((int)(gameDataManagerObj.GetHighScoreHeight())).ToString() + "mm\n#FlyHighNinja #高く飛びたいでござる" +
            "\n\nHP>http://homepage.example/\nThe Ninja wanted to see the end of the world...";
            }

            Application.OpenURL("https://twitter.com/intent/tweet?text=" + System.Uri.EscapeDataString(tweetMessage));
        }
        else if (reviewButtonFlag)
        {
            reviewButtonFlag = false;

            string strUrl = string.Empty;
            strUrl = "market://details?id=" + "com.meltarex.FlyHighNinjya";
            Application.OpenURL(strUrl);
        }
        else if (rankingButtonFlag)
        {
            // SetRanking clears rankingButtonFlag itself.
            SetRanking();
        }
        else if (volumeButtonFlag)
        {
            volumeButtonFlag = false;

            gameDataManagerObj.SetVolumeData();
        }
        else if (movieButtonFlag)
        {
            movieButtonFlag = false;

            // Recreates the ad helper if it no longer exists. A rewarded ad is preferred, then a
            // plain one, and nothing plays if neither is ready.
            if (adsMovieManager == null)
            {
                Instantiate(adsMoviePrefab);
                adsMovieManager = FindObjectOfType<AdsMovieExample>();
            }

            if (adsMovieManager.GetMovieReady_Reward())
            {
                Debug.Log("MovieButton_GetMovieReady_Reward");
                adsMovieManager.ShowRewardedAd();
            }
            else if (adsMovieManager.GetMovieReady_Show())
            {
                Debug.Log("MovieButton_GetMovieReady_Show");
                adsMovieManager.ShowAd();
            }
        }
    }

    /// <summary>
    /// Stops the in-scene countdown and saves three things: lives, the countdown (restarted at
    /// countMaxValue if it had run out) and the current time. SetLifeValue can then subtract the
    /// time spent away.
    /// </summary>
    void MoveLifeSet()
    {
        timeCountFlag = false;
        gameDataManagerObj.SetNowLife(nowLifeValue);
        if (countTimeValue <= 0)
        {
            countTimeValue = countMaxValue;
        }
        SetCountTimeValue(countTimeValue);
        gameDataManagerObj.SetLifeTime(System.DateTime.Now.ToString());
    }

    public void PushFaceBookButton()
    {
        if (CheckButtonPush())
        {
            facebookButtonFlag = true;
            nowButtonSe = soundPlayerObj.SE_Button;
            StartCoroutine("ClickButtonObject");
        }
    }

    public void PushTwitterButton()
    {
        if (CheckButtonPush())
        {
            twitterButtonFlag = true;
            nowButtonSe = soundPlayerObj.SE_Button;
            StartCoroutine("ClickButtonObject");
        }
    }

    public void PushReviewButton()
    {
        if (CheckButtonPush())
        {
            reviewButtonFlag = true;
            nowButtonSe = soundPlayerObj.SE_Button;
            StartCoroutine("ClickButtonObject");
        }
    }
    
    public void PushRankingButton()
    {
        if (CheckButtonPush())
        {
            rankingButtonFlag = true;
            nowButtonSe = soundPlayerObj.SE_Button;
            StartCoroutine("ClickButtonObject");
        }
    }

    public void PushVolumeButton()
    {
        if (CheckButtonPush())
        {
            volumeButtonFlag = true;
            nowButtonSe = soundPlayerObj.SE_Button;
            StartCoroutine("ClickButtonObject");
        }
    }

    /// <summary>
    /// Minutes and seconds come from the whole seconds left. For example, 125.7 gives 2 and 5,
    /// shown as 02:05.
    /// </summary>
    void CountLifeTimeMethod()
    {
        countTimeValue -= Time.deltaTime;

        //残り時間計算
        int nokoriMin = (int)countTimeValue / 60;
        int nokoriSecond = (int)countTimeValue % 60;


        // A full gauge forces the countdown to zero so the display reads 00:00.
        if (nowLifeValue >= 5)
        {
            nowLifeValue = 5;
            countTimeValue = 0;
            nokoriMin = 0;
            nokoriSecond = 0;
        }

        // When the countdown runs out, one life is added. Reaching five stops the counting and
        // hides the movie button; otherwise the new count is saved and counting continues.
        // SetLifeGauge then redraws the icons and reloads the countdown.
        if (countTimeValue <= 0)
        {
            ++nowLifeValue;
            if (nowLifeValue >= 5)
            {
                nowLifeValue = 5;
                gameDataManagerObj.SetNowLife(nowLifeValue);
                timeCountFlag = false;
                nokoriMin = 0;
                nokoriSecond = 0;
                movieButtonFlag = false;
                movieButton.SetActive(false);
            }
            else if (nowLifeValue < 5)
            {
                gameDataManagerObj.SetNowLife(nowLifeValue);

                startTimeValue = System.DateTime.Now.Second;
            }
            SetLifeGauge();
            nokoriMin = 0;
            nokoriSecond = 0;
        }

        countTimeText.text = string.Format("{0:D2}:{1:D2}", nokoriMin, nokoriSecond);
    }

    void SetCountTimeValue(float value)
    {
        gameDataManagerObj.SetCountTime((int)value);
    }

    /// <summary>
    /// Pausing saves the life state through MoveLifeSet. Resuming sets firstTitleFlag so that
    /// SetLifeGauge calls SetLifeValue again and the paused time refills lives. The movie button is
    /// hidden whenever the network is unreachable at either event.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)//最小化時と最大化時の記録関係の処理
    {
        if(!NetworkCheck())
        {
            movieButton.SetActive(false);
        }

        if (pauseStatus)
        {
            MoveLifeSet();
        }
        else
        {
            if (!firstTitleFlag)
            {
                firstTitleFlag = true;
                SetLifeGauge();
            }

        }
    }

    /// <summary>
    /// After half a second, applies the elapsed time through SetLifeValue and redraws the gauge.
    /// </summary>
    IEnumerator WaitGetCountValue()
    {
        yield return new WaitForSeconds(0.5f);
        gameDataManagerObj.SetLifeValue();
        SetLifeGauge();
    }

    public void SettingVolume()
    {
        // PlayBGM itself stays silent when volume is off. The icon uses sprite 1 for on and sprite
        // 0 for off.
        soundPlayerObj.PlayBGM(soundPlayerObj.BGM_Title);
        if (gameDataManagerObj.GetVolumeData())
        {
            volumeButtonImage.sprite = volumeButtonImageList[1];//spriteのチェンジ
        }
        else
        {
            volumeButtonImage.sprite = volumeButtonImageList[0];
        }
    }

    /// <summary>
    /// Adds lives with a cap of 5 (4 plus 2 gives 5), saves the count and redraws the icons,
    /// leaving the countdown as it is.
    /// </summary>
    public void AddHitPoint(int addValue)
    {
        nowLifeValue += addValue;
        if(nowLifeValue > 5)
        {
            nowLifeValue = 5;
        }
        gameDataManagerObj.SetNowLife(nowLifeValue);
        
        for (int i = 0; i < lifePainList.Length; i++)
        {
            if (i < nowLifeValue)
            {
                lifePainList[i].SetActive(true);
            }
            else
            {
                lifePainList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Passing true hides the movie button. The movie lock flag is cleared either way so other
    /// buttons work again.
    /// </summary>
    public void SetMovieButtonFlag(bool value)
    {
        movieButton.SetActive(!value);
        movieButtonFlag = false;
    }

    void CreateAdsObject()
    {
        Instantiate(adsMoviePrefab);
        adsMovieManager = FindObjectOfType<AdsMovieExample>();
    }

    /// <summary>
    /// Shows the bubble at full opacity for one second, then lowers alpha by 0.01 every 0.01
    /// seconds, about 100 steps, until it reaches 0 or below.
    /// </summary>
    IEnumerator WaitHukidashiAlpha()
    {
        if(movieButtonHukidashi.gameObject.activeSelf == false)
        {
            movieButtonHukidashi.gameObject.SetActive(true);
        }

        Color colorAlpha = movieButtonHukidashi.color;
        colorAlpha.a = 1;
        movieButtonHukidashi.color = colorAlpha;

        yield return new WaitForSeconds(1f);

        while(movieButtonHukidashi.color.a > 0)
        {
            yield return new WaitForSeconds(0.01f);
            colorAlpha = movieButtonHukidashi.color;
            colorAlpha.a -= 0.01f;
            movieButtonHukidashi.color = colorAlpha;
        }
    }

    /// <summary>
    /// Counts both a local network and carrier data as online. The initial false covers
    /// NotReachable.
    /// </summary>
    bool NetworkCheck()
    {
        bool retFlag = false;

        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                retFlag = false;
                break;
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                retFlag = true;
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                retFlag = true;
                break;
        }

        return retFlag;
    }

    void SetNetworkButton(bool setBool)
    {
        for (int i = 0; i < networkButtonList.Length; i++)
        {
            networkButtonList[i].SetActive(setBool);
        }
    }

    /// <summary>
    /// Play Games is configured and activated on each ranking press before sign-in; the callback
    /// does the rest.
    /// </summary>
    void SetRanking()
    {
        Debug.Log("Ranking_Android_Sign_In_START");

        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
        

        Social.localUser.Authenticate(ProcessAuthentication_Android);

        rankingButtonFlag = false;
    }

    /// <summary>
    /// After a successful sign-in, the high score is reported, truncated to an int, and the
    /// leaderboard UI opens only if the report succeeds. A failed sign-in does nothing.
    /// </summary>
    void ProcessAuthentication_Android(bool result)
    {
        if (result)
        {
            // ログイン成功 -> ランキング画面表示
            string leaderboardID = "YOUR_LEADERBOARD_ID";

            int highScore = (int)gameDataManagerObj.GetHighScoreHeight();

            Social.ReportScore(highScore, leaderboardID, (bool success) => {
                if (success)
                {
                        // 成功
                        PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
                }
            });

        }
    }

    void ProcessAuthentication(bool result)
    {
        
    }

    /// <summary>
    /// Lets other code stop or restart the countdown that Update runs.
    /// </summary>
    public void SetTimeCountFlag(bool value)
    {
        timeCountFlag = value;
    }

    /// <summary>
    /// Signs in once per stored flag. The flag is set right after the request, whatever the result,
    /// so later title visits skip this.
    /// </summary>
    void StartLoginRanking()
    {
        if (NetworkCheck() && !gameDataManagerObj.GetRankingLoadFlag())
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.Activate();


            Social.localUser.Authenticate(ProcessStartLogin);
            gameDataManagerObj.SetRankingLoadFlag(true);
        }
    }

    void ProcessStartLogin(bool result)
    {
    }
}
