/*
 * Refills lives over time. Start loads the base refill time from SQLite and may scale it from a
 * downloaded plist. It then sets the per-heart wait and the cap, 5 with half the wait when
 * "BoostShopHeart" exists and 3 otherwise, and credits hearts earned while the game was closed.
 * Update counts the live timer down and adds one heart each time it reaches zero. Every 2 seconds
 * SaveTime stores a timestamp and the partial progress, which updateState turns back into hearts.
 * Pausing schedules local notifications, and resuming recounts and cancels them.
 */
using UnityEngine;
using System;
using Mono.Data.Sqlite;
using Assets.SimpleAndroidNotifications;
using System.IO;
using PlistCS;
using System.Collections.Generic;
public class TimerHeart : MonoBehaviour
{
    /// <summary>
    /// The static starting value is replaced by the database value in Start before any wait is
    /// derived from it.
    /// </summary>
    public static float timeCoutHeart = GameConstan.timeCoutHeart; // 30 phut
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    /// <summary>
    /// Seconds until the next heart; isCoutingTimer says whether another heart is still due once it
    /// runs out.
    /// </summary>
    public static float timeLeft;
    public static float timeWait_1heart;
    public static bool isCoutingTimer;
    private int maxHeart;
    /// <summary>
    /// Scale on all refill times: 0.1 in test mode, otherwise 1; it stays at its default of 1 if
    /// the plist was never downloaded.
    /// </summary>
    public static float indexTime = 1;
    private bool isTestMode;
    private string path = string.Empty;
    void Start()
    {
        // The database load must come first, because the wait computed below multiplies the value
        // it writes.
        LoadTimeHearatFromDB();
        // The method is named by string, so renaming SaveTime stops the saving without any error;
        // the first call runs at once and then repeats every 2 s.
        InvokeRepeating("SaveTime", 0, 2);

        Debug.LogError("isComnpleteDownload Timerheart="+GameSetting.isCompleteDownloadPlist);
        if (GameSetting.isCompleteDownloadPlist)
        {
            // The plist text saved in PlayerPrefs must contain both TestModeBuild and
            // TestModeVersion, or the dictionary lookup throws. Test mode needs the saved version
            // to equal the app version and the build to equal the literal checked below.
            Dictionary<string, object> data = (Dictionary<string, object>)Plist.readPlistSource(PlayerPrefs.GetString("KEY_CONTENT_PLIST"));
            PlayerPrefs.SetString("TestModeBuild", data["TestModeBuild"].ToString());
            PlayerPrefs.SetString("TestModeVersion", data["TestModeVersion"].ToString());
            string PACKAGE_NAME = PlayerPrefs.GetString("TestMode_PN");
            string TestModeBuild = PlayerPrefs.GetString("TestModeBuild");
            string TestModeVersion = PlayerPrefs.GetString("TestModeVersion");

            if (TestModeVersion == Application.version && TestModeBuild == "7")
            {
                indexTime = 0.1f;
                isTestMode = true;
            }
            else
            {
                indexTime = 1;
                isTestMode = false;
            }
        }
        if (PlayerPrefs.HasKey("BoostShopHeart"))
        {
            // With a 30-minute base of 1800 s, the boosted wait is 900 s, and test mode cuts it to
            // 90 s.
            timeWait_1heart = timeCoutHeart * 0.5f * indexTime;
            maxHeart = 5;
        }
        else
        {
            timeWait_1heart = timeCoutHeart * indexTime;
            maxHeart = 3;
        }
        updateState();
    }
    void Update()
    {
        // Once timeLeft drops to zero or below, a heart is added. The next countdown starts fresh
        // from a full wait, and any overshoot is dropped.
        if (timeLeft > 0)
        {
            timeLeft -= Time.deltaTime;
            if (TopBarMap.instance)
            {
                TopBarMap.instance.txtTimeHeart.text = GameConstan.convertTime(timeLeft);
            }
        }
        else if (isCoutingTimer)
        {
            GameConstan.AddHeart(1);
            if (TopBarMap.instance)
            {
                TopBarMap.instance.updateHeart();
            }
            // The cap is checked after adding. With the boost, reaching 4 hearts starts another
            // 900 s countdown; reaching 5 stops the timer.
            if (PlayerPrefs.HasKey("BoostShopHeart") && GameConstan.GetHeart() < 5)
            {
                timeLeft = timeCoutHeart * 0.5f * indexTime;
            }
            else if (!PlayerPrefs.HasKey("BoostShopHeart") && GameConstan.GetHeart() < 3)
            {
                timeLeft = timeCoutHeart * indexTime;
            }
            else
            {
                isCoutingTimer = false;
            }
        }
    }
    private void updateState()
    {
        int heart = GameConstan.GetHeart();
        // This uses GameConstan.maxHeart rather than the local maxHeart. With a wait of 1800 s and
        // 2 hearts missing, 4000 s elapsed adds 2 and stops. 2500 s adds 1 and leaves 1800*2-2500
        // = 1100 s. 500 s leaves 1300 s.
        if (heart < GameConstan.maxHeart)
        {
            int number = GameConstan.maxHeart - GameConstan.GetHeart();
            DateTime oldDate = DateTime.Parse(PlayerPrefs.GetString("disAbleTimeHeart"));
            DateTime newDate = DateTime.Now;
            TimeSpan difference = newDate - oldDate;
            // The time since the last save plus the progress stored then gives the seconds of
            // refill earned since the current heart's countdown began.
            float secoundPlayed = (float)difference.TotalSeconds + PlayerPrefs.GetFloat("timeCountHeart");

            if (secoundPlayed >= number * timeWait_1heart)
            {
                GameConstan.AddHeart(number);
                isCoutingTimer = false;
            }
            else if (secoundPlayed < timeWait_1heart)
            {
                timeLeft = timeWait_1heart - secoundPlayed;
                isCoutingTimer = true;
            }
            else
            {
                int number_plus = (int)(secoundPlayed / timeWait_1heart);
                timeLeft = timeWait_1heart * (number_plus + 1) - secoundPlayed;
                GameConstan.AddHeart(number_plus);
                isCoutingTimer = true;
            }
        }
        if (TopBarMap.instance)
        {
            TopBarMap.instance.updateHeart();
        }
    }
    /// <summary>
    /// The countdown restarts only when a loss drops the count from the cap, 5 to 4 boosted or 3 to
    /// 2 normal. A loss from 2 to 1 keeps the running timeLeft.
    /// </summary>
    public static void Sub_1Heart()
    {
        GameConstan.AddHeart(-1);
        isCoutingTimer = true;
        if (PlayerPrefs.HasKey("BoostShopHeart") && GameConstan.GetHeart() == 4)
        {
            timeLeft = timeCoutHeart * 0.5f * indexTime;
        }
        else if (!PlayerPrefs.HasKey("BoostShopHeart") && GameConstan.GetHeart() == 2)
        {
            timeLeft = timeCoutHeart * indexTime;
        }
    }
    /// <summary>
    /// On pause the same state as SaveTime is written. One notification per missing heart fires at
    /// timeLeft + i*wait, and the last one says lives are full; for example, 2 missing with 300 s
    /// left and an 1800 s wait fire at 300 s and 2100 s. Reminders follow at 1, 7 and 30 days, or
    /// at 1, 2 and 3 minutes in test mode.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            if (PlayerPrefs.HasKey("BoostShopHeart"))
            {
                timeWait_1heart = timeCoutHeart * 0.5f * indexTime;
                maxHeart = 5;
            }
            else
            {
                timeWait_1heart = timeCoutHeart * indexTime;
                maxHeart = 3;
            }
            int heart = GameConstan.GetHeart();
            if (heart < maxHeart)
            {
                PlayerPrefs.SetString("disAbleTimeHeart", DateTime.Now.ToString());
                // The stored progress is the part of the wait already served, so an 1800 s wait
                // with 300 s left stores 1500.
                PlayerPrefs.SetFloat("timeCountHeart", timeWait_1heart - timeLeft);
                int num_heart_value = maxHeart - GameConstan.GetHeart();
                for (int i = 0; i < num_heart_value; i++)
                {
                    if (i == num_heart_value - 1)
                    {
                        GameSetting.showLocalNotification("Lives are full! Come back and cook some delicious food.", i * timeWait_1heart + timeLeft);
                    }
                    else
                    {
                        GameSetting.showLocalNotification("Yes! You have a life. Customers are waiting.", i * timeWait_1heart + timeLeft);
                    }
                }
            }
            if (isTestMode)
            {
                GameSetting.showLocalNotification("Where is our top chef today?", 60);
                GameSetting.showLocalNotification("We miss you! Come back and play", 2 * 60);
                GameSetting.showLocalNotification("Come back and see what you are missing. ", 3 * 60);
            }
            else
            {
                GameSetting.showLocalNotification("Where is our top chef today?", 24 * 3600);
                GameSetting.showLocalNotification("We miss you! Come back and play", 7 * 86400);
                GameSetting.showLocalNotification("Come back and see what you are missing. ", 30 * 86400);
            }
        }
        else
        {
            // Hearts are recounted from the saved time first, and then the scheduled notifications
            // are cancelled.
            updateState();
            NotificationManager.CancelAll();
        }
    }
    /// <summary>
    /// The wait and the cap are recomputed on every call, so buying the heart boost changes what is
    /// stored within 2 s.
    /// </summary>
    private void SaveTime()
    {
        if (PlayerPrefs.HasKey("BoostShopHeart"))
        {
            timeWait_1heart = timeCoutHeart * 0.5f * indexTime;
            maxHeart = 5;
        }
        else
        {
            timeWait_1heart = timeCoutHeart * indexTime;
            maxHeart = 3;
        }
        int heart = GameConstan.GetHeart();
        if (heart < maxHeart)
        {
            PlayerPrefs.SetString("disAbleTimeHeart", DateTime.Now.ToString());
            PlayerPrefs.SetFloat("timeCountHeart", timeWait_1heart - timeLeft);
        }
    }

    private void LoadTimeHearatFromDB()
    {
        ConnectDB();
        string sql = "select * from SingleParams where Level=1";
        _cmd = new SqliteCommand(sql, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            // The value in column index 3 is read as minutes and converted to seconds. If several
            // rows have Level=1 the last one wins; if none do, the earlier value stays.
            timeCoutHeart = (float)_reader.GetInt32(3) * 60;
        }
        _reader.Close();
        _conn.Close();
    }
    /// <summary>
    /// On a first run on Android the database is copied out of the APK, and the loop blocks until
    /// the read completes. A path saved under "PATH_DATABASE" is preferred when that file exists.
    /// Errors are only logged, and the caller goes on with whatever _conn holds.
    /// </summary>
    private void ConnectDB()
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
            if (!File.Exists(path))
            {
                var loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!loadDb.isDone) { }
                File.WriteAllBytes(path, loadDb.bytes);
            }
            if (PlayerPrefs.HasKey("PATH_DATABASE") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE")))
            {

                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE"));
            }
            else
            {
                _conn = new SqliteConnection("URI=file:" + path);
            }
            _conn.Open();
        }
        catch (System.Exception e)
        {
            Debug.Log(e.ToString());
        }
    }
}
