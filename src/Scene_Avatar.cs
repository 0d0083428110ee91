/*
 * Builds the avatar selection screen: it finds or creates the shared game data manager, starts the
 * sound player and background music, then lays out a horizontal scroll row with one entry per
 * unlocked avatar. Each entry's camera-chip count, read from saved data or written there on first
 * visit, decides whether it shows locked or with its sprite. The number of placed entries decides
 * whether page dots appear, and Update then lights the dot that matches the scroll's horizontal
 * offset every frame. After layout a coroutine centres the scroll on the current avatar's entry,
 * and the back action plays a button sound and loads the title scene once the sound ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class Scene_Avatar : MonoBehaviour
{
    private GameDataManager gameDataManagerObj;
    public GameObject gameDataManagerPrefab;
    public GameObject avatarObj;
    public GameObject parentScrollObj;
    public GameObject scrollObj;
    public GameObject pageObj;
    public Image[] pageImageList = new Image[5];
    /// <summary>
    /// Stays false unless SetPagePosition finds more than two columns, which keeps
    /// CheckPagePosition from touching the dots.
    /// </summary>
    private bool scrollSetFlag = false;
    private int setLineCount = 0;
    private float pageMaxPos = 0;
    private float onePageValue = 0;
    /// <summary>
    /// Scroll extent used when there are exactly three columns; each further column adds 250 in
    /// SetPagePosition.
    /// </summary>
    private float settingPageValue = 206f;
    private SoundPlayer soundPlayerObj;
    public Sprite[] pageOnOffList = new Sprite[2];
    public Sprite[] frameSpriteList = new Sprite[2];
    private CollectionObject collectionObj;
    private UICenterOnChild centerGoComponent;
    private GameObject centerSetObj;

	void Start ()
    {
        // Must run first, because CreateAvatarObject reads gameDataManagerObj, and CenterGoScroll
        // later uses the centering component found here.
        SettingAvatar();
        CreateAvatarObject();
	}
	
	void Update ()
    {
        CheckPagePosition();
	}

    private void SettingAvatar()
    {
        gameDataManagerObj = FindObjectOfType<GameDataManager>();
        if (gameDataManagerObj == null)
        {
            Instantiate(gameDataManagerPrefab);
            // The lookup is repeated because the instantiated prefab is expected to carry the
            // manager component.
            gameDataManagerObj = FindObjectOfType<GameDataManager>();
        }
        Instantiate(gameDataManagerObj.soundPlayerPrefab);
        soundPlayerObj = FindObjectOfType<SoundPlayer>();
        soundPlayerObj.PlayBGM(soundPlayerObj.BGM_Avatar);
        centerGoComponent = FindObjectOfType<UICenterOnChild>();
    }

    private void CreateAvatarObject()
    {
        //全総得点
        var getAvatarSetNum = gameDataManagerObj.GetAvatarSetListLength();
        var getViewScoreNum = gameDataManagerObj.GetAllScoreValue();
        var xNum = 0;
        var yNum = 0;
        // Each outer pass places at most one avatar, since the inner loop stops once yvalue
        // reaches 1, and avatars that are not open are skipped inside the same pass. For open
        // flags [yes, no, yes, no, no], pass one places entry 0 at x 0, pass two skips entry 1 and
        // places entry 2 at x 0.7, and pass three skips the rest and places nothing.
        while (xNum < getAvatarSetNum)
        {
            var yvalue = 0;
            for (yvalue = 0; yvalue < 1 && xNum < getAvatarSetNum; xNum++)
            {
                var getAvaterNo = gameDataManagerObj.GetAvatarSetListValue(xNum);
                //アバターを開放しているか
                if (gameDataManagerObj.GetAvatarOpenFlag(getAvaterNo))
                {
                    // yvalue is always 0 when an avatar is placed, so every entry sits on one row
                    // and is spaced only by the column index, 0.7 apart.
                    var createAvatarObj = Instantiate(avatarObj,
                        new Vector3(0.7f * yNum, -0.4f * yvalue, 0), transform.rotation);
                    createAvatarObj.transform.parent = parentScrollObj.transform;
                    var getAvaterObjComponent = createAvatarObj.GetComponent<Avatar_UnlockObj>();
                    //スクロールの中心にするオブジェクトの特定
                    if (getAvaterNo == gameDataManagerObj.GetAvatarNo())
                    {
                        centerSetObj = createAvatarObj;
                    }
                    //アバターのNo格納
                    getAvaterObjComponent.avatarNo = getAvaterNo;

                    //保存データにカメラチップの数が記録されているか
                    var getChipNum = 0;
                    // When no count is stored yet, one is saved now: 1 for avatar 0 and 0 for
                    // every other avatar, so later visits read the stored value.
                    if (gameDataManagerObj.CheckAvatarData_Camera(getAvaterNo))
                    {
                        //カメラデータが存在している
                        getChipNum = gameDataManagerObj.GetAvatarData_Camera(getAvaterNo);
                    }
                    else
                    {
                        //カメラデータがないので新規に作成
                        //一番最初のアバター(くま)には１個カメラを登録
                        if (getAvaterNo == 0)
                        {
                            getChipNum = 1;
                        }
                        //記録
                        gameDataManagerObj.SetAvatarData_Camera(getChipNum, getAvaterNo);
                    }

                    //カメラオブジェクトを持っているかの確認
                    if (getChipNum <= 0)
                    {
                        // An avatar with no camera chips shows the lock overlay with empty text
                        // and hides its image.
                        getAvaterObjComponent.lockText.text = string.Empty;
                        getAvaterObjComponent.lockObj.SetActive(true);
                        getAvaterObjComponent.lockObjFlag = true;
                        getAvaterObjComponent.avatarImage.gameObject.SetActive(false);
                    }
                    else
                    {
                        getAvaterObjComponent.lockObj.SetActive(false);
                        getAvaterObjComponent.lockObjFlag = false;
                        getAvaterObjComponent.avatarImage.spriteName = gameDataManagerObj.GetAvatarSpriteList(getAvaterNo).name;
                        getAvaterObjComponent.avatarImage.gameObject.SetActive(true);
                    }

                    //コレクションオブジェクトに開放しているか
                    getAvaterObjComponent.SetCollectionObject();

                    yvalue++;
                }
            }
            // Each pass of the outer loop that placed an avatar counts one column, and this count
            // decides whether page dots are shown.
            if (yvalue > 0)
            {
                setLineCount++;
            }
            yNum++;
        }

        SetPagePosition();
        StartCoroutine("WaitGoCenter");
    }

    IEnumerator WaitGoCenter()
    {
        yield return new WaitForSeconds(0f);
        CenterGoScroll(centerSetObj.transform);
    }

    public void BackTitle()
    {
        MoveTitle();
    }

    /// <summary>
    /// ページの移動場所を決める計算をする
    /// </summary>
    private void SetPagePosition()
    {
        if (setLineCount > 2)
        {
            pageObj.SetActive(true);
            // With five columns this gives 206 + 250 × 2 = 706, and one page is (706 − 83) / 5 =
            // 124.6 when the dot array has five images.
            pageMaxPos = settingPageValue + (250 * (setLineCount - 3));
            onePageValue = (pageMaxPos - 83) / pageImageList.Length;
            scrollSetFlag = true;
        }
        else
        {
            pageObj.SetActive(false);
        }
    }

    private void CheckPagePosition()
    {
        if (scrollSetFlag)
        {
            var onPageNo = 0;
            var getObjPos = scrollObj.transform.localPosition.x;
            // With onePageValue 124.6, the thresholds are −83, −332.2, −456.8 and −581.4. So x =
            // −300 selects dot 1 and x = −600 selects dot 4.
            if (getObjPos >= -83)
            {
                onPageNo = 0;
            }
            else if (getObjPos > -83 + (-1 * (onePageValue * 1 + onePageValue)))
            {
                onPageNo = 1;
            }
            else if (getObjPos > -83 + (-1 * (onePageValue * 2 + onePageValue)))
            {
                onPageNo = 2;
            }
            else if (getObjPos > -83 + (-1 * (onePageValue * 3 + onePageValue)))
            {
                onPageNo = 3;
            }
            else
            {
                onPageNo = 4;
            }

            // Exactly one dot gets the "on" sprite at index 1, and every other dot gets the "off"
            // sprite at index 0.
            for (var xNum = 0; xNum < pageImageList.Length; xNum++)
            {
                if (onPageNo == xNum)
                {
                    pageImageList[xNum].sprite = pageOnOffList[1];
                }
                else
                {
                    pageImageList[xNum].sprite = pageOnOffList[0];
                }
            }
        }
    }

    public void MoveTitle()
    {
        StartCoroutine("WaitSeTime");
    }

    private IEnumerator WaitSeTime()
    {
        float sePlayTime = 0;
        // With volume off the scene loads without waiting, though PlaySE is still called.
        if (gameDataManagerObj.GetVolumeData())
        {
            sePlayTime = soundPlayerObj.GetSeLength(soundPlayerObj.SE_Button);
        }
        else
        {
            sePlayTime = 0f;
        }
        soundPlayerObj.PlaySE(soundPlayerObj.SE_Button);
        yield return new WaitForSeconds(sePlayTime);
        SceneManager.LoadScene("Scene_Title");
    }

    public void CenterGoScroll(Transform centerObjPos)
    {
        centerGoComponent.Recenter();
        centerGoComponent.CenterOn(centerObjPos);
    }
}
