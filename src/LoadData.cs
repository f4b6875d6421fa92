/*
 * Sets up the level map and reads level data from a SQLite file. Start marks boosts as unlocked by
 * the level reached, puts a star marker on a newly opened level, sets each level button's lock
 * state and star sprite from PlayerPrefs, scrolls the grid toward the current level and reads the
 * combo time. Each Load method opens a fresh connection through ConnectDB, runs one parameterised
 * query and copies the last matching row into GameSetting or a private field. It then closes the
 * reader and the connection. TimerCook and GetCurResult wrap two of these loads to return those
 * fields.
 */
using UnityEngine;
using System;
using System.IO;
using Mono.Data.Sqlite;

using System.Collections;
using System.Collections.Generic;

public class LoadData : MonoBehaviour
{
    /// <summary>
    /// Shared by every query method. Each call replaces the connection, command and reader.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    string path = string.Empty;

    public DragSelectLevel[] Drag_Level;

    public GameObject grid;

    public static LoadData instance = null;
    /// <summary>
    /// When set, Start clears it and auto-clicks the button for GameSetting.Num_Levels, so the map
    /// reopens on that level.
    /// </summary>
    public static bool fromUgrade;

    float FullLoading;
    int cookTime;

    int CurResultNumber;
    void Start()
    {
        instance = this;
        // "Levels" holds the highest level reached, defaulting to 1. Boost keys are only ever set
        // here, never cleared.
        int levelReached = PlayerPrefsX.GetInt("Levels", 1);
        if (levelReached >= GameConstan.levelOpenBoost1) PlayerPrefs.SetInt("startBoost1", 1);
        if (levelReached >= GameConstan.levelOpenBoost2) PlayerPrefs.SetInt("startBoost2", 1);
        if (levelReached >= GameConstan.levelOpenBoost3) PlayerPrefs.SetInt("startBoost3", 1);

		// A one-shot flag, cleared at once so the marker appears a single time. Level n maps to
		// Drag_Level[n - 1]; level 2 gets no marker.
		if (PlayerPrefsX.GetBool ("openNewLevel", false)) {
			PlayerPrefsX.SetBool ("openNewLevel", false);
			var numberLevel = PlayerPrefs.GetInt ("Levels");
			if (numberLevel != 2) {
				GameObject star = Instantiate (Resources.Load("Prefab/starUpgrade"),Vector3.one,Quaternion.identity) as GameObject;
				star.transform.parent = this.Drag_Level [numberLevel-1].transform;
				star.transform.localScale  = new Vector3 (0.8f,0.8f,1f);
				star.transform.localPosition = Vector3.zero;
				star.SetActive (true);
			}
		}
		
        for (int i = 0; i < Drag_Level.Length; i++)
        {
            int value = 0;
            // Level i + 1 is locked when it is beyond the level reached, unless unlock_all_level
            // is set. Example: with Levels = 5, indices 0–4 are unlocked and index 5 onward are
            // locked.
            if (i + 1 > PlayerPrefsX.GetInt("Levels", 1) && !GameSetting.unlock_all_level)
            {
                value = 0;
            }
            else
            {
                value = 1;
            }
            if (value == 0)
            {
                Drag_Level[i].imageButton.sprite = Resources.Load <Sprite>("MapScreen/level-lock");
                Drag_Level[i].star.enabled = false;

                Drag_Level[i].unlock = false;
                Drag_Level[i].textUnlock.SetActive(false);
                Drag_Level[i].textLock.SetActive(true);
            }
            else
            {

                Drag_Level[i].unlock = true;
                Drag_Level[i].star.enabled = true;

                Drag_Level[i].textUnlock.SetActive(true);
                Drag_Level[i].textLock.SetActive(false);
                int numberStar = PlayerPrefsX.GetInt("numberStar" + (i + 1), 0);
                Drag_Level [i].numberStar = numberStar;
                
                GameConstan.isSaveStar(numberStar, Drag_Level[i].idLevel.ToString());
                // A star count outside 0–3 leaves the button's star sprite unchanged.
                if (numberStar == 0)
                {
                    Drag_Level[i].star.sprite = Resources.Load<Sprite>("MapScreen/0star");
                }
                else if (numberStar == 1)
                {
                    Drag_Level[i].star.sprite = Resources.Load<Sprite>("MapScreen/1star");
                }
                else if (numberStar == 2)
                {
                    Drag_Level[i].star.sprite = Resources.Load<Sprite>("MapScreen/2star");
                }
                else if (numberStar == 3)
                {
                    Drag_Level[i].star.sprite = Resources.Load<Sprite>("MapScreen/3star");
                }
            }
        }

        

        if (fromUgrade == true)
        {
            fromUgrade = false;
            Drag_Level[GameSetting.Num_Levels-1].AutoClickLevel();

        }

        // A width/height ratio above 1.34 caps the scroll target at level 61, and narrower screens
        // cap it at 63.
        float widthScreen = Screen.width;
        float heightScreen = Screen.height;
        float tempScreen = widthScreen / heightScreen;
        int numberLevelCur = PlayerPrefsX.GetInt("Levels", 1);

        if (tempScreen > 1.34f)
        {
            if (numberLevelCur > 61)
                numberLevelCur = 61;

        
        }
        else
        {
            if (numberLevelCur > 63)
                numberLevelCur = 63;
        }

		// Each level band uses its own base offset, and the result is capped at 1560. Example: for
		// level 25 with its button at local x = 300, temp = 694 - 300 - 500 = -106. Levels below
		// 10 leave the grid where it is.
		if (numberLevelCur >= 41)
        {
            float temp = -697 - Drag_Level[numberLevelCur - 1].transform.localPosition.x - 500;
            if (temp > 1560) temp = 1560;

            grid.transform.localPosition = new Vector3(temp, grid.transform.localPosition.y, 0);
        }
        else if (numberLevelCur >= 21)
        {
            float temp = 694 - Drag_Level[numberLevelCur - 1].transform.localPosition.x - 500;
            if (temp > 1560) temp = 1560;

            grid.transform.localPosition = new Vector3(temp, grid.transform.localPosition.y, 0);
        }
        else if (numberLevelCur >= 10)
        {
            float temp = 2085 - Drag_Level[numberLevelCur - 1].transform.localPosition.x - 500;
            if (temp > 1560) temp = 1560;

            grid.transform.localPosition = new Vector3(temp, grid.transform.localPosition.y, 0);
        }
      
        // Runs last, after all the button setup.
        LoadValueParFromDB();
    }

    /// <summary>
    /// Picks the upgrade scene with the same restaurant threshold as LevelScreen.UpgradeScene.
    /// </summary>
    public void ScreenUpgrade()
    {
        if (GameSetting.Num_Levels < GameConstan.levelRestaurant2)
        {
            loadingDay(transform.root, GameConstan.time_run_animation_loading, GameConstan.id_scene_upgrade);
        }
        else
        {
            loadingDay(transform.root, GameConstan.time_run_animation_loading, GameConstan.id_scene_upgrade_1);
        }
        SoundManager.instance.SoundButtonClick();
    }

    /// <summary>
    /// Always goes to the second restaurant's upgrade scene, whatever the level.
    /// </summary>
    public void ScreenUpgrade1()
    {
        
        loadingDay(transform.root, GameConstan.time_run_animation_loading, GameConstan.id_scene_upgrade_1);
        SoundManager.instance.SoundButtonClick();
    }
 
    /// <summary>
    /// Non-Android builds read the file under dataPath, and Android reads it under
    /// persistentDataPath. If that file is absent, it is copied out of the APK's assets through a
    /// jar: URL, blocking until the download finishes. A PATH_DATABASE preference naming an
    /// existing file takes priority over the computed path. Any exception is only logged, and
    /// callers go on to query with whatever _conn holds.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
             
            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
            if(!File.Exists(path))
            {
                //Android
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!load.isDone)
                { }
                File.WriteAllBytes(path, load.bytes);
            }

			if (PlayerPrefs.HasKey ("PATH_DATABASE") && File.Exists (PlayerPrefs.GetString ("PATH_DATABASE"))) {
				_conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE"));
			} else {
				_conn = new SqliteConnection("URI=file:" + path);
			}
            
            _conn.Open();
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    public void LoadInfoGameplay(int idLevels)
    {
        ConnectDB();

        // The level is bound as a string parameter. If no row matches, every GameSetting value
        // keeps its previous level's value.
        string qr_select = "select * from GamePlay where LEVELS=@level";
        _cmd = new SqliteCommand(qr_select, _conn);
        _cmd.Parameters.AddWithValue("@level", idLevels.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            GameSetting.CUS_NUM = _reader.GetInt32(2);

            GameSetting.TIME_LEVEL = _reader.GetInt32(1);
            // Stored as a float but truncated, so 7.9 becomes 7.
            GameSetting.TIME_CUS = (int)_reader.GetFloat(6);

            GameSetting.STAR1 = _reader.GetInt32(3);
            GameSetting.STAR2 = _reader.GetInt32(4);
            GameSetting.STAR3 = _reader.GetInt32(5);
            GameSetting.STAR = _reader.GetInt32(15);

            GameSetting.NUM_FOOD = _reader.GetInt32(12);

            GameSetting.isFinish = _reader.GetInt32(13);
        }

        _reader.Close();
        _conn.Close();
    }

    public void LoadTimeCharacter(int idLevels)
    {
        ConnectDB();
        string qr_select = "select * from TimeInitCus where LEVELS=@level";
        _cmd = new SqliteCommand(qr_select, _conn);
        _cmd.Parameters.AddWithValue("@level", idLevels.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            // The first two columns are skipped, so the array size is FieldCount - 2. Example: 12
            // columns give 10 customer times.
            GameSetting.ListTimeCus = new float[_reader.FieldCount - 2];
            for (int x = 0; x < GameSetting.ListTimeCus.Length; x++)
            {
                if (_reader.IsDBNull(x + 2))
                {
                    // The int overload of Random.Range excludes its upper bound, so a NULL cell
                    // becomes 5, 6 or 7.
                    GameSetting.ListTimeCus[x] = UnityEngine.Random.Range(5, 8);
                }
                else
                {
                    GameSetting.ListTimeCus[x] = _reader.GetFloat(x + 2);
                }
            }
        }
        _reader.Close();
        _conn.Close();
    }

    public void LoadTimeCharacterRandom(int idLevels)
    {
        ConnectDB();
        string qr_select = "select * from TimeInitCus where LEVELS=@level";
        _cmd = new SqliteCommand(qr_select, _conn);
        _cmd.Parameters.AddWithValue("@level", idLevels.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {

            // Reads only the first two time columns, 2 and 3, with no NULL fallback.
            GameSetting.ListTimeCusRandom = new float[2];

            for (int x = 0; x < GameSetting.ListTimeCusRandom.Length; x++)
            {
                GameSetting.ListTimeCusRandom[x] = _reader.GetFloat(x + 2);
            }
        }
        _reader.Close();
        _conn.Close();
    }

    public void LoadFood(int idLevels)
    {
        ConnectDB();
        string qr_select = "select * from Food where LEVELS=@level";
        _cmd = new SqliteCommand(qr_select, _conn);
        _cmd.Parameters.AddWithValue("@level", idLevels.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            // Columns 1–3 of the Food row give the three food ids for the level.
            GameSetting.FoodID1 = _reader.GetInt32(1);
            GameSetting.FoodID2= _reader.GetInt32(2);
            GameSetting.FoodID3 = _reader.GetInt32(3);
        }
        _reader.Close();
        _conn.Close();
    }

    //Ham dung de load thinh gian nau cac mon an
    public void LoadDataUpgrade(int id, int index)
    {
        // Matches on product id and rank, both bound as strings. Column 2 of the matching row is
        // the cook time.
        ConnectDB();
        string qr_select = "select * from Upgrade where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(qr_select, _conn);
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            // cookTime keeps its last value when no row matches, so TimerCook can return another
            // item's cook time.
            cookTime = _reader.GetInt32(2);
        }
        _reader.Close();
        _conn.Close();
    }

    public int TimerCook(int id, int index)
    {
        LoadDataUpgrade(id, index);

        return cookTime;
    }

    //Ham dung de load mission
    public void LoadDataMission(string id)
    {
        ConnectDB();
        // Matches any mission whose CONTENT contains the given text. It sorts by FINISH_RESULT
        // descending and keeps the first row's CUR_RESULT. With no match, CurResultNumber keeps
        // the value from the previous call.
        string qr_select = "SELECT CUR_RESULT FROM MISSION WHERE CONTENT LIKE '%' || @content || '%'" + "order by FINISH_RESULT DESC limit '1'";
        _cmd = new SqliteCommand(qr_select, _conn);
        _cmd.Parameters.AddWithValue("@content", id);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            CurResultNumber = _reader.GetInt32(0);
        }
        _reader.Close();
        _conn.Close();
    }


    private void LoadValueParFromDB()
    {
        ConnectDB();
        // Reads only the SingleParams row for Level 1; column 2 gives the combo countdown time.
        string qr_select = "select * from SingleParams where Level=1";
        _cmd = new SqliteCommand(qr_select, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            GameSetting.timeCoutCombo = _reader.GetFloat(2);
        }
        _reader.Close();
        _conn.Close();
    }

    public int GetCurResult(string id)
    {
        LoadDataMission(id);
        return CurResultNumber;
    }

    /// <summary>
    /// Same delayed asynchronous scene load as LevelScreen.LoadNewScene.
    /// </summary>
    private IEnumerator LoadNewScene(int time, int idScene)
    {
       
        yield return new WaitForSeconds(time);
        AsyncOperation async = Application.LoadLevelAsync(idScene);
        while (!async.isDone)
        {
         
            yield return null;
        }
    }

    /// <summary>
    /// Same overlay-then-load sequence as LevelScreen.loadingDay, and it needs the same "Animlogo"
    /// child in the prefab.
    /// </summary>
    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
        StartCoroutine(this.LoadNewScene(timeAnimation, nextScene));
        GameObject obj = UnityEngine.Object.Instantiate(Resources.Load("Loading")) as GameObject;
        obj.transform.SetParent(transform);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        LoadingAnimation load = obj.transform.FindChild("Animlogo").GetComponent<LoadingAnimation>();
        load.Animation();

    }

}
