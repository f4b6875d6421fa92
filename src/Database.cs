/*
 * Stores level progress and mission flags in a SQLite file. ConnectDB works out the file path for
 * the platform, copies the packaged database out on first run and opens the shared static
 * connection. Each update method calls ConnectDB first, runs its SQL through the shared _cmd and
 * then closes the connection. Because _conn and _cmd are static and replaced on every call, each
 * method relies on ConnectDB having just set _conn.
 */
using System;
using UnityEngine;
using System.IO;
using Mono.Data.Sqlite;
using System.Collections.Generic;

public class Database : MonoBehaviour {

	/// <summary>
	/// Replaced and opened by ConnectDB on each call, then closed by the update method that called
	/// it.
	/// </summary>
	public static SqliteConnection _conn;
	public static SqliteCommand _cmd;
	public static SqliteDataReader _reader;
	public  static string path = string.Empty;
	// Use this for initialization
	void Start () {

	}
	public static void ConnectDB()
	{
		try{
			// Android reads from persistentDataPath, a writable per-app folder. Other platforms
			// use the file beside the game data folder.
			if(Application.platform != RuntimePlatform.Android)
			{
				path = Application.dataPath+"/"+GameConstan.dataName;
			}
			else
			{
				path = Application.persistentDataPath+"/"+GameConstan.dataName;
			}
			// On first run the packaged copy is read from the package's assets folder through a
			// jar:file URL and written to path. The loop blocks until that read completes.
			if(!File.Exists(path))
			{		
				WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/"+ GameConstan.dataName);
				while (!load.isDone) {}
				File.WriteAllBytes(path, load.bytes);
			}
			// A file path saved under the PlayerPrefs key PATH_DATABASE wins over the computed
			// path, but only while that file still exists.
			if(PlayerPrefs.HasKey("PATH_DATABASE") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE")))
			{
				_conn = new SqliteConnection("URI=file:"+PlayerPrefs.GetString("PATH_DATABASE"));
			}
			else
			{
				_conn = new SqliteConnection("URI=file:"+path);
			}
			_conn.Open();
		}
		catch(Exception e)
		{
			// Errors are only logged and not rethrown, so callers go on to use _conn whatever its
			// state.
			Debug.Log (e.ToString ());
		}
	}
	public static void update_Star(int level, int star)
	{
		print ("database upste star");
		ConnectDB ();
		string query = "UPDATE GamePlay SET STAR=" + star + " WHERE LEVELS=" + level;
		_cmd = _conn.CreateCommand ();
		_cmd.CommandText = query;
		_cmd.ExecuteNonQuery ();
		_conn.Close ();
	}
	/// <summary>
	/// Records the stars and unlocks the following level in one connection, reusing one command
	/// with new text. Example: level 5, star 3 sets STAR=3 on LEVELS=5 and UNLOCK=1 on LEVELS=6.
	/// </summary>
	public static void update_Star_unlockl(int level , int star)
	{
		print ("database upste star and unlock");
		ConnectDB ();
		int nextN = level +1;
		string query = "UPDATE GamePlay SET STAR=" + star + " WHERE LEVELS=" + level;
		string query2 = "UPDATE GamePlay SET UNLOCK=1 WHERE LEVELS=" + nextN;
		_cmd = _conn.CreateCommand ();
		_cmd.CommandText = query;
		_cmd.ExecuteNonQuery ();
		_cmd.CommandText = query2;
		_cmd.ExecuteNonQuery ();
		_conn.Close ();
	}
	public static void update_unlockl(int level )
	{
		print ("database upste unlock");
		ConnectDB ();
		string query2 = "UPDATE GamePlay SET UNLOCK=1 WHERE LEVELS=" + level;
		_cmd = _conn.CreateCommand ();
		_cmd.CommandText = query2;
		_cmd.ExecuteNonQuery ();
		_conn.Close ();
	}

	public static void ResetDatabase()
	{
		ConnectDB ();
		// Walks levels 1 to 60 and clears STAR and UNLOCK on each. Level 1 is the exception: it is
		// written as unlocked so play can start again.
		for (int i = 1; i < 61; i++) {
			string query = "UPDATE GamePlay SET STAR=0 ,UNLOCK=0 WHERE LEVELS=" + i;
			string query2 = "UPDATE GamePlay SET UNLOCK=0 WHERE LEVELS=" + i;
			if (i == 1) {
				query = "UPDATE GamePlay SET STAR=0,UNLOCK=1 WHERE LEVELS=" + i;
			}
			_cmd = _conn.CreateCommand ();
			_cmd.CommandText = query;
			_cmd.ExecuteNonQuery ();
		}		
		_conn.Close ();
	}

	private static Dictionary<string , int> dicCurMis;

	/// <summary>
	/// Matches CONTENT exactly through a bound parameter. A null name is bound as an empty string.
	/// </summary>
	public static void update_isFinishMission(string name)
	{
		print ("database upste isfinish mission");
		ConnectDB();
		string query = "UPDATE MISSION SET IS_FINISH=1 WHERE CONTENT=@name";
		Debug.Log ("what's Name Missios :" + query + ":");
		_cmd = _conn.CreateCommand();
		_cmd.CommandText = query;
		_cmd.Parameters.AddWithValue("@name", name ?? string.Empty);
		_cmd.ExecuteNonQuery();
		_conn.Close();
	}
	public static void update_isDoneMission(string name)
	{
		print ("database upste isfinish mission");
		ConnectDB();
		string query = "UPDATE MISSION SET IS_DONE=1 WHERE CONTENT=@name";
		Debug.Log ("what's Name Missios :" + query + ":");
		_cmd = _conn.CreateCommand();
		_cmd.CommandText = query;
		_cmd.Parameters.AddWithValue("@name", name ?? string.Empty);
		_cmd.ExecuteNonQuery();
		_conn.Close();
	}

	/// <summary>
	/// Adds num to the running total held in GameConstan for the given key and writes the sum to
	/// CUR_RESULT. Every mission whose CONTENT contains the key is updated. Example: key COINS,
	/// _numberResultCoins 200, num 50 gives CUR_RESULT=250. An unlisted key leaves the result at 0.
	/// The GameConstan counter itself is not changed here.
	/// </summary>
	public static void update_missionCurResult(long num , string content)
	{
		print ("database upste Vever mission");
		ConnectDB();
		long numberResult = 0;
		switch (content) {
		case "SERVE":
			numberResult =  GameConstan._numberResultServe + num;
			break;
		case "DRINK":
			numberResult =  GameConstan._numberResultDrink + num;
			break;
		case "SANDWICH":
			numberResult =  GameConstan._numberResultSandwich + num;
			break;
		case "COINS":
			numberResult =  GameConstan._numberResultCoins + num;
			break;
		case "TIPS":
			numberResult =  GameConstan._numberResultTips + num;
			break;
		case "LOSE":
			numberResult =  GameConstan._numberResultLose + num;
			break;
		case "THROW":
			numberResult =  GameConstan._numberResultThrow + num;
			break;
		}
		string query = " UPDATE MISSION SET CUR_RESULT = " + (numberResult) + " WHERE CONTENT LIKE @content";
		Debug.Log ("what's Name Missios :" + query + ":");
		_cmd = _conn.CreateCommand();
		_cmd.CommandText = query;
		_cmd.Parameters.AddWithValue("@content", "%" + content + "%");
		_cmd.ExecuteNonQuery();
		_conn.Close();
	}
}
