/*
 * Rebuilds the mission list each time the panel is enabled. It grows the panel in, reads the
 * stored done-count and clears the grid. It then creates one MissionInfo row for each MISSION
 * record and chooses that row's button state. showClaimBtn and showCompleteImage act on _info, the
 * row created most recently, so they only make sense inside the read loop.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using Mono.Data.Sqlite;

public class MisionManage : MonoBehaviour {
	
	public GameObject _misson;
	
	//reference to Grid
	public Transform _Grid;
	
	
	public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;

    public static int _numberMisionDone;

    /// <summary>
    /// Each ConnectDB call opens a new connection into _conn; LoadInfoMission closes it once the
    /// read loop ends.
    /// </summary>
    public static int[] numberMission;

    private MissionInfo _info;

    private string path = string.Empty;

	void OnEnable()
    {
	    SoundManager.instance.SoundButtonClick();
        LeanTween.scale(gameObject,Vector3.one,0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
		_numberMisionDone = GameConstan.getNumberMission();
		LoadInfoMission ();
	}

	public void ConnectDB()
    {
		try
        {
            // The same path and copy rules as LoadData.ConnectDB, but without the PATH_DATABASE
            // override.
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
            if (!File.Exists (path)) {
				//Android
				WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
				while (!load.isDone) {}
				File.WriteAllBytes (path, load.bytes);
			}
		
			_conn = new SqliteConnection ("URI=file:" + path);
			_conn.Open ();
		} catch (Exception e) {
			Debug.Log (e.ToString ());
		}
		
	}

    public void LoadInfoMission()
    {
        if (_Grid.transform.childCount >= 1)
        {
            // Destroy takes effect at the end of the frame, so the old rows are still children
            // while the new ones are added.
            foreach (Transform child in _Grid.transform)
            {
                Destroy(child.gameObject);
                Debug.Log("da ton tai roi -------------");
            }
        }

        int temp = 0;
        long curCoin = PlayerController.curr_custom;
        ConnectDB();


        string qr_select = "select * from MISSION";
        _cmd = new SqliteCommand(qr_select, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            GameObject missionPrefab = Instantiate(_misson);
            missionPrefab.transform.SetParent(_Grid);
            missionPrefab.transform.localScale = Vector3.one;
            _info = missionPrefab.GetComponent<MissionInfo>();

            _info.txtMissionName.text = _reader.GetString(0);
            _info.txtMissionContent.text = _reader.GetString(1);
            _info.txtCoins.text = _reader.GetInt32(2).ToString();
            _info.txtXP.text = _reader.GetInt32(3).ToString();
            // A row counts as reached when column 4 is at least column 5. Column 6 equal to 1
            // shows the completed image; otherwise the claim button is shown.
            if (_reader.GetInt32(4) >= _reader.GetInt32(5))
            {
                if(_reader.GetInt32(6) == 1)
                    showCompleteImage ();
                else 
                {
                    // The first time a reached mission's name is not yet in PlayerPrefs, it is
                    // saved and the mission counter is incremented. A mission is therefore counted
                    // once across visits.
                    if(PlayerPrefs.HasKey(_info.txtMissionName.text))
                    {
                    showClaimBtn ();
                    }else{
                        showClaimBtn ();
                        GameConstan.isSaveSomeThing (_info.txtMissionName.text);
                        GameConstan.setNumberMission (1);
                    }
                }
            }
            temp++;
        }
		// Re-read after the loop so the value includes any missions counted just now.
		_numberMisionDone = GameConstan.getNumberMission ();
		Debug.Log ("show mission number done " + _numberMisionDone);
        

       _reader.Close();
       _conn.Close();
    }


    public void showClaimBtn()
    {
        _info.btnClaim_Off.gameObject.SetActive(false);
        _info.btnClaim_On.gameObject.SetActive(true);
    }
    public void showCompleteImage()
    {
        _info.btnClaim_Off.gameObject.SetActive(false);
        _info.btnClaim_On.gameObject.SetActive(false);
        _info.imgComplete.gameObject.SetActive(true);
    }
}
