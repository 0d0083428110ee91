/*
 * Plays background music and sound effects chosen by index from two AudioSource arrays, and
 * GameDataManager's volume flag decides whether anything sounds. Music always loops and only one
 * track plays at a time. Effects are forced not to loop, and with volume off a play request stops
 * every effect instead. An index past the end of its array falls back to entry 0, and the length
 * getters let callers wait for a clip to finish.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    public AudioSource[] BGMList;
    /// <summary>
    /// Title music and the button effect use index 0. The indices must match the order of the
    /// arrays assigned to the component.
    /// </summary>
    public int BGM_Title;
    public int BGM_Main = 1;
    public int BGM_Avatar = 2;

    public AudioSource[] SEList;
    public int SE_Button;
    public int SE_Jump = 1;
    public int SE_Drop = 2;
    public int SE_HighScore = 3;
    public int SE_UnlockAvatar = 4;
    public int SE_CriticalJump = 5;
    public int SE_Drop_2 = 6;
    public int SE_HighScore_Main = 7;

    GameDataManager gameDataManagerObj;

    // Use this for initialization
    void Start()
    {
        CheckGameDataManager();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayBGM(int bgm_No)
    {
        CheckGameDataManager();

        if (bgm_No >= BGMList.Length)
        {
            bgm_No = 0;
        }

        // Every music track is stopped first; with volume off none plays again.
        //サウンドの停止
        for (int i = 0; i < BGMList.Length; i++)
        {
            BGMList[i].Stop();
        }
        if (gameDataManagerObj.GetVolumeData())
        {
            if (!BGMList[bgm_No].loop)
            {
                BGMList[bgm_No].loop = true;
            }
            BGMList[bgm_No].Play();
        }
    }

    public float GetBgmLength(int bgm_No)
    {
        if (bgm_No >= BGMList.Length)
        {
            bgm_No = 0;
        }
        return BGMList[bgm_No].clip.length;
    }

    /////////// ここからＳＥ再生

    public void PlaySE(int se_No)
    {
        CheckGameDataManager();

        //配列指定がＳＥの数を超えた場合、０のＳＥを鳴らす
        if (se_No >= SEList.Length)
        {
            se_No = 0;
        }

        if (gameDataManagerObj.GetVolumeData())
        {
            if (SEList[se_No].loop)
            {
                SEList[se_No].loop = false;
            }
            SEList[se_No].Play();
        }
        else
        {
            //サウンドの停止
            for (int i = 0; i < SEList.Length; i++)
            {
                SEList[i].Stop();
            }
        }
    }

    public float GetSeLength(int se_No)
    {
        //配列指定がＳＥの数を超えた場合、０のＳＥを鳴らす
        if (se_No >= SEList.Length)
        {
            se_No = 0;
        }
        return SEList[se_No].clip.length;
    }

    /// <summary>
    /// The data manager is looked up lazily because PlayBGM and PlaySE can run before this object's
    /// Start, such as right after Instantiate.
    /// </summary>
    void CheckGameDataManager()
    {
        if (gameDataManagerObj == null)
        {
            gameDataManagerObj = FindObjectOfType<GameDataManager>();
        }
    }
}
