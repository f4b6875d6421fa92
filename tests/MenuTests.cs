/*
 * Plays the menu scene through the test player and checks what the menu reads from the remote
 * settings plist, its update and notice dialogs, and its unlock-all and reset buttons. Fresh
 * rebuilds the game's static state so that each test's constructor starts the game as if from a
 * cold start on that test's data folder. MenuWith then rewrites chosen keys in a copy of the
 * shipped plist, points the saved plist path at that copy and reloads the menu. Fresh.Sql opens
 * the game's SQLite file directly so tests can read single values the game has written.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using Assets.SimpleAndroidNotifications;
using Microsoft.Data.Sqlite;
using TheNextFlow.UnityPlugins;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// Starts the game again on the same data folder as a new process would: the game's statics back to their first values.
public static class Fresh
{
	/// <summary>
	/// Reset has to run before Player.Start, so the game's start-up code sees first values and not
	/// values left behind by an earlier test.
	/// </summary>
	public static void Start(string data)
	{
		Reset();
		Player.Start(data);
	}

	public static void Reset()
	{
		// Every type in the assembly that declares GameSetting is visited, and each is first
		// cleared and then re-initialised.
		foreach (var type in typeof(GameSetting).Assembly.GetTypes())
		{
			// Open generic types are skipped, because their static fields cannot be set and their
			// initializers cannot be called without type arguments.
			if (type.ContainsGenericParameters)
				continue;
			// DeclaredOnly means each static is cleared once, by the type that declares it.
			// Constants and readonly fields are left alone. Value-type fields get their default (0
			// or false), and reference fields get null.
			foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			// A type with no static constructor is finished once its fields are cleared.
			if (type.TypeInitializer == null)
				continue;
			// The dynamic method belongs to the type's module and skips visibility checks. It
			// emits a direct call to the static constructor, so the field initializers run again
			// over the cleared fields.
			var init = new DynamicMethod("init", null, Type.EmptyTypes, type.Module, true);
			var il = init.GetILGenerator();
			il.Emit(OpCodes.Call, type.TypeInitializer);
			il.Emit(OpCodes.Ret);
			init.Invoke(null, null);
		}
		// OpenDialog and the scheduled notifications live on plugin types outside the game's
		// assembly, so the loop above never reaches them.
		typeof(MobileNativePopups).GetProperty("OpenDialog").SetValue(null, null);
		NotificationManager.Scheduled.Clear();
	}

	/// <summary>
	/// The 3.5 s wait covers the loading screen and the switch to the map. The first menu test sees
	/// scene 1 still loaded at 2.5 s and scene 2 one second later.
	/// </summary>
	public static void ToMap()
	{
		Player.Tap("btnPlay");
		Player.Wait(3.5f);
	}

	/// <summary>
	/// Reads the UI Text component on the object found at the path.
	/// </summary>
	public static string Text(string path)
	{
		return Player.Find(path).GetComponent<Text>().text;
	}

	/// <summary>
	/// Pooling=False keeps a pooled connection from holding the file open after the using block.
	/// ExecuteScalar returns the first column of the first row, boxed. SQLite counts and sums come
	/// back as long, which is why callers compare them with 0L and 1L.
	/// </summary>
	public static object Sql(string data, string query)
	{
		using (var conn = new SqliteConnection("Data Source=" + Path.Combine(data, GameConstan.dataName) + ";Pooling=False"))
		{
			conn.Open();
			var cmd = conn.CreateCommand();
			cmd.CommandText = query;
			return cmd.ExecuteScalar();
		}
	}
}

/// <summary>
/// The constructor gives every test a fresh game on its own Data folder.
/// </summary>
public class MenuTests : GameTest
{
	public MenuTests()
	{
		Fresh.Start(Data);
	}

	/// <summary>
	/// Arguments alternate key and value. For ("Version", "1.1"), the code finds
	/// "&lt;key&gt;Version&lt;/key&gt;", then the first "&lt;string&gt;" after it, and replaces
	/// everything up to the next "&lt;/string&gt;" with 1.1. A key missing from the file gives -1
	/// to the outer IndexOf, and that call throws.
	/// </summary>
	void MenuWith(params string[] pairs)
	{
		string plist = Path.Combine(Data, "remote.plist");
		string text = File.ReadAllText(Path.Combine(Player.Assets, "HamburgerKC.plist"));
		for (int i = 0; i < pairs.Length; i += 2)
		{
			// Adding 8, the length of "<string>", makes at point to the first character of the old
			// value.
			int at = text.IndexOf("<string>", text.IndexOf("<key>" + pairs[i] + "</key>")) + 8;
			text = text.Substring(0, at) + pairs[i + 1] + text.Substring(text.IndexOf("</string>", at));
		}
		File.WriteAllText(plist, text);
		// The download flag is cleared and the saved plist path is set to a file URL, so the menu
		// loaded next takes its settings from this local copy.
		GameSetting.isCompleteDownloadPlist = false;
		PlayerPrefs.SetString(GameConstan.PATH_PLIST, "file://" + plist);
		Engine.LoadScene(1);
		// The short wait lets the reloaded scene run its start-up.
		Player.Wait(0.1f);
	}

	[Fact]
	public void TheMenuReadsTheRemoteSettingsAndPlayShowsTheLoadingThenTheMap()
	{
		// Without MenuWith, the values come from the shipped plist read during Fresh.Start:
		// version 1.0, menu ads OFF, and no dialog open.
		Assert.True(GameSetting.isCompleteDownloadPlist);
		Assert.Contains("<key>AdsOnMenu</key>", PlayerPrefs.GetString(GameConstan.KEY_CONTENT_PLIST));
		Assert.Equal("1.0", PlayerPrefs.GetString("Version"));
		Assert.Equal("OFF", PlayerPrefs.GetString("AdsOnMenu"));
		Assert.Null(MobileNativePopups.OpenDialog);
		Assert.Equal("Version 1.0", Fresh.Text("Canvas/version"));

		// The loading animation appears as soon as Play is tapped, and level 1 is saved as the
		// reached level. The scene still reads 1 at 2.5 s and reads 2 (the map) one second later.
		Player.Tap("btnPlay");
		Assert.True(Player.Find("Canvas/Loading(Clone)/Animlogo").activeInHierarchy);
		Assert.Equal(1, PlayerPrefs.GetInt("Levels"));
		Player.Wait(2.5f);
		Assert.Equal(1, Engine.SceneIndex);
		Player.Wait(1);
		Assert.Equal(2, Engine.SceneIndex);
		Assert.True(Player.Find("Grid/Level1").activeInHierarchy);
	}

	[Fact]
	public void ANewerVersionAsksToUpdateAndAForcedOneOffersNoLater()
	{
		// Version 1.1 is newer than the stored 1.0, so the dialog offers both Update and Later.
		// With ForceUpdate YES, Update is the last and only choice.
		MenuWith("Version", "1.1");
		Assert.Contains("[Update] [Later]", MobileNativePopups.OpenDialog);
		// Choosing Later closes the dialog, so the next assertion reads the dialog raised by the
		// second reload.
		Player.Dialog("Later");
		MenuWith("Version", "2.0", "ForceUpdate", "YES");
		Assert.EndsWith("[Update]", MobileNativePopups.OpenDialog);
	}

	[Fact]
	public void TheCustomNoticeShowsUntilAcceptedThenTheMenuAdShowsInstead()
	{
		MenuWith("CanshowCustomPopup", "YES");
		Assert.StartsWith("News: No news today. [Yes] [No]", MobileNativePopups.OpenDialog);
		// Accepting the notice sets ShowCustomPopUpInday to 1. The menu reloaded afterwards then
		// opens no dialog, even with menu ads switched ON.
		Player.Dialog("Yes");
		Assert.Equal(1, PlayerPrefs.GetInt("ShowCustomPopUpInday"));
		MenuWith("AdsOnMenu", "ON");
		Assert.Null(MobileNativePopups.OpenDialog);
		Assert.Equal("ON", PlayerPrefs.GetString("AdsOnMenu"));
	}

	[Fact]
	public void UnlockAllLevelOpensEveryLevelOnTheMapAndASecondTapClosesThem()
	{
		// The first tap unlocks every level and flips the button label, and level 60 shows as
		// unlocked on the map.
		Player.Tap("btnUnlockAll");
		Assert.Equal("Close All Level", Fresh.Text("btnUnlockAll/Text"));
		Fresh.ToMap();
		Assert.True(Player.Find("Level60").GetComponent<DragSelectLevel>().unlock);
		Assert.True(Player.Find("Level60/textUnlock").activeSelf);

		Engine.LoadScene(1);
		// After the menu is reloaded, two taps leave the label at Unlock All Level and level 2
		// locked again.
		Player.Tap("btnUnlockAll");
		Player.Tap("btnUnlockAll");
		Assert.Equal("Unlock All Level", Fresh.Text("btnUnlockAll/Text"));
		Fresh.ToMap();
		Assert.False(Player.Find("Level2").GetComponent<DragSelectLevel>().unlock);
	}

	[Fact]
	public void ResetUpgradesClearsThemAndGives1000Coins()
	{
		// With MeatUp at 3 and 5 coins in hand, the reset deletes the key, GameSetting.MeatUp
		// returns to 1, and 5 + 1000 gives 1005 coins.
		PlayerPrefs.SetInt("MeatUp", 3);
		GameConstan.AddCoin(5);
		Player.Tap("btnResetUpgrade");
		Assert.False(PlayerPrefs.HasKey("MeatUp"));
		Assert.Equal(1, GameSetting.MeatUp);
		Assert.Equal(1005, GameConstan.GetCoin());
	}

	[Fact]
	public void ResetGameTakesProgressAndTheDatabaseBackToLevelOne()
	{
		// Progress is set both in PlayerPrefs and in the database before the reset. Afterwards no
		// row has stars, and the UNLOCK sum over all rows is 1, coming only from level 1.
		PlayerPrefs.SetInt("Levels", 5);
		PlayerPrefs.SetInt("numberStar4", 3);
		Database.update_Star_unlockl(4, 3);
		Player.Tap("btnResetGame");
		Assert.False(PlayerPrefs.HasKey("Levels"));
		Assert.Equal(0L, Fresh.Sql(Data, "select count(*) from GamePlay where STAR > 0"));
		Assert.Equal(1L, Fresh.Sql(Data, "select sum(UNLOCK) from GamePlay where LEVELS = 1"));
		Assert.Equal(1L, Fresh.Sql(Data, "select sum(UNLOCK) from GamePlay"));
		Fresh.ToMap();
		Assert.True(Player.Find("Level1").GetComponent<DragSelectLevel>().unlock);
		Assert.False(Player.Find("Level2").GetComponent<DragSelectLevel>().unlock);
	}

	[Fact]
	public void AfterTheResetsALevelStillPausesWithTheRemoteSettings()
	{
		// Both resets run before level 1 is played, and pausing still works with AdsOnPause still
		// read as OFF from the remote settings.
		Player.Tap("btnResetUpgrade");
		Player.Tap("btnResetGame");
		PlayTests.Play(1);
		Player.Tap("btnPause");
		Assert.True(Player.Find("PopupPause").activeSelf);
		Assert.Equal("OFF", PlayerPrefs.GetString("AdsOnPause"));
	}
}
