/*
 * Runs the level-complete screen. OnEnable grades the level into stars, saves progress to
 * PlayerPrefs and Database, and starts the intro tweens. Start, which Unity calls after that first
 * OnEnable, sets the button art, schedules the button's reveal, marks the game over and logs
 * analytics events. The animation is a chain of iTween callbacks: the character fade calls
 * beginAnimationWin, and starAnim drops one star whose landing calls oncomplete. oncomplete
 * advances i and restarts starAnim. Once i reaches the star count, animText counts up the coins,
 * then animRunValues counts up the second value. Its completion calls onCompletedAnim, which stops
 * the repeating sparkle.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Diagnostics;
using Assets.SimpleAndroidNotifications;
using System;
using System.Collections.Generic;
using Facebook.Unity;
using Debug = UnityEngine.Debug;

public class GameWin : MonoBehaviour {
	[SerializeField]private Text txtCoins;
	[SerializeField]private Text txtXP;
	[SerializeField]private Image[] imgStar;
	[SerializeField]private Image bonText;
	[SerializeField]private GameObject particalStar;
	[SerializeField]private GameObject coinIcon;
	[SerializeField]private GameObject XPicon;
	[SerializeField]private GameObject character;
	[SerializeField]private GameObject coinRound;
	[SerializeField]private GameObject xpRound;
	[SerializeField]private GameObject littleStar;
	[SerializeField]private GameObject btnGreat;

	/// <summary>
	/// Number of stars already dropped; it also indexes imgStar, so it must stay below 3 when used
	/// there.
	/// </summary>
	private int i;

	/// <summary>
	/// Stars earned, 1 to 3 once OnEnable matches an isFinish case; it stays 0 when no case
	/// matches.
	/// </summary>
	private int star;

	private int score;
	/// <summary>
	/// Second value shown after the coins (hearts or gems). It is left at 0 for coin-graded levels,
	/// whose second counter is hidden.
	/// </summary>
	private int numberScore;

	public GameObject fireWorkAnimation;


	void OnEnable()
	{
		BackgroudMusic.Intance.PauseMusic();
		btnGreat.SetActive (false);
		fireWorkAnimation.SetActive (true);
		// The character slides in from 5 units to the right and shrinks from 5x scale over one
		// second. At the same time its alpha rises from 0 to 1 in 0.7 s, and the end of that fade
		// starts the star sequence.
		iTween.MoveFrom(character , iTween.Hash("x" , character.transform.position.x + 5f , "time" , 1f));
		iTween.ScaleFrom(character , iTween.Hash("scale" , (Vector3.one * 5f) ,"time", 1f));

		iTween.ValueTo(this.gameObject,
			iTween.Hash(
				"from" , 0,
				"to" , 1,
				"time" , 0.7,
				"onupdate"  ,"changeAlphaVal",
				"onupdatetarget" , this.gameObject,
				"oncomplete" ,"beginAnimationWin",
				"oncompletetarget" , this.gameObject));
		// The sparkle repeats every 1.5 s from the first second until onCompletedAnim cancels it.
		InvokeRepeating("sparkleStar" , 1f, 1.5f);

		Immortal.instance.MuteSound ();
		// Example of grading: with STAR2 = 100 and STAR3 = 200, a counter of 90 gives 1 star, 150
		// gives 2 and 200 or more gives 3.
		switch(GameSetting.isFinish)
		{
		case 1:
		case 2:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 11:
			score = GameSetting.Current_Coins;
			// Coin-graded levels hide the second counter, since the coins are already shown.
			XPicon.transform.parent.gameObject.SetActive (false);
			if (GameSetting.Current_Coins < GameSetting.STAR2) {
				star = 1;
			} else if (GameSetting.Current_Coins >= GameSetting.STAR3) {
				star = 3;
			} else {
				star = 2;
			}
			break;

		case 3:
		case 10:
		case 13:
		case 15:
			score = GameSetting.Current_Coins;
			numberScore = GameSetting.Current_Heart;
			XPicon.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Icon/heart");
			txtXP.text = GameSetting.Current_Heart.ToString ();
			if (GameSetting.Current_Heart < GameSetting.STAR2) {
				star = 1;
			} else if (GameSetting.Current_Heart >= GameSetting.STAR3) {
				star = 3;
			} else {
				star = 2;
			}
			break;

		case 4:
		case 12:
		case 14:
			score = GameSetting.Current_Coins;
			numberScore = GameSetting.Current_Gems;
			XPicon.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Icon/dish-spoon");
			txtXP.text = GameSetting.Current_Gems.ToString ();
			if (GameSetting.Current_Gems < GameSetting.STAR2) {
				star = 1;
			} else if (GameSetting.Current_Gems >= GameSetting.STAR3) {
				star = 3;
			} else {
				star = 2;
			}
			break;
		}



		if (GameSetting.isTestGame) {
			star = 3;
		}


		// The PlayerPrefs key Levels holds the furthest level reached. With Levels = 5, winning
		// level 5 gives 6, which is greater, so this is a first clear: stars are saved, the next
		// level is unlocked in the database and openNewLevel is flagged. Replaying level 3 gives
		// 4, which is not greater, so only a better star count is written.
		int levels = GameSetting.Num_Levels + 1;
		if (levels > PlayerPrefsX.GetInt ("Levels", 1)) {
			PlayerPrefs.SetInt ("Levels", levels);
			PlayerPrefs.SetInt ("numberStar" + GameSetting.Num_Levels, star);
			Database.update_Star_unlockl (GameSetting.Num_Levels, star);
			PlayerPrefsX.SetBool ("openNewLevel", true);
			PlayerPrefs.Save ();
		} else {
			if (star > GameSetting.STAR) {
				PlayerPrefs.SetInt ("numberStar" + GameSetting.Num_Levels, star);
				Database.update_Star (GameSetting.Num_Levels, star);
			}
		}

		// Keeps the best coin total per level; an equal score leaves the old value.
		if (score > PlayerPrefsX.GetInt ("highScoreLevel" + GameSetting.Num_Levels, 0)) {
			PlayerPrefs.SetInt ("highScoreLevel" + GameSetting.Num_Levels, score);
		}

		GameManage.instance._StateGame = true;

		SoundGameWin();
	}
	void Start()
	{
		// star is already set because OnEnable ran first. The button appears after 3.2 s for three
		// stars and after 2.7 s otherwise.
		StartCoroutine (ActiveBtnGreat ());
		if (star < 3) {
			btnGreat.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("GameWin/good-btn");
		} else {
			btnGreat.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("GameWin/button-great");
		}
		GameConstan.IsGameWin = true;
		if (GameSetting._gameState == GameSetting.GameState.isPlaying) {
			GameSetting._gameState = GameSetting.GameState.isGameover;
		}

		int num = 0;
		// IndextGameWin counts wins across sessions and is passed to the rate prompt. Level 30
		// skips the prompt, and an unassigned reference there is only logged.
		num = PlayerPrefs.GetInt ("IndextGameWin") +1;
		PlayerPrefs.SetInt ("IndextGameWin",num);
		PlayerPrefs.Save ();
		if (GameSetting.Num_Levels != 30) {
			try {
				GameManage.instance.showRateCouter (PlayerPrefs.GetInt ("IndextGameWin"));
			} catch (UnassignedReferenceException) {
				Debug.LogError ("Error at show Rate counter...");
			}

		}


		// Two Facebook app events record the level won and the stars earned, with the level number
		// as the value to sum.
		var winParam = new Dictionary<string, object>();
		winParam["win_level"] = GameSetting.Num_Levels;
		FB.LogAppEvent("win_level", GameSetting.Num_Levels, winParam);

		var starEndGameParam = new Dictionary<string, object>();
		starEndGameParam["Number_star_level"] = star;
		FB.LogAppEvent("Number_star_level", GameSetting.Num_Levels, starEndGameParam);

	}
	#region ANIM WIN
	void sparkleStar()
	{
		// After a 0.5 s delay the small star makes one full turn over 1.25 s. It grows to 1.5x
		// during the first half and shrinks to 0.5x during the second, because the second scale is
		// delayed by half the time.
		float time = 1.25f;
		iTween.RotateBy (littleStar, iTween.Hash ("delay" , 0.5f , "z" , 1 , "time" , time , "easetype" , iTween.EaseType.linear));
		iTween.ScaleTo (littleStar, iTween.Hash ("delay" , 0.5f , "scale" , (Vector3.one * 1.5f) , "time" , (time / 2f) , "easetype" , iTween.EaseType.linear));
		iTween.ScaleTo (littleStar, iTween.Hash ("delay" ,( 0.5f + (time / 2f)) , "scale" , (Vector3.one * 0.5f) , "time" , (time / 2f) , "easetype" , iTween.EaseType.linear));
	}

	void beginAnimationWin()
	{ 
		// The first drop always runs, since i is 0 and not 3. Later calls from oncomplete pass the
		// real star count.
		StartCoroutine (starAnim (3));
	}
	void changeAlphaVal(float a)
	{
		character.GetComponent<Image> ().color = new Color (1f, 1f, 1f, a);
	}
	void onCompletedAnim()
	{
		CancelInvoke ();
	}
	void animText()
	{
		bonText.gameObject.SetActive (true);
		bonText.transform.localScale = Vector3.one * 0.7f;
		// The bonus text pops from 0.7x to 1.5x, then settles back to 1x after a 0.7 s delay.
		iTween.ScaleTo (bonText.gameObject, iTween.Hash ("scale" , Vector3.one * 1.5f , "time" , 0.5f));
		iTween.ScaleTo (bonText.gameObject, iTween.Hash ("delay" , 0.7f , "scale" , Vector3.one , "time" , 0.5f));

		coinRound.SetActive (true);
		iTween.ScaleFrom (coinRound, iTween.Hash ("scale" , Vector3.zero , "time" , 0.5f ));

		coinIcon.SetActive (true);
		// The coin icon flies in from position zero, growing from 0.1x scale and spinning twice in
		// one second.
		iTween.MoveFrom (coinIcon, iTween.Hash ("position" , Vector3.zero,"time" , 1f , "easetype" , iTween.EaseType.linear));
		iTween.ScaleFrom (coinIcon, iTween.Hash ("scale" , (Vector3.one * 0.1f) , "time" , 1f , "easetype" , iTween.EaseType.linear));
		iTween.RotateBy (coinIcon, iTween.Hash ("z" , 2 , "time" , 1f , "easetype" , iTween.EaseType.linear));
		txtCoins.gameObject.SetActive (true);
		score = GameSetting.Current_Coins;
		// Counts the coin text up from 0 to the coin total over one second. Its completion chains
		// to the second counter.
		iTween.ValueTo (this.gameObject,
			iTween.Hash ("from" , 0,
				"to" , score,
				"time" , 1f,
				"onupdate" , "changeValCoinTxt",
				"onupdatetarget" , this.gameObject,
				"oncomplete" , "animRunValues",
				"oncompletetarget" , this.gameObject));
	}

	void animRunValues()
	{
		xpRound.SetActive (true);
		iTween.ScaleFrom (xpRound, iTween.Hash ("scale" , Vector3.zero , "time" , 0.5f ));

		XPicon.SetActive (true);
		iTween.MoveFrom (XPicon, iTween.Hash ("position" , Vector3.zero,"time" , 1f , "easetype" , iTween.EaseType.linear));
		iTween.ScaleFrom (XPicon, iTween.Hash ("scale" , (Vector3.one * 0.1f) , "time" , 1f , "easetype" , iTween.EaseType.linear));
		iTween.RotateBy (XPicon, iTween.Hash ("z" , 2 , "time" , 1f , "easetype" , iTween.EaseType.linear));
		txtXP.gameObject.SetActive (true);
		// Its completion ends the chain by stopping the sparkle.
		iTween.ValueTo (this.gameObject, 
			iTween.Hash ("from" , 0 ,
				"to" , numberScore,
				"time" , 1f ,
				"onupdate" , "changeValXPTxt",
				"onupdatetarget" , this.gameObject,
				"oncomplete" , "onCompletedAnim",
				"oncompletetarget" , this.gameObject));

	}
	void changeValCoinTxt(int val)
	{
		txtCoins.text = "+" + val.ToString ();
	}
	void changeValXPTxt(int val)
	{
		txtXP.text = val.ToString ();
	}


	IEnumerator starAnim(int numStar)
	{
		float time = 0.25f;
		// Ends the chain once i equals the stars to show. Trace for star = 2: i 0 drops the first
		// star, then i 1 drops the second, then i 2 equals 2 and animText begins.
		if (i == numStar) {
			animText ();
			yield break;
		}
		yield return new WaitForSeconds (0.35f);
		int factor = 1;
		// Picks a random spin direction for each dropping star.
		if (UnityEngine.Random.Range (0, 2) == 0) {
			factor = -1;
		}
		Hashtable hash = new Hashtable ();
		hash.Add ("stars", numStar);
		// Guard keeps the imgStar index within its three entries. The star's child drops from 130
		// units above its local position in 0.25 s, and the landing calls oncomplete with the
		// hash.
		if (i < 3) {
			Transform childObj = imgStar [i].transform.GetChild (0);
			childObj.gameObject.SetActive (true);
			iTween.MoveFrom (childObj.gameObject , iTween.Hash ("y" , childObj.localPosition.y + 130f ,"islocal" , true , "time" , time , "easetype" , iTween.EaseType.linear , "oncomplete" , "oncomplete" , "oncompleteparams" , hash , "oncompletetarget" , this.gameObject));
			iTween.RotateBy (childObj.gameObject , iTween.Hash ("z" , 2 * factor , "time" , time , "easetype" , iTween.EaseType.linear));
		}

	}

	IEnumerator ActiveBtnGreat()
	{
		if (star == 3) {
			yield return new WaitForSeconds (3.5f - 0.3f);
		} else {
			yield return new WaitForSeconds (2.7f);
		}


		btnGreat.SetActive (true);
	}
	void oncomplete(object obj)
	{
		// Spawns the particle effect on the star that just landed, advances i and runs starAnim
		// again with the earned count.
		Hashtable hashData = (Hashtable)obj;

		int stars = (int)hashData ["stars"];
		i++;
		GameObject starEffect = Instantiate(particalStar);
		starEffect.transform.position = imgStar [i - 1].transform.position;
		StartCoroutine (starAnim (star));
	}
	#endregion
	void SoundGameWin()
	{
		// A new AudioSource is added on each enable. The clip depends on the stars: any count
		// other than 1 or 2 plays the three-star clip, at the volume held in SettingSoundMusic.
		AudioSource sound = this.gameObject.AddComponent <AudioSource>();
		if(star == 1)
		{
			sound.clip = Resources.Load<AudioClip>("Music/gamewin_1");
		}
		else if(star == 2)
		{
			sound.clip = Resources.Load<AudioClip>("Music/gamewin_2");
		}
		else
		{
			sound.clip = Resources.Load<AudioClip>("Music/gamewin_3");
		}
		sound.loop = false;
		sound.volume = SettingSoundMusic.volumSound;
		sound.Play();
	}
}
