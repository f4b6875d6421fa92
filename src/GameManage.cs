/*
 * Runs one restaurant level. OnEnable resets the per-level counters, builds state dictionaries for
 * the active pans and dishes, and starts two timers: InitChar, which reschedules itself, and a
 * one-second CountDownTimer. InitChar creates customer prefabs at spawn points and assigns each to
 * a free order slot. Update calls CheckGameOver every frame, which compares the level's goal
 * counter with GameSetting.STAR1 and opens the win, lose or buy-more popup. _StateGame latches
 * once such a popup opens, and the gem purchases clear it. GameWin then handles any rating,
 * starter-pack or ad prompt that showRateCouter and showSbrOrAds queued earlier, before it loads
 * the map scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using PlistCS;

public class GameManage : MonoBehaviour
{
    /// <summary>
    /// Item1 to Item10 get sprites in UpdateImage, and each sprite path depends on the upgrade
    /// level of one ingredient or machine.
    /// </summary>
    public Image Item1;
    public Image Item2;
    public Image Item3;
    public Image Item4;
    public Image Item5;
    public Image Item6;
    public Image Item7;
    public Image Item8;
    public Image Item9;
    public Image Item10;
    public Image Item11;
    #region Read files to control states
    //So luong khach hang
    public static int num_customer;
    //mo rong mat bang 
    public GameObject[] Square_Pan;
    public GameObject[] Clock_Square;
    /// <summary>
    /// OnEnable activates the first Dish_Hotdog_Num entries, and only when FoodID2 &gt; 0, so the
    /// array must be at least that long.
    /// </summary>
    public GameObject[] ListDish_Hotdog;
    public GameObject[] Effect_Done_Burger;
    //mo rong may
    public GameObject[] Round_Pan;
    public GameObject[] Clock_Round;
    /// <summary>
    /// OnEnable always activates the first Dish_Bugger_Num entries.
    /// </summary>
    public GameObject[] ListDish_Bugger;
    public GameObject[] Fried;
    public GameObject[] Effect_Done_Hotdog;
    //load san pham
    public Image[] Sausage;
    public Image[] Hotdog;
    public Image[] Meat;
    public Image[] Bugger;

    public GameObject RecycleBin;

    public GameObject ClockMachine;

    public GameObject Soda;
    public GameObject ClockCoke;

    public GameObject Background;
    public GameObject Coke1;
    public GameObject Coke2;
    public GameObject Coke3;
    public GameObject[] ClockCokeUp1;
    public GameObject[] ClockCokeUp2;
    /// <summary>
    /// Keys are "Sausage0", "Sausage1" and so on, one per active square pan, each starting at 0.
    /// OnEnable rebuilds it empty before filling it.
    /// </summary>
    public Dictionary<string, int> SetState_Square_Pan;
    /// <summary>
    /// Keys are "Hotdog0", "Hotdog1" and so on, one per active hotdog dish. They are added only
    /// when FoodID2 &gt; 0.
    /// </summary>
    public Dictionary<string, int> SetState_ListDish_Hotdog;
    /// <summary>
    /// OnEnable creates this empty.
    /// </summary>
    public Dictionary<string, int> Setstate_Machine;

    /// <summary>
    /// Keys are "Meat0", "Meat1" and so on, one per active round pan, each starting at 0.
    /// </summary>
    public Dictionary<string, int> SetState_Round_Pan;
    /// <summary>
    /// Keys are "Bugger0", "Bugger1" and so on, one per active burger dish.
    /// </summary>
    public Dictionary<string, int> SetState_ListDish_Bugger;
    /// <summary>
    /// OnEnable always adds exactly three entries, "Fried0" to "Fried2", each at 0.
    /// </summary>
    public Dictionary<string, int> List_Fried;

    /// <summary>
    /// Holds the single key "Machine", starting at 0.
    /// </summary>
    public Dictionary<string, int> StateMachine;
    #endregion
    /// <summary>
    /// InitChar and CheckGameOver index entries 0 to 3, so this needs at least four objects with a
    /// ListOrder component. A slot whose checkCus is true already has a customer assigned.
    /// </summary>
    public GameObject[] ListOrders;
    /// <summary>
    /// idSpawnpoint only takes the values 0 and 1, so two spawn points are read.
    /// </summary>
    public Transform[] Spawnpoints;
    public GameObject[] ListFireWork;
    static public List<GameObject> _listCus = null;
    /// <summary>
    /// Customer prefabs. _rand picks the next one and wraps back to 0 at Player.Length.
    /// </summary>
    public GameObject[] Player;
    /// <summary>
    /// Starts at a random 0 to 7 in OnEnable and goes up by one on every InitChar call.
    /// </summary>
    protected int _rand;
    public GameObject closed;
    public GameObject loading;
    /// <summary>
    /// CheckGameOver and RemoveAllCoin read entries 0 to 3.
    /// </summary>
    public GameObject[] coins;
    /// <summary>
    /// OnEnable assigns this, so other scripts reach the active manager through
    /// GameManage.instance.
    /// </summary>
    public static GameManage instance;
    #region variable check game result (win/lose)
    public Text _textMissionDone;
    public GameObject _gameWin;
    public GameObject _gameLose;
    public GameObject goldPopup;
    public GameObject _CusBuy;
    public GameObject gemPopup;
    public GameObject _gameMission;
    public static bool _isClaim = false;
    public GameObject backgroundMusic;
    public GameObject _CusBuyTime;
    /// <summary>
    /// Latches true when CheckGameOver opens a win or buy popup, which stops that popup from
    /// reopening every frame. NeedCusbuy, NeedTimeBuy and GameWin set it back to false.
    /// </summary>
    public bool _StateGame;
    /// <summary>
    /// Set true when InitChar finds any free order slot, and cleared only after a customer is
    /// created.
    /// </summary>
    public bool _checkInitCus;
    public GameObject popupPause;
    #endregion
    [HideInInspector]
    public static int _numberMissionDone;
    /// <summary>
    /// The order slot InitChar tries first. It starts at a random 0 to 3 and advances cyclically,
    /// going from 3 back to 0.
    /// </summary>
    public int idListOrder;
    public GameObject PopupStarterPack;
	public static int coutCombo;
	/// <summary>
	/// Static, so it keeps its value across instances. Update adds Time.deltaTime to it every
	/// frame.
	/// </summary>
	public static float coutTimeCombo = 0;
   
	/// <summary>
	/// Customers created this round, compared with GameSetting.CUS_NUM.
	/// </summary>
	public int CountCus;
	/// <summary>
	/// Set by ShowRate and consumed by GameWin, which shows the rating popup instead of leaving the
	/// level.
	/// </summary>
	public bool hasRate = false;
	/// <summary>
	/// Set by showSbrOrAds when a starter pack is due, and consumed by GameWin.
	/// </summary>
	public bool hasStaterPack = false;
	/// <summary>
	/// Set by showSbrOrAds, then read and cleared by ShowAdsLoading.
	/// </summary>
	public bool showAdsGameoverLoading = false;
	/// <summary>
	/// Counts PauseGame and ResumeGame calls. On the second call it returns to 0 and sets timeScale
	/// back to 1.
	/// </summary>
	private int settime = 0;
	/// <summary>
	/// Alternates between 0 and 1 in InitChar, and NeedCusbuy resets it to 0.
	/// </summary>
	private int idSpawnpoint; 
	Dictionary<string, System.Object> parameters = new Dictionary<string, object>();


	#region backgroundCruise
	/// <summary>
	/// displayTypeBackground only changes the sprites on backgroundCruise and tableCruise. This
	/// class never touches the indoor and outdoor objects.
	/// </summary>
	public GameObject backgroundCruise;
	public GameObject backgroundIndoor;
	public GameObject backgroundOutdoor;
	public GameObject tableCruise;
	public GameObject tableIndoor;
	public GameObject tableOutdoor;
    #endregion

    
	/// <summary>
	/// Each call handles at most one pending prompt, in priority order. First comes the one-time
	/// congratulation at level 30, then a queued rating popup, then a queued starter pack. Only
	/// when none applies does it bank the coins and start loading the map scene. Each flag is
	/// cleared before its prompt shows, so the next call moves on to the next step.
	/// </summary>
	public void GameWin()
	{
        if (GameSetting.Num_Levels == 30 && PlayerPrefs.GetInt("is_show_congrast") == 0)
        {
            showCongratualation();
            SoundManager.instance.SoundButtonClick();
        }
        else if (hasRate)
        {
            hasRate = false;
            ShowRatePopUp();
            SoundManager.instance.SoundButtonClick();
        }
        else if (hasStaterPack)
        {
            hasStaterPack = false;
            SPPopupShow();
            SoundManager.instance.SoundButtonClick();
        }
        else
        {
            AudioSource audioWin = _gameWin.GetComponent<AudioSource>();
            if (audioWin)
            {
                // Plays the loading_screen clip on the win popup's AudioSource, if that component
                // exists.
                audioWin.clip = Resources.Load<AudioClip>("Music/loading_screen");
                audioWin.Play();
            }

            // A game-over state is switched back to playing before the level is left.
            if (GameSetting._gameState == GameSetting.GameState.isGameover)
            {
                GameSetting._gameState = GameSetting.GameState.isPlaying;
            }
            _StateGame = false;
            GameConstan.IsGameWin = false;
            // The coins earned this level are added to the stored total here, once per exit
            // through this branch.
            GameConstan.AddCoin(GameSetting.Current_Coins);
            // This loading prefab goes under this object. loadingDay then adds a second "Loading"
            // prefab under the root and starts the scene load after time_run_animation_loading
            // seconds.
            GameObject clone = (GameObject)Instantiate(Resources.Load("Prefab/loading"));
            clone.transform.SetParent(this.transform);
            clone.transform.localPosition = Vector3.zero;
            clone.transform.localScale = Vector3.one;
            clone.SetActive(true);
            loadingDay(this.transform.root, GameConstan.time_run_animation_loading, GameConstan.id_scene_map);
            // Shows the level-complete interstitial only if showSbrOrAds set
            // showAdsGameoverLoading earlier.
            ShowAdsLoading();
        }
    }
    //end GameWin
    /// <summary>
    /// Games the over.
    /// </summary>
    public void GameOver()
	{
        _gameLose.SetActive(true);
    }

	/// <summary>
	/// For 2 gems, grants a fresh round of three customers. It resets CUS_NUM, num_customer,
	/// CountCus and the spawn point, clears _StateGame so CheckGameOver judges again, and restarts
	/// spawning one second later. With fewer than 2 gems it only opens the gem shop.
	/// </summary>
	public void NeedCusbuy() {
        SoundManager.instance.SoundButtonClick();
		if(GameConstan.GetGem() >= 2){
			_StateGame = false;	
			GameSetting.CUS_NUM = 3;
			num_customer = 0;
			idSpawnpoint = 0;
			CountCus = 0;
			TopBar.instance.txtCUS_NUM.text = GameSetting.CUS_NUM.ToString();
			// Spawning is restarted here because InitChar stops rescheduling itself once CountCus
			// reaches CUS_NUM.
			Invoke("InitChar", 1.0f);
			GameConstan.AddGem(-2);
			_CusBuy.SetActive(false);
			BackgroudMusic.Intance.PlayMusic();
			GameSetting._gameState = GameSetting.GameState.isPlaying;
		}
		else{
			gemPopupShow();
		}
	}

	/// <summary>
	/// For 2 gems, sets the clock to 30 seconds (it replaces the value rather than adding) and
	/// clears _StateGame. InitChar keeps polling every second while _CusBuyTime is open, so
	/// spawning resumes by itself once the popup is hidden.
	/// </summary>
	public void NeedTimeBuy() {
        SoundManager.instance.SoundButtonClick();
		if(GameConstan.GetGem() >= 2) {
			_StateGame = false;
			GameSetting.TIME_LEVEL = 30;
			TopBar.instance.updateProcessTimer();
			CountCus = 0;
			GameConstan.AddGem(-2);
			_CusBuyTime.SetActive(false);
			BackgroudMusic.Intance.PlayMusic();
			GameSetting._gameState = GameSetting.GameState.isPlaying;
		}
		else{
			gemPopupShow();
		}
	}
	/// <summary>
	/// Levels up to 35 use background type 1, and every later level uses type 2. UpdateImage calls
	/// this only in its first-restaurant branch.
	/// </summary>
	private void displayBG() {
		
		if(GameSetting.Num_Levels <= 35) {
			displayTypeBackground(1);
		}
		else {
			displayTypeBackground(2);
		}
		
	}
	/// <summary>
	/// Type 1 and the default case load the same sprites. Type 3 is never chosen by displayBG.
	/// </summary>
	private void displayTypeBackground(int typeBG) {
		switch(typeBG) {
		case 1:
			backgroundCruise.GetComponent<Image>().sprite = Resources.Load<Sprite>("BG-cruise");
			tableCruise.GetComponent<Image>().sprite = Resources.Load<Sprite>("table-cruise");
			break;
		case 2:
			backgroundCruise.GetComponent<Image>().sprite = Resources.Load<Sprite>("BG");
			tableCruise.GetComponent<Image>().sprite = Resources.Load<Sprite>("table-no");
			break;
		case 3:
			backgroundCruise.GetComponent<Image>().sprite = Resources.Load<Sprite>("BG-outdoor");
			tableCruise.GetComponent<Image>().sprite = Resources.Load<Sprite>("table-outdor");
			break;
		default:
			backgroundCruise.GetComponent<Image>().sprite = Resources.Load<Sprite>("BG-cruise");
			tableCruise.GetComponent<Image>().sprite = Resources.Load<Sprite>("table-cruise");
			break;
		}
		
	}

    /// <summary>
    /// Runs each time the object is enabled and resets the level. The Add calls below throw on
    /// duplicate keys, and they don't here only because each dictionary is recreated just before it
    /// is filled. Square pans and hotdog dishes are set up only when FoodID2 &gt; 0, while the
    /// three Fried entries and the round pans always are.
    /// </summary>
    void OnEnable()
	{
        instance = this;
        UpdateImage();
		PlayerController.hungry = false;
		num_customer = 0;
		GameSetting.Current_Coins = 0;
		GameSetting.Current_Heart = 0;
		GameSetting.Current_Gems = 0;
		// The integer Range excludes its upper bound, so the first customer prefab is one of
		// indices 0 to 7.
		_rand = UnityEngine.Random.Range(0,8);
        SetState_Round_Pan = new Dictionary<string, int>();
        SetState_Square_Pan = new Dictionary<string, int>();
		SetState_ListDish_Hotdog = new Dictionary<string, int>();
		SetState_ListDish_Bugger = new Dictionary<string, int>();
        Setstate_Machine = new Dictionary<string, int>();
		List_Fried = new Dictionary<string, int>();

        StateMachine = new Dictionary<string, int>();
        StateMachine.Add("Machine", 0);
        if(GameSetting.FoodID2 > 0) {
			// The counts come from GameSetting, so Square_Pan and the other arrays must be at
			// least that long or indexing throws.
			for(int i = 0; i < GameSetting.Square_Pan_Num; i++)
			{
				Square_Pan[i].SetActive(true);
				SetState_Square_Pan.Add("Sausage"+i, 0);
			}
        }
		for(int i = 0; i < 3; i++)
		{
			List_Fried.Add("Fried"+i, 0);
		}
		for(int i = 0; i < GameSetting.Round_Pan_Num; i++)
		{
			Round_Pan[i].SetActive(true);
			SetState_Round_Pan.Add("Meat"+i, 0);
		}

		for(int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
		{
			ListDish_Bugger[i].SetActive(true);
			SetState_ListDish_Bugger.Add("Bugger"+i, 0);
		}
        if(GameSetting.FoodID2 > 0) {
			for(int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
			{
				ListDish_Hotdog[i].SetActive(true);
				SetState_ListDish_Hotdog.Add("Hotdog"+i, 0);
			}
        }
		idListOrder = UnityEngine.Random.Range(0,4);
		#region init character to order
		// During the tutorial the first customer arrives after 3 to 5 seconds. Otherwise the delay
		// is drawn between ListTimeCusRandom[0] and ListTimeCusRandom[1].
		if(TutorialController.HasTutorial("TutorialDay1"))
			Invoke("InitChar",UnityEngine.Random.Range(3f,5f));
		else {
			Invoke("InitChar",UnityEngine.Random.Range(GameSetting.ListTimeCusRandom[0],GameSetting.ListTimeCusRandom[1]));
		}
        #endregion
        #region count down time for all levels
        // Calls CountDownTimer once right away and then once per second.
        InvokeRepeating ("CountDownTimer", 0f, 1f);

		// Each active booster (notFire, doubleCoin, fastCooking) uses up one of its stored uses
		// when the level starts.
		if(GameConstan.notFire) {
			GameConstan.AddNumberNotFire(-1);
		}
		if(GameConstan.doubleCoin) {
			GameConstan.AddNumberDoubleCoin(-1);
		}
		if(GameConstan.fastCooking) {
			GameConstan.AddNumberFastCook(-1);
		}
		_textMissionDone.text =GameConstan.getNumberMission().ToString();
		GameSetting.isFBLogin = true;
		GameSetting.isTestGame = false;
		_StateGame = false;
		// Loads interstitials for the two locations that PauseGame and ShowAdsLoading show later.
		AdsController.instance.AdMobLoadInter(AdsController.AdLocation.Pause);
		AdsController.instance.AdMobLoadInter(AdsController.AdLocation.LevelComplete);
        #endregion
    }

	/// <summary>
	/// Flips whether backgroundMusic is active and swaps the sprite on the ButtonSound child of
	/// popupPause.
	/// </summary>
	public void toggleMusic()
	{
		if (backgroundMusic.activeSelf) {
			popupPause.transform.FindChild("ButtonSound").GetComponent<Image>().sprite = Resources.Load<Sprite>("sound-btn-on");
			backgroundMusic.SetActive(false);
		} 
		else {
			popupPause.transform.FindChild("ButtonSound").GetComponent<Image>().sprite = Resources.Load<Sprite>("sound-btn-off");
			backgroundMusic.SetActive(true);
		}
	}

	/// <summary>
	/// The pause state and the click sound are set before the goldPopup check, so they still happen
	/// while the gold popup is open. The settime toggle is followed by an unconditional timeScale =
	/// 0, so this call always freezes the game. From settime 0 it leaves settime at 1, and
	/// ResumeGame then brings it to 2, sets timeScale 1 and resets it to 0.
	/// </summary>
	public void PauseGame()
	{
		GameSetting._gameState = GameSetting.GameState.isPause;
		SoundManager.instance.SoundButtonClick();
		if(goldPopup.activeInHierarchy)
			return;
		settime++;
		if(settime == 1)
		{
			Time.timeScale = 0;	
		}
		else
		{
			Time.timeScale = 1;
			settime = 0;
		}
		Time.timeScale = 0;	
		popupPause.SetActive(true);
		// Parses the plist stored under KEY_CONTENT_PLIST. Indexing contents throws if the
		// AdsOnPause key is missing.
		Dictionary<string, object> contents = (Dictionary<string, object>)Plist.readPlistSource(PlayerPrefs.GetString("KEY_CONTENT_PLIST"));
		
		PlayerPrefs.SetString("AdsOnPause",contents["AdsOnPause"].ToString());
		string onAdmob = PlayerPrefs.GetString("AdsOnPause");
		// The pause interstitial shows only when the value is exactly "ON".
		if(onAdmob=="ON"){
			AdsController.instance.ShowAdMobInter(AdsController.AdLocation.Pause);
		}

	}
	/// <summary>
	/// Worked trace: PauseGame leaves settime at 1. This call raises it to 2, takes the else
	/// branch, restores timeScale 1 and resets settime to 0.
	/// </summary>
	public void ResumeGame()
	{

		settime++;
		if(settime == 1)
		{
			Time.timeScale = 0;	
		}
		else
		{
			Time.timeScale = 1;
			settime = 0;
		}
	}

	public void QuitMission(){
		_gameMission.gameObject.SetActive(false);
	}
		
    #region processing the character
    /// <summary>
    /// Creates at most one customer per call and schedules its own next call with Invoke, so
    /// spawning continues only along paths that reschedule. Nothing happens once the win or lose
    /// popup is active. The first group of isFinish values is customer-limited and stops when
    /// CountCus reaches CUS_NUM. The second group is time-limited and has no count cap.
    /// </summary>
    public void InitChar()
	{
		if(_gameWin.active || _gameLose.active) {
			return;
		}
			
		// idSpawnpoint alternates between spawn points 0 and 1 unless the tutorial forces 0.
		idSpawnpoint++;
		if(idSpawnpoint > 1)
			idSpawnpoint = 0;
        // Both tutorials force order slot 0 and spawn point 0.
        if(TutorialController.isTutorial || TutorialRes2.isTutorial) {
            idListOrder = 0;
            idSpawnpoint = 0;
        }
		// For isFinish values not listed in either group, nothing is created and no further call
		// is scheduled, though _rand still advances.
		switch(GameSetting.isFinish) 
		{
		case 1:
		case 3:
		case 4:
		case 5:
		case 9:
		case 11:
		case 12:
		case 13:
		case 14:
		case 15:
			if(CountCus < GameSetting.CUS_NUM)
			{	
				// Sets _checkInitCus when any of the four slots is free. It is not cleared here
				// when none are free.
				for(int k=0; k<4;k++){
					if(ListOrders[k].GetComponent<ListOrder>().checkCus == false){
						_checkInitCus = true;
						break;
					}
				}
				// A true result means a tutorial is holding spawning, so the method checks again
				// one second later.
				if(CheckOutInitCustomer()) {
					Invoke("InitChar",1.0f);
				}
				else if(_checkInitCus == true  && _CusBuyTime.activeInHierarchy == false)
				{
					// Walks the slots from idListOrder, wrapping from 3 to 0, and uses the first
					// one whose checkCus is false.
					while (true) {
						if (ListOrders [idListOrder].GetComponent<ListOrder> ().checkCus == false) {
							GameObject clone;
							// The clone is parented under Background with worldPositionStays
							// false, then its localPosition is set again. Sibling index 0 makes
							// Background draw it before, and so behind, its other children.
							clone = (GameObject)Instantiate (Player [_rand], Spawnpoints [idSpawnpoint].localPosition, Quaternion.identity);
							clone.transform.SetParent (Background.transform, false);
							clone.transform.localPosition = Spawnpoints [idSpawnpoint].localPosition;
							clone.transform.SetSiblingIndex (0);
							// The customer walks to this slot. indexCustomer is _rand + 1, which
							// makes it 1-based.
							clone.GetComponent<PlayerController> ()._target = ListOrders [idListOrder].transform;
							clone.GetComponent<PlayerController> ().indexCustomer = _rand + 1;
							//khoi tao xac suat xuat hien khach hang thap` nhat 3s 1 lan				
							if (CountCus < GameSetting.CUS_NUM) {
								Invoke ("InitChar", UnityEngine.Random.Range (GameSetting.ListTimeCusRandom [0], GameSetting.ListTimeCusRandom [1]));
							}
							CountCus++;
							if (CountCus == GameSetting.CUS_NUM) {
								closed.SetActive (true);
							}
							ListOrders [idListOrder].GetComponent<ListOrder> ().checkCus = true;
							// The top bar shows customers still to come. With CUS_NUM 3, after the
							// first customer it shows 3 - 1 = 2.
							TopBar.instance.txtCUS_NUM.text = (GameSetting.CUS_NUM - CountCus).ToString ();
							TopBar.instance.numberCus = GameSetting.CUS_NUM - CountCus;
							TopBar.instance.updateProcess ();
							_checkInitCus = false;
							break;
						} else {
							if (idListOrder < 3) {
								idListOrder++;
							} else {
								idListOrder = 0;
							}
						}
					}
				}
				else{
					Invoke ("InitChar", 1.0f);
				}
			}
			break;
		case 2:
		case 6:
		case 7:
		case 8:
		case 10:
			// In time-limited levels every created customer schedules the next call, with no
			// CUS_NUM check and no top-bar update.
			for(int k=0; k<4;k++){
				if(ListOrders[k].GetComponent<ListOrder>().checkCus == false){
					_checkInitCus = true;
					break;
				}
			}
			if(CheckOutInitCustomer()) {
				Invoke("InitChar",1.0f);
			}
			else if(_checkInitCus == true && _CusBuyTime.activeInHierarchy == false)
			{
				while(true)
				{
					if(ListOrders[idListOrder].GetComponent<ListOrder>().checkCus==false){
						GameObject clone;
						clone = (GameObject)Instantiate(Player[_rand], Spawnpoints[idSpawnpoint].localPosition, Quaternion.identity);
						clone.transform.SetParent(Background.transform, false);
						clone.transform.localPosition  = Spawnpoints[idSpawnpoint].localPosition;
						clone.transform.SetSiblingIndex(0);
						clone.GetComponent<PlayerController>()._target = ListOrders[idListOrder].transform;
						clone.GetComponent<PlayerController>().indexCustomer = _rand + 1;
						Invoke("InitChar", UnityEngine.Random.Range(GameSetting.ListTimeCusRandom[0],GameSetting.ListTimeCusRandom[1]));
						CountCus++;
						ListOrders[idListOrder].GetComponent<ListOrder>().checkCus = true;
						_checkInitCus = false;
						break;
					}
					else{
						if(idListOrder < 3){
							idListOrder++;
						}
						else{
							idListOrder = 0;
						}
					}
				}
			}
			else{
				Invoke("InitChar",1.0f);
			}
			break;
		}

		// Advances on every call, even when no customer was created, so the customer prefabs cycle
		// in order.
		_rand = _rand+1;
		if(_rand >= Player.Length)
		{
			_rand = 0;
		}
	}//end InitChar
    #endregion
    #region processing any events
    // Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Home)) {
			GameSetting.PopupAlertConfirm("Home key", "you are clicking on home key", "Ok");
		}
		coutTimeCombo += Time.deltaTime;
		CheckGameOver();
	}

	/// <summary>
	/// Customer-limited levels wait for a result while any customer's local x is strictly between
	/// -700 and 700, or while any of the first four coins is active. Then the case for isFinish
	/// compares that level's counter (coins, hearts or gems) with STAR1. Customer-limited levels
	/// need num_customer == CUS_NUM, and timed levels need TIME_LEVEL to reach 0. Falling short
	/// opens the matching buy popup, and meeting the goal opens _gameWin.
	/// </summary>
	void CheckGameOver()
	{
		if(GameSetting.isFinish == 1 
			|| GameSetting.isFinish == 3 
			|| GameSetting.isFinish == 4
			|| GameSetting.isFinish == 5 
			|| GameSetting.isFinish == 9 
			|| GameSetting.isFinish == 11 
			|| GameSetting.isFinish ==12 
			|| GameSetting.isFinish == 13 
			|| GameSetting.isFinish == 14 
			|| GameSetting.isFinish == 15)
		{
			// FindObjectsOfType searches the whole scene, and this runs every frame for these
			// level types.
			PlayerController[] players = FindObjectsOfType<PlayerController>();
			if(players.Length > 0)
			{
				for(int i = 0; i < players.Length; i++)
				{
					if(players[i].transform.localPosition.x < 700 && players[i].transform.localPosition.x > -700)
					{
						return;
					}
				}	
			}
				

			for(int i = 0; i < 4; i++ )
			{
				if(coins[i].activeInHierarchy){
					return;
				}
					
			}
		}

		switch (GameSetting.isFinish) 
		{
		// Example: with CUS_NUM 5 and STAR1 100, once num_customer is 5, 80 coins opens _CusBuy.
		// 120 coins opens _gameWin, provided CountCus has also reached 5.
		case 1: // ------------------Map 1------------------
				if (num_customer == GameSetting.CUS_NUM && GameSetting.Current_Coins < GameSetting.STAR1 && !_StateGame) 
				{
					_CusBuy.SetActive (true);
					_StateGame = true;
				}
				else if (GameSetting.Current_Coins >= GameSetting.STAR1 && !_StateGame && GameSetting.CUS_NUM - CountCus == 0 && num_customer == GameSetting.CUS_NUM) 
				{
					_gameWin.SetActive (true);
					_StateGame = true;
				}
			break;
		// When the clock hits 0 below the goal, the remaining customers are removed and the
		// extra-time offer opens. At or above the goal, the active coins are cleared and the level
		// is won.
		case 2: // ------------------ Phao --------------------
				
				if(GameSetting.TIME_LEVEL == 0 && GameSetting.Current_Coins < GameSetting.STAR1 && !_StateGame)
				{
					_CusBuyTime.SetActive(true);
					_StateGame = true;
					RemoveCustomer();
				}
				else if(GameSetting.TIME_LEVEL == 0 && GameSetting.Current_Coins >= GameSetting.STAR1 && !_StateGame)
				{
					RemoveAllCoin();
					_gameWin.SetActive(true);
					_StateGame = true;
				}
			break;
		case 3: // ------------------Map 1.5------------------
				if(num_customer == GameSetting.CUS_NUM && GameSetting.Current_Heart < GameSetting.STAR1 && !_StateGame)
				{
					_CusBuy.SetActive(true);
					_StateGame = true;
				}
				else if(GameSetting.Current_Heart >= GameSetting.STAR1 && !_StateGame && GameSetting.CUS_NUM - CountCus == 0 && num_customer == GameSetting.CUS_NUM)
				{
					_gameWin.SetActive(true);
					_StateGame = true;
				}
			break;
		case 4: // ------------------Map 2------------------
				if(num_customer == GameSetting.CUS_NUM && GameSetting.Current_Gems < GameSetting.STAR1 && !_StateGame)
				{
					_CusBuy.SetActive(true);
					_StateGame = true;
				}
				else if(GameSetting.Current_Gems >= GameSetting.STAR1 && !_StateGame && GameSetting.CUS_NUM - CountCus == 0 && num_customer == GameSetting.CUS_NUM)
				{
					_gameWin.SetActive(true);
					_StateGame = true;
				}
			break;
		case 5: // ------------------Map 2.5------------------
				// The lose checks run before the _StateGame test, so they activate _gameLose on
				// every frame their flag stays true, even after another popup has opened.
				if(PlayerController.hungry)
				{
					_gameLose.SetActive(true);
					return;
				}
				if(num_customer == GameSetting.CUS_NUM && GameSetting.Current_Coins < GameSetting.STAR1 && !_StateGame)
				{
					_CusBuy.SetActive(true);
					_StateGame = true;
				}
				else if(GameSetting.Current_Coins >= GameSetting.STAR1 && !_StateGame && GameSetting.CUS_NUM - CountCus == 0 && num_customer == GameSetting.CUS_NUM)
				{
					_gameWin.SetActive(true);
					_StateGame = true;
				}
			break;
		case 6: // ------------------Map 3------------------
				// A burn reported by DragButton or DragButton1 loses the level. UpdateImage clears
				// both flags when the level is enabled.
				if(DragButton.isBurnt || DragButton1.isBurnt)
				{
					_gameLose.SetActive(true);
					return;
				}
				if(GameSetting.TIME_LEVEL == 0 && GameSetting.Current_Coins < GameSetting.STAR1 && !_StateGame)
				{
					_CusBuyTime.SetActive(true);
					_StateGame = true;
					RemoveCustomer();
				}
				else if(GameSetting.Current_Coins >= GameSetting.STAR1 && !_StateGame && GameSetting.TIME_LEVEL == 0)
				{
					RemoveAllCoin();
					_gameWin.SetActive(true);
					_StateGame = true;
				}
			break;
		case 7: // ------------------Map 3.5------------------
				// Anything sent to the recycle bin through either drag button loses this level
				// type.
				if(DragButton.ItemsRecycleBin || DragButton1.ItemsRecycleBin)
				{
					_gameLose.SetActive(true);
					return;
				}
				if(GameSetting.TIME_LEVEL == 0 && GameSetting.Current_Coins < GameSetting.STAR1 && !_StateGame)
				{
					_CusBuyTime.SetActive(true);
					_StateGame = true;
					RemoveCustomer();
				}
				else if(GameSetting.Current_Coins >= GameSetting.STAR1 && !_StateGame && GameSetting.TIME_LEVEL == 0)
				{
					RemoveAllCoin();
					_gameWin.SetActive(true);
					_StateGame = true;
				}
			break;
		case 8: // ------------------Map 4------------------
				if(PlayerController.hungry)
				{
					_gameLose.SetActive(true);
					return;
				}
				if(GameSetting.TIME_LEVEL == 0 && GameSetting.Current_Coins < GameSetting.STAR1 && !_StateGame)
				{
					_CusBuyTime.SetActive(true);
					_StateGame = true;
					RemoveCustomer();
				}
				else if(GameSetting.Current_Coins >= GameSetting.STAR1 && !_StateGame && GameSetting.TIME_LEVEL == 0)
				{
					RemoveAllCoin();
					_gameWin.SetActive(true);
					_StateGame = true;
				}
			break;
		case 9: // ------------------Map 4.5------------------
				if(DragButton.ItemsRecycleBin || DragButton1.ItemsRecycleBin)
				{
					_gameLose.SetActive(true);
					return;
				}
				if(num_customer == GameSetting.CUS_NUM && GameSetting.Current_Coins < GameSetting.STAR1 && !_StateGame)
				{
					_CusBuy.SetActive(true);
					_StateGame = true;
				}
				else if(GameSetting.Current_Coins >= GameSetting.STAR1 && !_StateGame && num_customer == GameSetting.CUS_NUM)
				{
					_gameWin.SetActive(true);
					_StateGame = true;
				}
			break;
		case 10: // ------------------Map 5------------------
				// Timed level scored by hearts instead of coins.
				if(GameSetting.TIME_LEVEL == 0 && GameSetting.Current_Heart < GameSetting.STAR1 && !_StateGame)
				{
					_CusBuyTime.SetActive(true);
					_StateGame = true;
					RemoveCustomer();
				}
				else if(GameSetting.Current_Heart >= GameSetting.STAR1 && !_StateGame && GameSetting.TIME_LEVEL == 0)
				{
					RemoveAllCoin();
					_gameWin.SetActive(true);
					_StateGame = true;
				}
			break;
		case 11: // ------------------Map 5.5------------------
				if(DragButton.isBurnt || DragButton1.isBurnt)
				{
					_gameLose.SetActive(true);
					return;
				}
				if(num_customer == GameSetting.CUS_NUM && GameSetting.Current_Coins < GameSetting.STAR1 && !_StateGame)
				{
					_CusBuy.SetActive(true);
					_StateGame = true;
				}
				else if(GameSetting.Current_Coins >= GameSetting.STAR1 && !_StateGame && num_customer == GameSetting.CUS_NUM)
				{
					_gameWin.SetActive(true);
					_StateGame = true;
				}
			break;
		// Customer-limited level scored by gems. A recycle-bin drop loses it.
		case 12: // ------------------Map 6------------------
				if(DragButton.ItemsRecycleBin || DragButton1.ItemsRecycleBin)
				{
					_gameLose.SetActive(true);
					return;
				}
				if(num_customer == GameSetting.CUS_NUM && GameSetting.Current_Gems < GameSetting.STAR1 && !_StateGame)
				{
					_CusBuy.SetActive(true);
					_StateGame = true;
				}
				else if(GameSetting.Current_Gems >= GameSetting.STAR1 && !_StateGame && num_customer == GameSetting.CUS_NUM)
				{
					_gameWin.SetActive(true);
					_StateGame = true;
				}
			break;
		// Customer-limited level scored by hearts. A hungry customer loses it.
		case 13: // ------------------Map 6.5------------------
				if(PlayerController.hungry)
				{
					_gameLose.SetActive(true);
					return;
				}
				if(num_customer == GameSetting.CUS_NUM && GameSetting.Current_Heart < GameSetting.STAR1 && !_StateGame)
				{
					_CusBuy.SetActive(true);
					_StateGame = true;
				}
				else if(GameSetting.Current_Heart >= GameSetting.STAR1 && !_StateGame && num_customer == GameSetting.CUS_NUM)
				{
					_gameWin.SetActive(true);
					_StateGame = true;
				}
			break;
		case 14: // ------------------Map 7------------------
				if(PlayerController.hungry)
				{
					_gameLose.SetActive(true);
					return;
				}
				if(num_customer == GameSetting.CUS_NUM && GameSetting.Current_Gems < GameSetting.STAR1 && !_StateGame)
				{
					_CusBuy.SetActive(true);
					_StateGame = true;
				}
				else if(GameSetting.Current_Gems >= GameSetting.STAR1 && !_StateGame && num_customer == GameSetting.CUS_NUM)
				{
					_gameWin.SetActive(true);
					_StateGame = true;
				}
			break;
		case 15: // ------------------Map 7.5------------------
				if(DragButton.ItemsRecycleBin || DragButton1.ItemsRecycleBin)
				{
					_gameLose.SetActive(true);
					return;
				}
				if(num_customer == GameSetting.CUS_NUM && GameSetting.Current_Heart < GameSetting.STAR1 && !_StateGame)
				{
					_CusBuy.SetActive(true);
					_StateGame = true;
				}
				else if(GameSetting.Current_Heart >= GameSetting.STAR1 && !_StateGame && num_customer == GameSetting.CUS_NUM)
				{
					_gameWin.SetActive(true);
					_StateGame = true;
				}
			break;
		}

	}

	/// <summary>
	/// Only active coins among the first four get DestroyCoins.
	/// </summary>
	public void RemoveAllCoin() {
		for(int i = 0; i < 4; i++) {
			if(coins[i].activeInHierarchy) {
				coins[i].GetComponent<CoinsEffect>().DestroyCoins();
			}
		}
	}

	/// <summary>
	/// Calls RemoveCharacter on every PlayerController in the scene. CheckGameOver uses this when a
	/// timed level runs out short of its goal.
	/// </summary>
	public void RemoveCustomer() {
		PlayerController[] cusLists = FindObjectsOfType<PlayerController>();
		for(int i = 0; i < cusLists.Length; i++) {
			cusLists[i].RemoveCharacter();
		}
	}

	/// <summary>
	/// Returns true to hold spawning. In the first tutorial, the second customer waits until
	/// CurrentStep is exactly 6, the third waits until step 9, and from step 10 on no more come. In
	/// the second tutorial only one customer is ever let in.
	/// </summary>
	bool CheckOutInitCustomer() {
		if(TutorialController.isTutorial && CountCus == 1 && TutorialController.CurrentStep != 6) {
			return true;
		}
		else if(TutorialController.isTutorial && CountCus == 2 && TutorialController.CurrentStep != 9) {
			return true;
		}
		else if(TutorialController.isTutorial && TutorialController.CurrentStep >= 10) {
			return true;
		}
        else if(TutorialRes2.isTutorial && CountCus == 1) {
            return true;
        }
		return false;
	}
	#endregion
    #region count Down Timer
    /// <summary>
    /// Decreases TIME_LEVEL by 1 only while it is positive, the gold popup is hidden and no
    /// tutorial is running, so it stops at 0. The timer text is refreshed on every call.
    /// </summary>
    void CountDownTimer()
	{	
		if( GameSetting.TIME_LEVEL > 0  && !goldPopup.active && !TutorialController.isTutorial) {
			GameSetting.TIME_LEVEL = GameSetting.TIME_LEVEL - 1;
		}
		TopBar.instance.txtTimer.text = GameSetting.TIME_LEVEL + "";	
		
	}
    #endregion
    #region load Day
    /// <summary>
    /// Waits the given number of seconds, starts loading the scene at build index idScene
    /// asynchronously, and yields one frame at a time until loading finishes.
    /// </summary>
    IEnumerator LoadNewScene(int time, int idScene)
	{
		
		yield return new WaitForSeconds(time);
		AsyncOperation async = Application.LoadLevelAsync(idScene);
		
		while (!async.isDone) {
			yield return null;
		}
	}
	
	/// <summary>
	/// The parameter named transform hides the component's own transform, so the Loading prefab
	/// goes under the parent passed in. Its logo animation time is fixed at 5 seconds, whatever
	/// timeAnimation is.
	/// </summary>
	public void loadingDay(Transform transform, int timeAnimation, int nextScene)
	{
		
		StartCoroutine(LoadNewScene(timeAnimation, nextScene));
        GameObject loadingPrefab = Instantiate<GameObject>(Resources.Load("Loading") as GameObject);
        loadingPrefab.transform.SetParent(transform);
        loadingPrefab.transform.localPosition = Vector3.zero;
        loadingPrefab.transform.localScale = Vector3.one;
      
        loadingPrefab.transform.FindChild ("Animlogo").GetComponent<LoadingAnimation> ().timeLoad = 5.0f;
        loadingPrefab.transform.FindChild("Animlogo").GetComponent<LoadingAnimation>().Animation();
	}
    #endregion
    #region update image upgrade
    void UpdateImage() {
        // Levels below 31 use the first restaurant's upgrade art; later levels use Restaurant2
        // sprites. Either way no burn or bin use of an earlier level is kept.
        if(GameSetting.Num_Levels < GameConstan.levelRestaurant2) {
            displayBG();
            // Each path contains the upgrade level. For example, MeatUp 2 loads
            // "Upgrade/Up2/burgers", and Resources.Load returns null when no such sprite exists.
            Item1.sprite = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.MeatUp + "/burgers");
            Item2.sprite = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.SausageUp + "/hotdogs");
            Item3.sprite = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.BurgerUp + "/burgerbun");
            Item4.sprite = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.HotdogUp + "/hotdogbun");
            Item5.sprite = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.TomatoUp + "/tomato");
            Item6.sprite = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.LettuceUp + "/lettuce");
            Item7.sprite = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.CheeseUp + "/cheese");
            Item8.sprite = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.ChetkupUp + "/ketchup");
            Item9.sprite = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.MachineUp + "/Machine0");
            Item10.sprite = Resources.Load<Sprite>("Upgrade/Up" + GameSetting.CokeUp + "/coke");
            // The coke objects are switched only for the first restaurant.
            UpgradeCoke();
            DragButton.isBurnt = DragButton1.isBurnt = false;
            DragButton.ItemsRecycleBin = DragButton1.ItemsRecycleBin = false;
        }
        else {
            Item1.sprite = Resources.Load<Sprite>("Restaurant2/Up" + GameSetting.Cheese2Up + "/cheese");
            Item2.sprite = Resources.Load<Sprite>("Restaurant2/Up" + GameSetting.Meat2Up + "/meat");
            Item3.sprite = Resources.Load<Sprite>("Restaurant2/Up" + GameSetting.SaladUp + "/salad");
            Item4.sprite = Resources.Load<Sprite>("Restaurant2/Up" + GameSetting.GuacaoleUp + "/guacamole");
            Item5.sprite = Resources.Load<Sprite>("Restaurant2/Up" + GameSetting.BurritoUp + "/burrito");
            Item6.sprite = Resources.Load<Sprite>("Restaurant2/Up" + GameSetting.TacoUp + "/taco");
            Item7.sprite = Resources.Load<Sprite>("Restaurant2/Up" + GameSetting.ChilliUp + "/chilli");
            Item8.sprite = Resources.Load<Sprite>("Restaurant2/Up" + GameSetting.YorgurtUp + "/yogurt");
            Item9.sprite = Resources.Load<Sprite>("Restaurant2/Up" + GameSetting.MachineNachoUp + "/nacho_machine");
            Item10.sprite = Resources.Load<Sprite>("Restaurant2/Up" + GameSetting.Soda2Up + "/freezer");
            DragButton1.isBurnt = DragButton.isBurnt = false;
            DragButton1.ItemsRecycleBin = DragButton.ItemsRecycleBin = false;
        }
    }

    /// <summary>
    /// For CokeUp 1, 2 or 3, exactly one of the three coke objects is active. Any other value
    /// leaves all three as they were.
    /// </summary>
    void UpgradeCoke() {
        switch(GameSetting.CokeUp) {
        case 1:
            Coke1.SetActive(true);
            Coke2.SetActive(false);
            Coke3.SetActive(false);
            break;
        case 2:
            Coke1.SetActive(false);
            Coke2.SetActive(true);
            Coke3.SetActive(false);
            break;
        case 3:
            Coke1.SetActive(false);
            Coke2.SetActive(false);
            Coke3.SetActive(true);
            break;
        }
    }

    #endregion
    #region show ads, star pack ,rating app
    /// <summary>
    /// Decides whether the rating prompt is due after numberGameover games, based on plist
    /// counters. With rateCounter1 3 and rateCounter2 5, the prompt comes at 3 and 6 (up to 2 × 3),
    /// then wherever (n - 3) % 5 == 0, giving 8, 13, 18 and so on. Every other count, and players
    /// who already rated, fall through to showSbrOrAds with the lost-plus-won total.
    /// </summary>
    public void showRateCouter(int numberGameover) {
        Dictionary<string, object> contents = (Dictionary<string, object>)Plist.readPlistSource(PlayerPrefs.GetString("KEY_CONTENT_PLIST"));        
        if (PlayerPrefs.HasKey("isAlreadyRateGame"))
        {
            Debug.Log("i'm rated this game");
            showSbrOrAds(PlayerPrefs.GetInt("indextGameLost") + PlayerPrefs.GetInt("IndextGameWin"));
            return;
        }
        PlayerPrefs.SetString("rateCounter1", contents["rateCounter1"].ToString());
        PlayerPrefs.SetString("rateCounter2", contents["rateCounter2"].ToString());
        PlayerPrefs.SetString("CanRate_", contents["CanRate_"].ToString());
        PlayerPrefs.SetString("RateSystem", contents["RateSystem"].ToString());

        //check number of gameover
        int rate1 = Int32.Parse(PlayerPrefs.GetString("rateCounter1"));
        // Int32.Parse throws on text that is not a number, and a zero counter makes the modulo
        // below divide by zero.
        int rate2 = Int32.Parse(PlayerPrefs.GetString("rateCounter2"));
        string canRate = PlayerPrefs.GetString("CanRate_");
        string rateSystem = PlayerPrefs.GetString("RateSystem");
        Debug.Log("RateSystem ======== " + rateSystem);
        PlayerPrefs.SetString("rateText", contents["rateText"].ToString());
        PlayerPrefs.SetString("rateTextStand", contents["rateTextStand"].ToString());
        if (canRate == "YES")
        {
            if (numberGameover > 0 && numberGameover <= 2 * rate1)
            {
                if (numberGameover % rate1 == 0)
                {
                    // RateSystem "ON" selects the regular popup and "OFF" the stand-alone one. Any
                    // other value leaves RatingManager.showRateStand unchanged.
                    if (rateSystem == "ON")
                    {
                        RatingManager.showRateStand = false;
                    }
                    if (rateSystem == "OFF")
                    {
                        RatingManager.showRateStand = true;
                    }
                    ShowRate();
                }
                else
                {
                    showSbrOrAds(PlayerPrefs.GetInt("indextGameLost") + PlayerPrefs.GetInt("IndextGameWin"));
                }
            }
            else
            {

                if ((numberGameover - rate1) % rate2 == 0)
                {
                    if (rateSystem == "ON")
                    {
                        RatingManager.showRateStand = false;
                    }
                    if (rateSystem == "OFF")
                    {
                        RatingManager.showRateStand = true;
                    }
                    ShowRate();
                }
                else
                {
                    showSbrOrAds(PlayerPrefs.GetInt("indextGameLost") + PlayerPrefs.GetInt("IndextGameWin"));
                }
            }
        }
        else
        {
            showSbrOrAds(PlayerPrefs.GetInt("indextGameLost") + PlayerPrefs.GetInt("IndextGameWin")); 
        }
    }

    /// <summary>
    /// Only queues the prompt. GameWin shows it on its next call.
    /// </summary>
    public void ShowRate()
    {
        hasRate = true;
    }

    /// <summary>
    /// Instantiates the Rating prefab under this object at its origin and unit scale.
    /// </summary>
    public void ShowRatePopUp()
    {
        GameObject clone = (GameObject)Instantiate(Resources.Load("Prefab/Rating"));
        clone.transform.SetParent(this.transform);
        clone.transform.localPosition = Vector3.zero;
        clone.transform.localScale = Vector3.one;
        clone.SetActive(true);
    }

    /// <summary>
    /// Loads the same Rating prefab the same way as ShowRatePopUp.
    /// </summary>
    public void showRateStand()
    {
        GameObject clone = (GameObject)Instantiate(Resources.Load("Prefab/Rating"));
        clone.transform.SetParent(this.transform);
        clone.transform.localPosition = Vector3.zero;
        clone.transform.localScale = Vector3.one;
        clone.SetActive(true);
    }

    /// <summary>
    /// Players who bought the starter pack get neither offer. Otherwise a starter pack is queued
    /// every SPShowEvery games, but only with internet access. Failing that, an interstitial is
    /// queued every AdsShowEvery games unless buyAnyThing is stored. Example: SPShowEvery 5 and
    /// AdsShowEvery 2 give the starter pack at game 10 (nothing at all without internet) and an ad
    /// at game 4.
    /// </summary>
    public void showSbrOrAds(int indexGameOver) {
        Dictionary<string, object> contents = (Dictionary<string, object>)Plist.readPlistSource(PlayerPrefs.GetString("KEY_CONTENT_PLIST"));        
        //check BuyStarterpack
        if (PlayerPrefs.HasKey("is_buy_starter_pack"))
        {
            Debug.Log("i'm BuyStarterpack this game");
            return;
        }

        PlayerPrefs.SetString("AdsShowEvery", contents["AdsShowEvery"].ToString());
        PlayerPrefs.SetString("SPShowEvery", contents["SPShowEvery"].ToString());
        if (indexGameOver > 0 && indexGameOver % Int32.Parse(PlayerPrefs.GetString("SPShowEvery")) == 0)
        {
            if (SkeletonIRVExample.HasInternet ())
			{
                hasStaterPack = true;
				Debug.Log("show SP");
			}
        }
        else if (indexGameOver > 0 && indexGameOver % Int32.Parse(PlayerPrefs.GetString("AdsShowEvery")) == 0)
        {
              if (PlayerPrefs.HasKey("buyAnyThing"))
			{
				return;
			}
			showAdsGameoverLoading = true;
        }
    }

    /// <summary>
    /// Consumes the flag, so one queued ad is shown at most once.
    /// </summary>
    public void ShowAdsLoading(){
		if (showAdsGameoverLoading == true) {
			AdsController.instance.ShowAdMobInter(AdsController.AdLocation.LevelComplete);
			showAdsGameoverLoading = false;
			Debug.Log ("ShowAdsLoading-------------------"+showAdsGameoverLoading);
		} 
	}

    /// <summary>
    /// Storing is_show_congrast = 1 keeps GameWin from showing this again.
    /// </summary>
    private void showCongratualation()
    {
        GameObject clone = (GameObject)Instantiate(Resources.Load("Prefab/Congratualation"));
        clone.transform.SetParent(this.transform);
        clone.transform.localPosition = Vector3.zero;
        clone.transform.localScale = Vector3.one;
        clone.SetActive(true);
        PlayerPrefs.SetInt("is_show_congrast", 1);
    }
    #endregion
    /// <summary>
    /// Finds the object named "Canvas", reparents the popup under it, then resets its local
    /// position and scale.
    /// </summary>
    public void gemPopupShow() {
        GameObject temp = Instantiate<GameObject>(Resources.Load("Prefab/GemScreen") as GameObject);
        temp.transform.parent = GameObject.Find("Canvas").transform;
        temp.transform.localPosition = new Vector3(0, 0, 0);
        temp.transform.localScale = new Vector3(1, 1, 1);
    }
    
    /// <summary>
    /// Same pattern as gemPopupShow, using the CoinScreen prefab.
    /// </summary>
    public void coinsPopupShow(){
        GameObject temp = Instantiate<GameObject>(Resources.Load("Prefab/CoinScreen") as GameObject);
        temp.transform.parent = GameObject.Find("Canvas").transform;
        temp.transform.localPosition = new Vector3(0, 0, 0);
        temp.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Same pattern as gemPopupShow, using the StarterPack prefab. GameWin calls it when
    /// hasStaterPack is set.
    /// </summary>
    public void SPPopupShow()
    {
        GameObject temp = Instantiate<GameObject>(Resources.Load("Prefab/StarterPack") as GameObject);
        temp.transform.parent = GameObject.Find("Canvas").transform;
        temp.transform.localPosition = new Vector3(0, 0, 0);
        temp.transform.localScale = new Vector3(1, 1, 1);
    }
}
