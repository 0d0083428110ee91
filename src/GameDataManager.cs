/*
 * Keeps the game's lasting state in one object that survives scene loads: heights and scores,
 * level and experience, lives with a timed refill, the chosen avatar, per-slot avatar display
 * values and a sound toggle. Most values sit both in a field and in PlayerPrefs. Each persisting
 * setter writes both and calls PlayerPrefs.Save at once, and several getters reload from
 * PlayerPrefs before returning. Awake loads or seeds the stored values and reads the level and
 * avatar CSV text assets from Resources into arrays of raw lines. The lookup methods split those
 * lines by comma on each call and skip row 0, so avatar slot n reads row n+1.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Collections.Generic;

public class GameDataManager : MonoBehaviour {
	private float nowMaxHeight = 0f;		//現在の最高到達点
	private float highScoreHeight;			//最高得点
	private float allScoreValue;			//トータル到達点
	private bool highScoreFlag = false;		//最高得点到達フラグ
	private bool rankingLoadFlag = false;	//ランキング用ロードフラグ
    private int nowLevelValue;              //現在のレベル
    private int nextLevelEXP;               //次のレベルまで必要な経験値
    private int nowLevelEXP;                //現在の経験値
    private string[] levelDataList;         //レベルデータリスト
    private int levelColumn_lv;             //レベルデータのレベル列
    private int levelColumn_nextEXP = 1;    //レベルデータの次のレベルまで必要経験値列
    private int levelColumn_jumpValue = 2;  //レベルデータのジャンプ力上がり値
    private string levelFileName = "LevelUp";
	private string dateTimeValue;			//時間保存用
	private int nowLifeValue;				//現在のライフ数
	private int countTimeValue;				//現在のライフタイマー
	private int lifeMax = 5;				//最大ライフ数
    private int avatarNo = 0;
    private string[] avatarDataList;
    private string[] avatarDataList_English;
    /// <summary>
    /// Column indexes into a comma-split row of the avatar CSV; the English file has its own
    /// layout, with name and text at columns 1 and 2.
    /// </summary>
    private int avatarColumn_No = 0;
    private int avatarColumn_Name = 1;
    private int avatarColumn_nextHeight = 3;
    private int avatarColumn_avatarSize = 4;
    private int avatarColumn_CollectionText = 5;
    private int avatarColumn_OpenFlag = 2;
    private int avatarColumn_PlusJumpNormal = 6;
    private int avatarColumn_PlusJumpCritical = 7;
    private int avatarColumn_DropSpeed = 8;
    private int avatarColumn_Name_English = 1;
    private int avatarColumn_Text_English = 2;
    /// <summary>
    /// Prefix for per-slot PlayerPrefs keys; slot 3 is stored under this prefix followed by "3".
    /// </summary>
    private string avatarDataName_Camera = "AvatarData_";
    /// <summary>
    /// Filled in the Inspector; GetAvatarSetListValue reads it with a bounds check.
    /// </summary>
    public int[] avatarSetList;
    public Sprite[] avatarSpriteList;
    private bool avatarUnlockFlag;
    public GameObject soundPlayerPrefab;
	private int frameCount = 0;
	private float prevTime = 0f;
	private string highScoreValueName = "HighScoreHeight";		//highScoreHeight保存ネーム
	private string allScoreValueName	  = "AllScoreValue";	//allScore保存ネーム
    private string nowLevelValueName = "NowLevelValue";         //nowLevelValue保存ネーム
    private string nowLevelEXPName = "NowLevelEXP";             //nowLevelEXP保存ネーム
	private string lifeTimeName	= "LifeTimeValue";				//lifeTime保存ネーム
	private string nowLifeName = "NowLifeValue";				//nowLife保存ネーム
	private string countTimeName = "CountTimeValue";			//countTime保存ネーム
    private string avatarNoName = "AvatarNoName";
    private string avatarListName = "AvatarList";
    private string avatarListEnglishName = "AvatarText_English";
    private string volumeDataName = "VolumeDataName";

    /// <summary>
    /// DontDestroyOnLoad keeps this object across scene loads. The loaders then fill the CSV
    /// arrays, which the level and avatar lookups need before any caller uses them.
    /// </summary>
    void Awake() {
		DontDestroyOnLoad(gameObject);
		SettingGameData();
        SettingLevelUpData();
		SettingLifeTime();
        SettingAvatarDate();
	}
	
	void Start() {
		frameCount = 0;prevTime = 0f;
	}
	void Update() {}

    /// <summary>
    /// GameDataManager(基礎データ)
    /// </summary>
    public void SettingGameData() {
		// The per-run best height starts at 0 while the stored high score is loaded; a missing key
		// is created with 0 so later reads find it.
		nowMaxHeight = 0f;
		if( PlayerPrefs.HasKey( highScoreValueName ) ) {
			highScoreHeight = PlayerPrefs.GetFloat( highScoreValueName, 0f );
		}else {
			SetHighScoreHeight( 0f );			
		}
    }
    public float GetNowMaxHeight() {
        return nowMaxHeight;
    }
    public void SetNowMaxHeight(float value) {
        nowMaxHeight = value;  
    }
	//nowMaxHeightを取得した値と比較し最高値を判定
    public bool CheckNowMaxHeight( float checkValue ) {
        if( checkValue > nowMaxHeight ){
			nowMaxHeight = checkValue;
			return true;
		}
		return false;
    }
    public float GetHighScoreHeight() {
		// Rereads PlayerPrefs on every call, so a value saved elsewhere is picked up; a missing
		// key is created with 0 and saved.
		if( PlayerPrefs.HasKey( highScoreValueName ) ) {
			highScoreHeight = PlayerPrefs.GetFloat( highScoreValueName, 0f );
		}else {
			SetHighScoreHeight( 0f );			
		}
        return highScoreHeight;
    }
    public void SetHighScoreHeight( float values ) {
        PlayerPrefs.SetFloat(highScoreValueName, values);
		PlayerPrefs.Save();
		highScoreHeight = values;
    }
    /// <summary>
    /// Held in memory only and never written to PlayerPrefs, so it resets when the app restarts.
    /// </summary>
    public void SetHighScoreFlag(bool value) {
        highScoreFlag = value;
    }
    public bool GetHighScoreFlag() {
        return highScoreFlag;
    }
    public float GetAllScoreValue() {
        // Like the high score, this is reloaded on each call and seeded with 0 on first use.
        if( PlayerPrefs.HasKey( allScoreValueName ) ) {
			allScoreValue = PlayerPrefs.GetFloat( allScoreValueName );
		}else {
			SetAllScoreValue( 0 );			
		}
        return allScoreValue;
    }
    public void SetAllScoreValue( float value ) {
        allScoreValue = value;
		PlayerPrefs.SetFloat(allScoreValueName, allScoreValue);
		PlayerPrefs.Save();
    }
    /// <summary>
    /// Held in memory only, unlike the score values.
    /// </summary>
    public void SetRankingLoadFlag(bool value) {
        rankingLoadFlag = value;
    }
    public bool GetRankingLoadFlag() {
        return rankingLoadFlag;
    }

    /// <summary>
    /// GameDataManager(レベルデータ)
    /// </summary>
    private void SettingLevelUpData() {
        // Seeds level 1 and 0 experience on first launch, and saves once only if a key was
        // created. It then loads the level CSV and caches the experience needed for the stored
        // level, so ReadLevelCsv must run before SetLevelCSVData.
        bool savePlayerFlag = false;
        //ゲーム中のレベル値取得
        if( PlayerPrefs.HasKey( nowLevelValueName ) ) {
			nowLevelValue = PlayerPrefs.GetInt( nowLevelValueName ); 
		}else {
            nowLevelValue = 1;
            PlayerPrefs.SetInt(nowLevelValueName, nowLevelValue);
            savePlayerFlag = true;
		}

        //ゲーム中のレベル用経験値取得
        if (PlayerPrefs.HasKey(nowLevelEXPName)) {
            nowLevelEXP = PlayerPrefs.GetInt(nowLevelEXPName);
        } else {
            nowLevelEXP = 0;
            PlayerPrefs.SetInt(nowLevelEXPName, nowLevelEXP);
            savePlayerFlag = true;
        }

        if (savePlayerFlag) {
            PlayerPrefs.Save();
        }

        //レベル用csv読込
        ReadLevelCsv();

        //レベル用csv内のデータ保持
        SetLevelCSVData(nowLevelValue);
    }

    //レベル用csv読込
    private void ReadLevelCsv() {
        // Collects the LevelUp asset line by line and then copies it into a fixed-size array.
        // Every line, including row 0, is kept, so the array index equals the level.
        int intResourceLine = 0;
        List<string> textResourceList = new List<string>();

        TextAsset csvLevelFile = Resources.Load(levelFileName) as TextAsset;
        StringReader levelReader = new StringReader( csvLevelFile.text );

        // Peek returns -1 once the text is exhausted, so the loop stops after the last line.
        while (levelReader.Peek() > -1) {
            //行リストに読み込んだ行を追加
            textResourceList.Add(levelReader.ReadLine());
            intResourceLine++;
        }

        //levelDate保存
        levelDataList = new string[intResourceLine];

        //Listデータへ
        intResourceLine = 0;
        foreach (string resourceLine in textResourceList) {
            //準備したstring配列変数へ1行ずつ書き込み
            levelDataList[intResourceLine] = resourceLine;
            intResourceLine++;
        }
    }

    public void SetLevelCSVData(int levelValue) {
        // The row index is the level itself. Level 0, negatives and levels past the last row leave
        // nextLevelEXP unchanged; for level 3 and a row "3,120,0.5", nextLevelEXP becomes 120.
        if(levelValue > 0 && levelValue < levelDataList.Length) {
            string[] levelColumns = levelDataList[levelValue].Split(',');
            nextLevelEXP = int.Parse(levelColumns[levelColumn_nextEXP]);
        }
    }
    public float GetLevelJumpValueCSVData(int levelValue) {
        float jumpValue = 0f;
        // Returns 0 for any level outside 1 to rows-1; otherwise it parses the third column as a
        // float.
        if (levelValue > 0 && levelValue < levelDataList.Length) {
            string[] levelColumns = levelDataList[levelValue].Split(',');
            jumpValue = float.Parse(levelColumns[levelColumn_jumpValue]);
        }
        return jumpValue;
    }
    public int GetNextLevelEXP() {
        return nextLevelEXP;
    }
    public int GetNowLevel() {
        return nowLevelValue;
    }
    /// <summary>
    /// Stores only the level; nextLevelEXP keeps the old level's value until SetLevelCSVData is
    /// called with the new one.
    /// </summary>
    public void SetNowLevel(int value) {
        nowLevelValue = value;
        PlayerPrefs.SetInt( nowLevelValueName, nowLevelValue ); 
		PlayerPrefs.Save();
    }
    public int GetNowEXP() {
        // Reloads from PlayerPrefs and creates the key with 0 if it is absent.
        if( PlayerPrefs.HasKey(nowLevelEXPName) ) {
            nowLevelEXP = PlayerPrefs.GetInt(nowLevelEXPName);
		}else {
			SetNowEXP(0);
		}
        return nowLevelEXP;
    }
    public void SetNowEXP(int value) {
        nowLevelEXP = value;
        PlayerPrefs.SetInt(nowLevelEXPName, nowLevelEXP); 
		PlayerPrefs.Save();
    }
	public int GetLevelDataListLength() {
		// The count includes row 0, so the highest level with data is this value minus one.
		return levelDataList.Length;
	}


    /// <summary>
    /// GameDataManager(ライフデータ)
    /// </summary>	
	private void SettingLifeTime() {
		// On first launch, seeds the reference time with now, lives with lifeMax and the refill
		// timer with 0, then saves once if any key was new.
		bool savePlayerFlag = false;
		//lifeTimeValue初期値設定
		if( PlayerPrefs.HasKey( lifeTimeName ) ) {
			dateTimeValue = PlayerPrefs.GetString( lifeTimeName  );
		} else {
			// The time is stored as a culture-formatted string, which SetLifeValue later reads
			// back with DateTime.Parse.
			dateTimeValue = DateTime.Now.ToString();
			PlayerPrefs.SetString( lifeTimeName, dateTimeValue );
			savePlayerFlag = true;
		}
		//nowLifeValue初期値設定
		if( PlayerPrefs.HasKey( nowLifeName ) ) {
			nowLifeValue = PlayerPrefs.GetInt( nowLifeName );
		} else {
			nowLifeValue = lifeMax;
			PlayerPrefs.SetInt( nowLifeName, nowLifeValue );
			savePlayerFlag = true;
		}
		//countTimeValue初期値設定
		if( PlayerPrefs.HasKey( countTimeName ) ) {
			countTimeValue = PlayerPrefs.GetInt( countTimeName  );
		} else {
			countTimeValue = 0;
			PlayerPrefs.SetInt( countTimeName, countTimeValue );
			savePlayerFlag = true;
		}	
		
		if( savePlayerFlag ) {
			PlayerPrefs.Save();
		}
	}
	public string GetLifeTime() {
		return dateTimeValue;
	}
	public void SetLifeTime( string value ) {
		dateTimeValue = value;
		PlayerPrefs.SetString( lifeTimeName, value  );
        PlayerPrefs.Save();
	}
	public int GetNowLife() {
		return nowLifeValue;
	}
	public void SetNowLife( int value ) {
		nowLifeValue = value;
		PlayerPrefs.SetInt( nowLifeName, nowLifeValue );
		PlayerPrefs.Save();
	}
	public int GetCountTime() {
		return countTimeValue;
	}
	public void SetCountTime( int value ) {
		countTimeValue = value;
		PlayerPrefs.SetInt( countTimeName, countTimeValue );
		PlayerPrefs.Save();
	}
	//最終ゲーム時間+経過時間を元にライフ数、ライフ時間をセット
	public void SetLifeValue() {
		//現在時間と最終時間保存をもとに差を取得
		TimeSpan span = DateTime.Now-DateTime.Parse(GetLifeTime());
		// Whole seconds elapsed since the stored reference time; the fraction is truncated.
		double sabunZentai = span.TotalSeconds;
		int zentai = (int)sabunZentai;
		
		//現在のLifeタイマー、現在のLifeの取得
		int nowLifeTime = GetCountTime();
		int lifeSum = 0;
		int nowLife = GetNowLife();
		
		//次回ライフ回復までの時間と差の時間を比較し、回復できる分を計算
		while( nowLifeTime < zentai ) {
			lifeSum++;
			//差を今の時間から引く
			zentai = zentai - nowLifeTime;
			//今の時間を最大値に
			nowLifeTime = FindObjectOfType<Scene_Title>().countMaxValue;
		}

		//現在のライフ + 計算されたライフ回復数が最大数を超えていたら最大数をセット
		if( lifeSum + nowLife > lifeMax ) {
			SetNowLife( lifeMax );
			SetCountTime( 0 );
		}else {
            //現在のLifeタイマー - 計算された時間を引き保存する
            SetNowLife(lifeSum + nowLife);
			SetCountTime( nowLifeTime - zentai );		
		}
	}


	/// <summary>
    /// GameDataManager(アバターデータ)
    /// </summary>   
    private void SettingAvatarDate() {
        // Seeds avatar 0 on first launch, then loads both avatar CSV files.
        bool savePlayerFlag = false;
        //ゲーム中のアバター番号取得
        if (PlayerPrefs.HasKey(avatarNoName)) {
            avatarNo = PlayerPrefs.GetInt(avatarNoName);
        } else {
            avatarNo = 0;
            PlayerPrefs.SetInt(avatarNoName, avatarNo);
            savePlayerFlag = true;
        }

        if (savePlayerFlag) {
            PlayerPrefs.Save();
        }

        //アバター用csv読込
        ReadAvatarCsv();
    }
    public int GetAvatarNo() {
        // Reads PlayerPrefs directly; if the key is missing, GetInt gives 0.
        avatarNo = PlayerPrefs.GetInt(avatarNoName);
        return avatarNo;
    }
    public void SetAvatarNo( int value ) {
        avatarNo = value;
        PlayerPrefs.SetInt( avatarNoName, avatarNo );
        PlayerPrefs.Save();
    }


    //アバター用csv読込
    private void ReadAvatarCsv() {
        // Reads the main and English avatar assets in lockstep. The loop is driven by the main
        // file only and takes one English line per main line, so both arrays get the main file's
        // line count and English rows match main rows by index.
        int intResourceLine = 0;
        List<string> textResourceList = new List<string>();
        List<string> textResourceList_English = new List<string>();

        TextAsset csvAvatarFile = Resources.Load<TextAsset>(avatarListName);
        TextAsset csvAvatarFile_English = Resources.Load<TextAsset>(avatarListEnglishName);
        StringReader avatarReader = new StringReader( csvAvatarFile.text );
        StringReader avatarReader_English = new StringReader( csvAvatarFile_English.text );

        while (avatarReader.Peek() > -1) {
            //行リストに読み込んだ行を追加
            textResourceList.Add(avatarReader.ReadLine());
            textResourceList_English.Add(avatarReader_English.ReadLine());
            intResourceLine++;
        }

        //avatarDate保存
        avatarDataList = new string[intResourceLine];
        avatarDataList_English = new string[intResourceLine];

        //Listデータへ
        intResourceLine = 0;
        foreach (string resourceLine in textResourceList) {
            //準備したstring配列変数へ1行ずつ書き込み
            avatarDataList[intResourceLine] = resourceLine;
            intResourceLine++;
        }
        intResourceLine = 0;
        foreach (string resourceLine in textResourceList_English) {
            //準備したstring配列変数へ1行ずつ書き込み
            avatarDataList_English[intResourceLine] = resourceLine;
            intResourceLine++;
        }
    }

    public int GetAvatarCSVData(int avatarValue ) {
        // The slot is shifted by one past row 0, so slot 0 reads row 1. An empty field or an
        // out-of-range row yields 0.
        int avatarNo = avatarValue + 1;
        string heightValue = GetAvatarDataList_Value( avatarNo, avatarColumn_nextHeight );
        int value = 0;
        if( !heightValue.Equals( string.Empty ) ) {
            value = int.Parse( heightValue );
        }
        return value;
    }
    public int GetAvatarSizeCSVData(int avatarValue) {
        int avatarNo = avatarValue + 1;
        string sizeValue = GetAvatarDataList_Value(avatarNo, avatarColumn_avatarSize);
        int value = 0;
        // Same lookup as GetAvatarCSVData, reading the size column instead.
        if (!sizeValue.Equals(string.Empty)) {
            value = int.Parse(sizeValue);
        }
        return value;
    }
    /// <summary>
    /// True only when the open-flag field parses to exactly 1; empty or other values give false.
    /// </summary>
    public bool GetAvatarOpenFlag(int avatarValue) {
        int avatarNo = avatarValue + 1;
        bool flag = false;
        string openFlagValue = GetAvatarDataList_Value(avatarNo, avatarColumn_OpenFlag);
        if (!openFlagValue.Equals(string.Empty)) {
            if ( int.Parse(openFlagValue) == 1) {
                flag = true;
            }
        }
        return flag;
    }
    
    public float GetAvatarBonusValue( int avatarValue, string columnName ) {
        int avatarNo = avatarValue + 1;
        float bonusFloat = 0f;
        string bonus = string.Empty;
        
        // An unrecognised column name leaves bonus empty, so the result is 0.
        switch( columnName ) {
            case "jumpNormal":
                bonus = GetAvatarDataList_Value(avatarNo, avatarColumn_PlusJumpNormal);
                break;
            case "jumpCritical":
                bonus = GetAvatarDataList_Value(avatarNo, avatarColumn_PlusJumpCritical);
                break;
            case "dropSpeed":
                bonus = GetAvatarDataList_Value(avatarNo, avatarColumn_DropSpeed);
                break;
        }
        
        if (!bonus.Equals(string.Empty)) {
            bonusFloat = float.Parse(bonus);
        }
        return bonusFloat;
    }
    public string GetAvatarCollectionText(int avatarValue, string columnName) {
        int avatarNo = avatarValue + 1;
        string collectionText = string.Empty;
        // Unrecognised names return an empty string. The English cases read the parallel English
        // array at the same row.
        switch (columnName) {
            case "avatarNameText":
                collectionText = GetAvatarDataList_Value( avatarNo, avatarColumn_Name );
                break;
            case "avatarCollectionText":
                collectionText = GetAvatarDataList_Value(avatarNo, avatarColumn_CollectionText);
                break;
            case "avatarName_English":
                collectionText = GetAvatarDataList_English( avatarNo, avatarColumn_Name_English );
                break;
            case "avatarText_English":
                collectionText = GetAvatarDataList_English(avatarNo, avatarColumn_Text_English);
                break;
        }
        return collectionText;
    }
    public bool CheckUseLanguage() {
        // True only for a Japanese system language, which lets callers choose between the main and
        // English text columns.
        string language = Application.systemLanguage.ToString();
        if (language == "Japanese") {
            return true;
        }       
        return false;
    }
    private string GetAvatarDataList_Value(int avatarNo, int columnNo) {
        string[] upTextCSV;
        string value = string.Empty;
        // Returns an empty string for row 0 and for rows outside the array. The row must have at
        // least columnNo+1 fields for the indexing to succeed.
        if (avatarNo > 0 && avatarNo < avatarDataList.Length) {
            upTextCSV = avatarDataList[avatarNo].Split(',');
            value = upTextCSV[columnNo];
        }
        return value;
    }
    private string GetAvatarDataList_English(int avatarNo, int columnNo) {
        string[] upTextCSV;
        string value = string.Empty;
        // Same rule as GetAvatarDataList_Value, applied to the English rows.
        if (avatarNo > 0 && avatarNo < avatarDataList_English.Length) {
            upTextCSV = avatarDataList_English[avatarNo].Split(',');
            value = upTextCSV[columnNo];
        }
        return value;
    }
    public int GetAvatarDataListLength() {
        return avatarDataList.Length;
    }
    public int GetAvatarSetListLength() {
        return avatarSetList.Length;
    }
    public int GetAvatarSetListValue(int value) {
        int returnValue = 0;
        // Out-of-range indexes return 0 rather than throwing.
        if( value >= 0 && value < avatarSetList.Length ) {
            returnValue = avatarSetList[value];
        }
        return returnValue;
    }
    public Sprite GetAvatarSpriteList(int spriteNo) {
        // Out-of-range indexes fall back to sprite 0, so the list must not be empty.
        if (spriteNo < 0 || spriteNo >= avatarSpriteList.Length) {
            spriteNo = 0;
        }
        return avatarSpriteList[spriteNo];
    }

    //3Dのアバター表示データ保存
    public void SetAvatarData_Camera(int setValue, int setNo) {
        // Each slot number gets its own key, so slots are saved independently.
        string saveValue = avatarDataName_Camera + setNo.ToString();
        PlayerPrefs.SetInt(saveValue, setValue);
        PlayerPrefs.Save();
    }
    public int GetAvatarData_Camera(int getNo) {
        string saveValue = avatarDataName_Camera + getNo.ToString();       
        // A missing key reads as 0, so callers use CheckAvatarData_Camera to tell "unset" from a
        // stored 0.
        return PlayerPrefs.GetInt( saveValue );
    }
    public bool CheckAvatarData_Camera( int checkNo ) {
        string saveValue = avatarDataName_Camera + checkNo.ToString();
        return PlayerPrefs.HasKey(saveValue);
    }
    //アバター解放時のフラグ保存
    public void SetUnlockAvatarFlag(bool value) {
        avatarUnlockFlag = value;
    }
    public bool GetUnlockAvatarFlag() {
        return avatarUnlockFlag;
    }
    //音のオン/オフデータを保存
    public void SetVolumeData() {
        // Toggles the stored setting: on (1 or a missing key) becomes 0, and off becomes 1. It
        // then asks Scene_Title to apply the change, which needs one in the scene.
        int setValue = 1;
        if ( GetVolumeData() ) {
            setValue = 0;
        }else {
            setValue = 1;
        }  
        PlayerPrefs.SetInt(volumeDataName, setValue);
        PlayerPrefs.Save();
        FindObjectOfType<Scene_Title>().SettingVolume();
    }
    public bool GetVolumeData() {
        // A missing key counts as sound on, through the default of 1.
        int getValue = PlayerPrefs.GetInt(volumeDataName, 1);
        if (getValue > 0) {
            return true;
        }
        return false;
    }
}
