/*
 * Drives the lose screen shown after a failed level. When enabled, it pauses music, takes one
 * heart, increments the stored lost counter and the LOSE mission, logs an analytics event, plays
 * the entry animations, and picks icons and button layout from GameSetting state. The buttons then
 * lead to the map, a replay or the upgrade scene. Map and upgrade go through loadingDay, which
 * shows an overlay and loads the scene after a fixed delay; replay reloads level data and loads
 * gameplay directly. errorPlay selects the failed-rule view in ShowIamge and is cleared before
 * leaving.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public class GameLost : MonoBehaviour {
	[SerializeField] private Text txtConis;
	[SerializeField] private Text txtBarCoins;
	[SerializeField] private Image LoadBar;
	[SerializeField] private GameObject heart;
	[SerializeField] private GameObject typeError;
	[SerializeField] private GameObject iconTypeError;
	[SerializeField] private GameObject notErro;
	[SerializeField] private GameObject isError;
	[SerializeField] private GameObject error;
	[SerializeField] private GameObject iconTypeLv;
	[SerializeField] private GameObject character;
	[SerializeField] private GameObject imageTryAgain;
	[SerializeField] private GameObject buttonUpgrade;
	[SerializeField] private GameObject buttonBackMap;
	[SerializeField] private GameObject buttontReset;
	/// <summary>
	/// Only cleared in this class. When true, ShowIamge shows isError and hides notErro and error
	/// for outcomes that carry a rule icon.
	/// </summary>
	public static bool errorPlay;
	public AudioSource audio;
	public GameObject buyHeart;
	public GameObject UPgradeLost;
	public GameObject btnBackMap;
	public GameObject btnAgain;

	/// <summary>
	/// Singleton reference, reassigned each time the screen is enabled.
	/// </summary>
	public static GameLost intance;
	void OnEnable(){
		BackgroudMusic.Intance.PauseMusic();
		
		intance = this;
		// A negative coin total is shown, and measured on the bar, as 0.
		if(GameSetting.Current_Coins <=0){
			GameSetting.Current_Coins=0;
		}
		txtConis.text = GameSetting.Current_Coins.ToString ();
		txtBarCoins.text = TopBar.instance.txtCoins.text;
		// Progress toward the one-star target. For example, 150 coins with STAR1 at 300 fills half
		// the bar; ratios above 1 are clamped by Image.fillAmount.
		LoadBar.fillAmount = (float)GameSetting.Current_Coins /(float)GameSetting.STAR1 ;
		// Runs on every enable, so showing this screen again takes another heart.
		TimerHeart.Sub_1Heart ();
		StartCoroutine(waitTime(0.5f));
		audio.volume = SettingSoundMusic.volumSound;
		var indextGameLost = 0;
		// Reads with a default of 0, so the first loss stores 1. The lost and win totals are then
		// summed and passed to showSbrOrAds.
		indextGameLost =PlayerPrefs.GetInt(GameConstan.KEY_INDEX_GAME_LOST)+1;
		PlayerPrefs.SetInt(GameConstan.KEY_INDEX_GAME_LOST,indextGameLost);
		PlayerController.Mission(GameConstan.Mission_No6, 1);
		PlayerPrefs.Save();
		GameManage.instance.showSbrOrAds(PlayerPrefs.GetInt(GameConstan.KEY_INDEX_GAME_LOST)+PlayerPrefs.GetInt(GameConstan.KEY_INDEX_GAME_WIN));

		// The character slides in from 5 units to the right while shrinking from 5x scale. The
		// try-again image grows from 0.7 to 1.5, then settles back to 1 after a 0.7 second delay.
		iTween.MoveFrom(character, iTween.Hash("x",character.transform.position.x+5f,"time",1f));
		iTween.ScaleFrom(character, iTween.Hash("scale",Vector3.one*5f,"time",1f));

		imageTryAgain.transform.localScale = Vector3.one*0.7f;
		iTween.ScaleTo(imageTryAgain, iTween.Hash("scale",Vector3.one*1.5f,"time",0.5f));
		iTween.ScaleTo(imageTryAgain, iTween.Hash("delay",0.7f,"scale",Vector3.one,"time",0.5f));

		ShowIamge();
		GameManage.instance._StateGame= true;
		Dictionary<string, object> _params = new Dictionary<string, object>();
        _params["Lost_level"] = GameSetting.Num_Levels;
		// Sends the level number both as the event value and as the Lost_level parameter.
		FB.LogAppEvent("Lost_level", GameSetting.Num_Levels, _params);
		// Without activeUpgrade, or before either tutorial key exists, the upgrade button is
		// hidden and the two remaining buttons sit at x of plus and minus 100 instead of 185.
		if(!GameConstan.activeUpgrade){
			UPgradeLost.SetActive(false);
			btnBackMap.transform.localPosition = new Vector2(-100, -284);
			btnAgain.transform.localPosition = new Vector2(100, -284);
		}else{
			if(PlayerPrefs.HasKey("TutorialUpgrade") || PlayerPrefs.HasKey("TutorialRes2Day1")){
				UPgradeLost.SetActive(true);
				btnBackMap.transform.localPosition = new Vector2(-185, -284);
				btnAgain.transform.localPosition = new Vector2(185, -284);
			}else{
				UPgradeLost.SetActive(false);
				btnBackMap.transform.localPosition = new Vector2(-100, -284);
				btnAgain.transform.localPosition = new Vector2(100, -284);
			}
		}
	}
	void  animationText ()
	{
		

	}

	/// <summary>
	/// Picks the goal icon, and optionally a rule icon, from GameSetting.isFinish. Cases 1, 2, 5 to
	/// 9 and 11 use coin; cases 3, 10, 13 and 15 use heart; cases 4, 12 and 14 use dish-spoon.
	/// Cases without typeError show only the error panel. The rest also set no-angry, no-fire or
	/// icontr, and errorPlay chooses between isError and notErro plus error. Any other value leaves
	/// every object as it was.
	/// </summary>
	void ShowIamge(){
		switch(GameSetting.isFinish)
		{
		case 1:
			typeError.SetActive(false);
			error.SetActive(true);
			iconTypeLv.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/coin");
			break;
		case 2:
			typeError.SetActive(false);
			error.SetActive(true);
			iconTypeLv.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/coin");
			break;
		case 5:
		case 8:
			typeError.SetActive(true);
			if(errorPlay){
				isError.SetActive(true);
				notErro.SetActive(false);	
				error.SetActive(false);
			}else{
				isError.SetActive(false);
				notErro.SetActive(true);
				error.SetActive(true);
			}
			iconTypeError.GetComponent<Image>().sprite =Resources.Load<Sprite>("Icon/no-angry");
			iconTypeLv.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/coin");
			break;
		case 6:
		case 11:
			typeError.SetActive(true);
			if(errorPlay){
				isError.SetActive(true);
				notErro.SetActive(false);	
				error.SetActive(false);
			}else{
				isError.SetActive(false);
				notErro.SetActive(true);
				error.SetActive(true);

			}
			iconTypeLv.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/coin");
			iconTypeError.GetComponent<Image>().sprite =Resources.Load<Sprite>("Icon/no-fire");
			break;
		case 7:
		case 9:
			typeError.SetActive(true);
			if(errorPlay){
				isError.SetActive(true);
				notErro.SetActive(false);	
				error.SetActive(false);
			}else{
				isError.SetActive(false);
				notErro.SetActive(true);
				error.SetActive(true);
			}
			iconTypeLv.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/coin");
			iconTypeError.GetComponent<Image>().sprite =Resources.Load<Sprite>("Icon/icontr");
			
			break;
		case 3:
		case 10:
			typeError.SetActive(false);
			error.SetActive(true);
			iconTypeLv.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/heart");
			break;
		case 13:
			typeError.SetActive(true);
			iconTypeLv.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/heart");
			if(errorPlay){
				isError.SetActive(true);
				notErro.SetActive(false);	
				error.SetActive(false);
			}else{
				isError.SetActive(false);
				notErro.SetActive(true);
				error.SetActive(true);
			}
			iconTypeError.GetComponent<Image>().sprite =Resources.Load<Sprite>("Icon/no-angry");
			break;
		case 15:
			typeError.SetActive(true);
			iconTypeLv.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/heart");
			if(errorPlay){
				isError.SetActive(true);
				notErro.SetActive(false);	
				error.SetActive(false);
			}else{
				isError.SetActive(false);
				notErro.SetActive(true);
				error.SetActive(true);
			}
			iconTypeError.GetComponent<Image>().sprite =Resources.Load<Sprite>("Icon/icontr");
			break;
		case 4:
			typeError.SetActive(false);
			error.SetActive(true);
			iconTypeLv.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/dish-spoon");
			break;
		case 12:
			typeError.SetActive(true);
			iconTypeLv.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/dish-spoon");
			if(errorPlay){
				isError.SetActive(true);
				notErro.SetActive(false);	
				error.SetActive(false);
			}else{
				isError.SetActive(false);
				notErro.SetActive(true);
				error.SetActive(true);
			}
			iconTypeError.GetComponent<Image>().sprite =Resources.Load<Sprite>("Icon/icontr");
			break;
		case 14:
			typeError.SetActive(true);
			iconTypeLv.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/dish-spoon");
			if(errorPlay){
				isError.SetActive(true);
				notErro.SetActive(false);	
				error.SetActive(false);
			}else{
				isError.SetActive(false);
				notErro.SetActive(true);
				error.SetActive(true);
			}
			iconTypeError.GetComponent<Image>().sprite =Resources.Load<Sprite>("Icon/no-angry");
			break;;
		}
	}
	/// <summary>
	/// After 0.7 seconds, flies the heart icon. x moves to -100 over 1 s while y rises to 30 and
	/// then falls to -130, and scale grows to 1 and then shrinks to 0. Both chains end at the 1 s
	/// mark.
	/// </summary>
	IEnumerator waitTime(float time){
		yield return new WaitForSeconds(0.7f);
		heart.SetActive(true);
		LeanTween.moveLocalX(heart.gameObject, -100f,1f);

		LeanTween.moveLocalY(heart.gameObject, 30f,0.4f).setEase(LeanTweenType.easeInOutSine).setOnComplete(()=>{
			LeanTween.moveLocalY(heart.gameObject, -130f,0.6f);;
		});
		LeanTween.scale(heart.gameObject,Vector3.one,0.4f).setOnComplete(()=>{
			LeanTween.scale(heart.gameObject.gameObject, Vector3.zero,0.6f);;
		});
	}

	/// <summary>
	/// Restores normal time scale whenever the screen is hidden, so a pause does not carry into the
	/// next scene.
	/// </summary>
	void OnDisable(){
		Time.timeScale=1;
	}

	/// <summary>
	/// With a starter pack pending, the first press only shows that offer and clears the flag, so a
	/// second press is needed to leave. Otherwise it spawns a loading prefab, queues the map scene
	/// after time_run_animation_loading seconds, and resets time scale, errorPlay and muted audio.
	/// </summary>
	public void BackMap () {
		if(GameManage.instance.hasStaterPack){
			GameManage.instance.hasStaterPack = false;
			GameManage.instance.SPPopupShow();
			SoundManager.instance.SoundButtonClick();
		}
		else{
			// A paused game keeps its pause state; any other state becomes isPlaying.
			if(GameSetting._gameState != GameSetting.GameState.isPause){
				GameSetting._gameState = GameSetting.GameState.isPlaying;
			}
			HeartAnimationControl.isHeartAnimation=true;
			GameObject loadPrefab=(GameObject)Instantiate(Resources.Load("Prefab/loading"));
			loadPrefab.transform.SetParent(transform);
			loadPrefab.transform.localPosition = Vector3.zero;
			loadPrefab.transform.localScale = Vector3.one;
			loadPrefab.SetActive(true);

			loadingDay(transform.root,GameConstan.time_run_animation_loading,GameConstan.id_scene_map);
			Time.timeScale=1;
			errorPlay=false;
			GameManage.instance.ShowAdsLoading();
			if(AudioListener.volume == 0){
				AudioListener.volume = 1;
			}
		}

	}
	/// <summary>
	/// With no hearts left, opens the buy-heart panel and stays on this screen. Otherwise it
	/// reloads level info, random customer timing and food for the current level, then loads that
	/// restaurant's gameplay scene. The unmute at the end runs in both cases.
	/// </summary>
	public void Replay(){
		SoundManager.instance.SoundButtonClick();
		if(GameConstan.GetHeart()<1){
			buyHeart.SetActive(true);
		}else{
			if(GameSetting._gameState != GameSetting.GameState.isPause){
				GameSetting._gameState = GameSetting.GameState.isPlaying;
			}
			LoadData.instance.LoadInfoGameplay(GameSetting.Num_Levels);
			LoadData.instance.LoadTimeCharacterRandom(GameSetting.Num_Levels);
			LoadData.instance.LoadFood(GameSetting.Num_Levels);

			if(GameSetting.Num_Levels < GameConstan.levelRestaurant2){
				SceneManager.LoadScene(GameConstan.id_scene_gameplay);
			}else{
				SceneManager.LoadScene(GameConstan.id_scene_gameplay_1);
			}

			Time.timeScale=1;
			errorPlay=false;
		}

		if(AudioListener.volume == 0){
			AudioListener.volume = 1;
		}
	}
	public void UpgradeScene(){
		if(GameSetting.Num_Levels < GameConstan.levelRestaurant2){
			loadingDay(transform.root,GameConstan.time_run_animation_loading,GameConstan.id_scene_upgrade);
		}else{
			loadingDay(transform.root,GameConstan.time_run_animation_loading,GameConstan.id_scene_upgrade_1);
		}
		SoundManager.instance.SoundButtonClick();
	}

	/// <summary>
	/// Waits the given seconds in scaled time, then loads the scene asynchronously and yields each
	/// frame until the load is done.
	/// </summary>
	IEnumerator LoadNewScene(int time,int idScene)
	{
		yield return new WaitForSeconds (time);
		
		AsyncOperation async = Application.LoadLevelAsync (idScene);
		while (!async.isDone) {
			yield return null;
		}
	}
	/// <summary>
	/// The transform parameter hides the component's own transform, so the overlay is parented to
	/// whatever the caller passes, here always transform.root. The scene load is started first, and
	/// the overlay animates during its delay.
	/// </summary>
	public void loadingDay(Transform transform, int timeAnimation,int nextScene)
	{
		StartCoroutine(LoadNewScene(timeAnimation,nextScene));
		GameObject aniLoading =Instantiate(Resources.Load("Loading")) as GameObject;
		aniLoading.transform.SetParent(transform);
		aniLoading.transform.localPosition = Vector3.zero;
		aniLoading.transform.localScale = Vector3.one;
		// Expects the Loading prefab to contain an Animlogo child carrying LoadingAnimation.
		aniLoading.transform.FindChild("Animlogo").GetComponent<LoadingAnimation>().Animation();
	}
	/// <summary>
	/// Runs once, after the first OnEnable, and turns a paused state into isGameover, so the button
	/// handlers later see it as not paused.
	/// </summary>
	void Start()
	{
		if(GameSetting._gameState == GameSetting.GameState.isPause){
			GameSetting._gameState = GameSetting.GameState.isGameover;
		}
	}

}
