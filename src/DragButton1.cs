/*
 * Handles taps on kitchen stations and ingredients, each instance acting by its FoodID, and loads
 * upgrade prices from a SQLite table when enabled. OnEnable refreshes the coke timers, then calls
 * LoadPrice, which opens the database through ConnectDB, reads one price and stores it in the
 * matching GameSetting field. OnPointerDown moves plate and pan slots through numbered states held
 * in dictionaries on the scene's GameManage, swaps sprites, starts cooking timers and advances the
 * tutorial. A pan instance serves a cooked item only after its completion flags are true, and it
 * empties the pan when the item is served or a burnt item is binned.
 */
using System;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;


#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.


public class DragButton1 : MonoBehaviour , IPointerDownHandler,IPointerExitHandler{
	/// <summary>
	/// Connection, command and reader are kept as fields, so each LoadPrice call replaces the ones
	/// from the call before and closes the reader and connection itself.
	/// </summary>
	public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;

	private string path = string.Empty;
	
	/// <summary>
	/// This class only reads and clears these completion flags; nothing in it sets them true. They
	/// gate serving from a pan in the PanMeat and PanBurrito cases.
	/// </summary>
	public bool MeatCompletel = false;
	public bool BurritoComplete = false;
	public bool CheeseComplete = false;

	/// <summary>
	/// Static, so these are shared by every instance; both burn branches clear isBurnt and set
	/// ItemsRecycleBin.
	/// </summary>
	public static bool isBurnt = false,ItemsRecycleBin=false;
	/// <summary>
	/// Per-instance flag read by the PanMeat and PanBurrito branches to send a burnt item to the
	/// bin when it is not ready to serve.
	/// </summary>
	public bool burn = false;

	/// <summary>
	/// Index of the square pan (PanSucsageID) or round pan (PanMeatID) this instance stands for,
	/// used to reset that pan's slot, clock and sprite.
	/// </summary>
	public int PanSucsageID;
	public int PanMeatID;
	/// <summary>
	/// Rebuilt on every enable with the single entry "Coke" set to 0.
	/// </summary>
	public  Dictionary<string,int> StateCoke;
	/// <summary>
	/// Chooses the branch taken in OnPointerDown and OnEnable; FoodOder, Potato, Coke, Soda and
	/// Nacho have no tap branch and fall to default.
	/// </summary>
	public enum Function
	{
		FoodOder,
		 Potato,
		 Coke,
		 MachineNacho,

		Burrito,
		Taco,
		Cheese,
		Meat,
		Soda,
		Guacaole,
		Chilli,
		Yorgurt,
		Salad,
		Nacho,
		PanMeat,
	    PanBurrito,
		Dish,
		SaladTaco,
	}
	public Function FoodID;
	/// <summary>
	/// Picks a file path, copies the packaged database there when it is absent, then opens a
	/// connection to the file named under the PATH_DATABASE key if that file exists, else to the
	/// path.
	/// </summary>
	public void ConnectDB() {
		try{
	        if(Application.platform != RuntimePlatform.WP8Player)
	        {
	            // Every platform except WP8Player reads from the data path; WP8Player uses the
	            // persistent data path.
	            path = Application.dataPath + "/"+GameConstan.dataName;

	        }else{
	            path = Application.persistentDataPath+"/"+GameConstan.dataName;
	        }
	        
			// The WWW request is polled until done, so the copy runs synchronously before the
			// connection is opened.
			if (!System.IO.File.Exists(path))
			{
				WWW load= new   WWW("jar:file://" + Application.dataPath + "!/assets/"+GameConstan.dataName);
				while(!load.isDone)
				{}
				System.IO.File.WriteAllBytes(path, load.bytes); 
			}
			if (PlayerPrefs.HasKey("PATH_DATABASE") &&System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE"))) {
			    Debug.Log("READ DB FROM DOWNLOAD LOCALTION");
			    _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE"));
			} else {
			    Debug.Log("READ DB FROM ASSET");
			    _conn = new SqliteConnection("URI=file:" + path);
			}
			_conn.Open();
		}catch( Exception e)
		{
			// Any failure is only logged, so callers go on with whatever _conn held before.
			Debug.Log(e.ToString());
		}
				
	}
	/// <summary>
	/// Set by LoadPrice and copied by OnEnable into a GameSetting price field.
	/// </summary>
	protected int Price;
	/// <summary>
	/// Selects the rows for a product id and upgrade rank and keeps column 2 of the last row read.
	/// With no row, Price keeps its earlier value. Example: a stored 15 with doubleCoin on gives
	/// Price 30.
	/// </summary>
	protected void LoadPrice(int id,int rank)
	{
		ConnectDB();
		  string strSelect = "select * from UpgradeRestaurant2 where IdProduct=@id and Rank=@rank";
		_cmd = new SqliteCommand(strSelect, _conn);
		// Both values are bound as strings, not integers.
		_cmd.Parameters.AddWithValue("@id", id.ToString());
		_cmd.Parameters.AddWithValue("@rank", rank.ToString());
		_reader = _cmd.ExecuteReader();
		while (_reader.Read())
		{
			Price=_reader.GetInt32(2);
			if(GameConstan.doubleCoin)
			{
				Price=Price*2;
			}


		}

		// Closed here so the next LoadPrice, which reconnects, starts fresh.
		_reader.Close();
		_conn.Close();
	}
	/// <summary>
	/// Runs on each activation, so prices and coke timers are read again whenever the object is
	/// shown.
	/// </summary>
	void OnEnable()
	{
        StateCoke = new Dictionary<string , int> ();
        if(! StateCoke.ContainsKey("Coke")) {
            StateCoke.Add("Coke", 0);
        } else {
            StateCoke.Add("Coke", 0);
        }
        // Does work only when FoodID is Coke.
        CokeUpgrade();
		
		// Each branch maps a FoodID to a product id and the matching upgrade level. Example: Taco
		// queries id 6 at GameSetting.TacoUp and writes GameSetting.PriceTaco. Other FoodIDs query
		// nothing.
		switch(FoodID)
		{
		case Function.Burrito:
			LoadPrice(5,GameSetting.BurritoUp);
			GameSetting.PriceBurrito=Price;
			break;
		case Function.Taco:
			LoadPrice(6,GameSetting.TacoUp);
			GameSetting.PriceTaco=Price;
			break;
		case Function.Meat:
			LoadPrice(8,GameSetting.Meat2Up);
			GameSetting.PriceMeat2=Price;
			break;
		case Function.Cheese:
			LoadPrice(7,GameSetting.Cheese2Up);
			GameSetting.PriceCheese=Price;
			break;
		case Function.Salad:
			LoadPrice(9,GameSetting.SaladUp);
		    GameSetting.PriceSalad=Price;
			break;
		case Function.Guacaole:
			LoadPrice(10,GameSetting.GuacaoleUp);
			GameSetting.PriceGuacaole=Price;
			break;
		case Function.Chilli:
			LoadPrice(11,GameSetting.ChilliUp);
			GameSetting.PriceChilli=Price;
			break;
		case Function.Yorgurt:
			LoadPrice(12,GameSetting.YorgurtUp);
			GameSetting.PriceYorgurt=Price;
			break;
		case Function.Soda:
			LoadPrice(13,GameSetting.Soda2Up);
			GameSetting.PriceSoda2=Price;
			break;
		case Function.Nacho:
			LoadPrice(14,GameSetting.NachoUp);
			GameSetting.PriceNacho=Price;
			break;
		case Function.SaladTaco:
			LoadPrice(17,GameSetting.SaladTacoUp);
			GameSetting.PriceSaldTaco=Price;
			break;
		default:
			break;
		}


	}
	protected GameManage _manage;
	/// <summary>
	/// Finds the GameManage on the object tagged GameController on first use and caches it, so that
	/// object must exist before any tap or enable uses it.
	/// </summary>
	protected GameManage Manage
	{
		get {
			if (_manage == null) {
				_manage = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameManage> ();
			}
			return _manage;
		}
	}
	/// <summary>
	/// Each branch scans its slots from index 0 and acts on the first slot in the required state,
	/// then breaks, so one tap changes at most one slot. Dictionary keys are built as prefix plus
	/// index, so each dictionary needs an entry for every index below its count or the lookup
	/// throws.
	/// </summary>
	public void OnPointerDown (PointerEventData eventData)
	{
		switch (FoodID) {
	        // The machine must be idle (state 0). Upgrade level 1 needs fried slot 0 empty, level
	        // 2 either of slots 0–1, level 3 any of 0–2; other levels start nothing.
	        case Function.MachineNacho:
         
		        if(GameSetting.MachineNachoUp==1 && Manage.StateMachine["Machine"]==0 && Manage.List_Fried["Fried0"]==0)
		        {
			        ClickPotato();
		        }else  if(GameSetting.MachineNachoUp==2 && Manage.StateMachine["Machine"]==0 ){
			        if(Manage.List_Fried["Fried0"]==0 || Manage.List_Fried["Fried1"]==0){
				        ClickPotato();
			        }
		      
		        }else if(GameSetting.MachineNachoUp==3 && Manage.StateMachine["Machine"]==0 ) {
			        if(Manage.List_Fried["Fried0"]==0 || Manage.List_Fried["Fried1"]==0||Manage.List_Fried["Fried2"]==0){
				        ClickPotato();
			        }
		           
			       
		        }
		          // Plays for every tap on the machine, whether or not cooking started.
		          SoundManager.instance.Sound_TapFood();
		        break;


	        // Puts an empty plate on the first free burrito slot (0 to 1). Only when none was
	        // filled does it try the first free taco slot, and only if FoodID2 is above 0.
	        case Function.Dish:
		    

		        int filled=0;
		        for(int i=0;i<GameSetting.Dish_Bugger_Num;i++)
		        {
			        // At tutorial step 8 no burrito plate is placed, so the tap falls through to
			        // the taco plates.
			        if( TutorialRes2.isTutorial &&  TutorialRes2.CurrentStep==8)
			        {
				        break;
			        }
			        if(Manage.SetState_ListDish_Bugger["Bugger"+i]==0 )
			        {
				        Manage.SetState_ListDish_Bugger["Bugger"+i]=1;
				        Manage.Bugger[i].gameObject.SetActive(true);
				        Manage.Bugger[i].sprite=Resources.Load<Sprite>("Restaurant2/dish");
				        // The callback reads i after the loop has left through break, so i still
				        // holds this slot's index; a change to i after the break would move the
				        // second tween to another plate.
				        LeanTween.scale(Manage.ListDish_Bugger[i].gameObject, new Vector3(1.2f,1.1f,1f),0.3f).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
					        LeanTween.scale(Manage.ListDish_Bugger[i].gameObject,Vector3.one,0.3f).setEase(LeanTweenType.easeOutBack);
				        });
				        filled=1;
				        SoundManager.instance.Sound_Dish();
				        break;
			        }
		        }
		        // filled stays 0 when every burrito slot was taken or tutorial step 8 skipped the
		        // loop.
		        if(filled==0)
		        {
			        if(GameSetting.FoodID2>0 )
			        {
				        for(int i=0;i<GameSetting.Dish_Hotdog_Num;i++)
				        {
					        if(Manage.SetState_ListDish_Hotdog["Hotdog"+i]==0 )
					        {
						        Manage.SetState_ListDish_Hotdog["Hotdog"+i]=1;
						        Manage.Hotdog[i].gameObject.SetActive(true);
						        Manage.Hotdog[i].sprite=Resources.Load<Sprite>("Restaurant2/dish");
						        LeanTween.scale(Manage.ListDish_Hotdog[i].gameObject, new Vector3(1.2f,1.1f,1f),0.3f).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
							        LeanTween.scale(Manage.ListDish_Hotdog[i].gameObject,Vector3.one,0.3f).setEase(LeanTweenType.easeOutBack);
						        });
						        SoundManager.instance.Sound_Dish();
						        break;
					        }
				        }

			        }
		        }

		        // Step 0 advances to 1, step 8 to 9; other steps are untouched.
		        if(TutorialRes2.isTutorial && TutorialRes2.CurrentStep==0)
		        {
			        TutorialRes2.instance.SetStep(1);
		        }else if(TutorialRes2.isTutorial && TutorialRes2.CurrentStep==8) {
			        TutorialRes2.instance.SetStep(9);
		        }


		        break;


	        // Starts a burrito on the first empty round pan (state 0 to 1), adds a smoke object
	        // under its sprite and starts that pan's clock.
	        case Function.Burrito:
		        for(int i=0;i<GameSetting.Round_Pan_Num;i++)
		        {
			        if(Manage.SetState_Round_Pan["Meat"+i]==0)
			        {
				        Manage.SetState_Round_Pan["Meat"+i]=1;
				        Manage.Meat[i].gameObject.SetActive(true);
				        GameObject _smoke=GameObject.Instantiate(Resources.Load("cookingSmoke")as GameObject);
				        _smoke.transform.SetParent(Manage.Meat[i].transform);
				        _smoke.transform.localPosition=Vector3.zero;
				        _smoke.transform.localScale=Vector3.one;
				        Manage.Meat[i].sprite= Resources.Load<Sprite>("Restaurant2/burrito_1");
				        Manage.Clock_Round[i].SetActive(true);
				        // Outside the tutorial the clock starts at scale zero and the tween grows
				        // it to full size; in the tutorial it tweens from its current scale.
				        if(!TutorialRes2.isTutorial)
				        {

					        Manage.Clock_Round[i].transform.localScale=Vector3.zero;

				        }
				        SoundManager.instance.Sound_TapFood();
				        LeanTween.scale(Manage.Clock_Round[i],Vector3.one,0.2f).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
				        });
				        // With fastCooking the time is halved, e.g. 10 becomes 5.
				        Manage.Clock_Round[i].GetComponent<TimeCooking1>()._timeNum=GameSetting.TimeBurrito;
				        if(GameConstan.fastCooking)
				        {
					        Manage.Clock_Round[i].GetComponent<TimeCooking1>()._timeNum=GameSetting.TimeBurrito/2;
				        }

				        break;
			        }
		        }
		        if(TutorialRes2.isTutorial)
		        {
			        TutorialRes2.instance.SetStep(2);
		        }
		        break;


	        // Puts a taco shell on the first taco plate holding only a plate (state 1 to 2).
	        case Function.Taco:
		        for(int i=0;i<GameSetting.Dish_Hotdog_Num;i++)
		        {
			        if(Manage.SetState_ListDish_Hotdog["Hotdog"+i]==1)
			        {
				        Manage.SetState_ListDish_Hotdog["Hotdog"+i]=2;
				        Manage.Hotdog[i].gameObject.SetActive(true);
				        Manage.Hotdog[i].sprite=Resources.Load<Sprite>("Restaurant2/Up"+GameSetting.TacoUp+"/taco_0");
				        LeanTween.scale(Manage.ListDish_Hotdog[i].gameObject, new Vector3(1.2f,1.1f,1f),0.3f).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
					        LeanTween.scale(Manage.ListDish_Hotdog[i].gameObject,Vector3.one,0.3f).setEase(LeanTweenType.easeOutBack);
				        });
				        SoundManager.instance.Sound_TapFood();
				        break;
			        }
		        }

		        if(TutorialRes2.isTutorial)
		        {
			        TutorialRes2.instance.SetStep(10);
		        }
		        break;
	        // Adds cheese to the first round pan at state 1 whose own DragButton1 reports
	        // BurritoComplete, moving it to state 2 and starting the cheese animation.
	        case Function.Cheese:
		        for(int i=0;i<GameSetting.Round_Pan_Num;i++)
		        {
			        if(Manage.SetState_Round_Pan["Meat"+i]==1 && Manage.Round_Pan[i].GetComponent<DragButton1>().BurritoComplete)
			        {
				        Manage.SetState_Round_Pan["Meat"+i]=2;
				        Manage.Meat[i].gameObject.SetActive(true);
				        Manage.Meat[i].GetComponent<Animator>().enabled=true;
				        Manage.Meat[i].GetComponent<Animator>().SetTrigger("CookBurrito");
				        // Deactivating then reactivating the clock makes Unity run its disable and
				        // enable callbacks again before the new time is set.
				        Manage.Clock_Round[i].SetActive(false);

				        Manage.Clock_Round[i].SetActive(true);
				        SoundManager.instance.Sound_Cheese();
				        LeanTween.scale(Manage.Clock_Round[i],Vector3.one,0.2f).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
				        });
				        // The clock loops its cheese sound at the current sound volume while this
				        // stage cooks.
				        TimeCooking1 _time=  Manage.Clock_Round[i].GetComponent<TimeCooking1>();
				        _time._timeNum=GameConstan.time_cookCheese;
				        _time.audio.clip=_time.sound_burrito_cheese;
				        _time.audio.loop=true;
				        _time.audio.volume=SettingSoundMusic.volumSound;
				        _time.audio.Play();
				        break;
			        }
		        }
		        if(TutorialRes2.isTutorial)
		        {
			        TutorialRes2.instance.SetStep(4);
		        }
		        break;
	        // Starts meat on the first empty square pan (state 0 to 1) with smoke and a clock,
	        // timed by TimeTaco, halved with fastCooking.
	        case Function.Meat:


		        for(int i=0;i<GameSetting.Square_Pan_Num;i++)
		        {
			        if(Manage.SetState_Square_Pan["Sausage"+i]==0)
			        {
				        Manage.SetState_Square_Pan["Sausage"+i]=1;
				        Manage.Sausage[i].gameObject.SetActive(true);
				        GameObject _smoke=GameObject.Instantiate(Resources.Load("cookingSmoke")as GameObject);
				        _smoke.transform.SetParent(Manage.Sausage[i].transform);
				        _smoke.transform.localPosition=Vector3.zero;
				        _smoke.transform.localScale=Vector3.one;
				        Manage.Sausage[i].sprite=Resources.Load<Sprite>("Restaurant2/meat_1");
				        Manage.Clock_Square[i].SetActive(true);
				        if(!TutorialRes2.isTutorial)
				        {
					       Manage.Clock_Square[i].transform.localScale=Vector3.zero;
				        }
				        LeanTween.scale(Manage.Clock_Square[i],Vector3.one,0.2f).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
				        });
				        SoundManager.instance.Sound_Meat();
				        Manage.Clock_Square[i].GetComponent<TimeCooking1>()._timeNum=GameSetting.TimeTaco;
				        if(GameConstan.fastCooking)
				        {
					        Manage.Clock_Square[i].GetComponent<TimeCooking1>()._timeNum=GameSetting.TimeTaco/2;
				        }
				        break;
			        }
		        }

		        if(TutorialRes2.isTutorial)
		        {
			        TutorialRes2.instance.SetStep(11);
		        }
		        break;
	        // Burrito plate chain: Salad moves 2 to 3, Guacaole 3 to 4, Chilli 4 to 5, setting
	        // idFood to 2, 3 and 4 and the sprite to burrito_2, _3 and _4.
	        case Function.Salad:

		        for(int i=0;i<GameSetting.Dish_Bugger_Num;i++)
		        {
			        if(Manage.SetState_ListDish_Bugger["Bugger"+i]==2 )
			        {
				        Manage.ListDish_Bugger[i].GetComponent<DragOderFood1>().idFood=2;
				        Manage.SetState_ListDish_Bugger["Bugger"+i]=3;
				        Manage.Bugger[i].sprite=Resources.Load<Sprite>("Restaurant2/Up"+GameSetting.BurritoUp+"/burrito_2");
				        SoundManager.instance.Sound_Salad();
				        break;
			        }
		        }

		        if(TutorialRes2.isTutorial)
		        {
			        TutorialRes2.instance.SetStep(7);
		        }
		        break;
	    case Function.SaladTaco:
		       if(TutorialRes2.isTutorial)
		        {
			        TutorialRes2.instance.SetStep(14);
		        }
		        // Only FoodID2 above 0 gates this block. Salad goes on tacos that already have meat
		        // (state 3 becomes 6, idFood 8).
		        if(GameSetting.FoodID2 >0)
		        {
			        for(int i=0;i<GameSetting.Dish_Hotdog_Num;i++)
			        {
				        if(Manage.SetState_ListDish_Hotdog["Hotdog"+i]==3 )
				        {
					        Manage.ListDish_Hotdog[i].GetComponent<DragOderFood1>().idFood=8;
					        Manage.SetState_ListDish_Hotdog["Hotdog"+i]=6;
					        Manage.Hotdog[i].sprite=Resources.Load<Sprite>("Restaurant2/Up"+GameSetting.TacoUp+"/taco_2");
					        SoundManager.instance.Sound_Salad();
					        break;
				        }
			        }

		        }
		        break;

	        // Needs a plate already at state 3, so salad must come before guacamole.
	        case Function.Guacaole:

		        for(int i=0;i<GameSetting.Dish_Bugger_Num;i++)
		        {
			        if(Manage.SetState_ListDish_Bugger["Bugger"+i]==3 )
			        {
				        Manage.ListDish_Bugger[i].GetComponent<DragOderFood1>().idFood=3;
				        Manage.SetState_ListDish_Bugger["Bugger"+i]=4;
				        Manage.Bugger[i].sprite=Resources.Load<Sprite>("Restaurant2/Up"+GameSetting.BurritoUp+"/burrito_3");
				        SoundManager.instance.Sound_TapFood();
				        break;
			        }
		        }

		        break;
	        // Needs state 4, the last step of the burrito chain handled here.
	        case Function.Chilli:


		        for(int i=0;i<GameSetting.Dish_Bugger_Num;i++)
		        {
			        if(Manage.SetState_ListDish_Bugger["Bugger"+i]==4 )
			        {
				        Manage.ListDish_Bugger[i].GetComponent<DragOderFood1>().idFood=4;
				        Manage.SetState_ListDish_Bugger["Bugger"+i]=5;
				        Manage.Bugger[i].sprite=Resources.Load<Sprite>("Restaurant2/Up"+GameSetting.BurritoUp+"/burrito_4");
				        SoundManager.instance.Sound_TapFood();
				        break;
			        }
		        }

			
		        break;
	        // Takes the first taco plate at state 6, left by the SaladTaco step, to state 7 with
	        // idFood 11.
	        case Function.Yorgurt:
		        int d=0;
		        if(d==0)
		        {
			        for(int i=0;i<GameSetting.Dish_Hotdog_Num;i++)
			        {
				        if(Manage.SetState_ListDish_Hotdog["Hotdog"+i]==6 )
				        {
					        Manage.ListDish_Hotdog[i].GetComponent<DragOderFood1>().idFood=11;
					        Manage.SetState_ListDish_Hotdog["Hotdog"+i]=7;
					        Manage.Hotdog[i].sprite=Resources.Load<Sprite>("Restaurant2/Up"+GameSetting.TacoUp+"/taco_3");
					        SoundManager.instance.Sound_TapFood();
					        break;
				        }
			        }
		        }
		        break;

	    // Serves cooked meat from this square pan onto the first taco plate holding a shell (state
	    // 2 to 3, idFood 7), then empties the pan: smoke removed, clock hidden, state back to 0.
	    case Function.PanMeat:
		        if(MeatCompletel == true)
		        {
			        for(int i=0;i<GameSetting.Dish_Hotdog_Num;i++)
			        {
				        if(Manage.SetState_ListDish_Hotdog["Hotdog"+i]==2 )
				        {
					        Manage.ListDish_Hotdog[i].GetComponent<DragOderFood1>().idFood=7;
					        Manage.SetState_ListDish_Hotdog["Hotdog"+i]=3;
					        Manage.Hotdog[i].sprite=Resources.Load<Sprite>("Restaurant2/Up"+GameSetting.TacoUp+"/taco_1");
					        // Cleared only when a plate took the meat; with no plate at state 2
					        // the flag stays true and a later tap can serve.
					        MeatCompletel = false;
							// Instantiate names copies with a "(Clone)" suffix, which is how the
							// smoke added in the Meat branch is found here.
							GameObject.Destroy(Manage.Sausage[PanSucsageID].transform.FindChild("cookingSmoke(Clone)").gameObject);
					        Manage.Clock_Square[PanSucsageID].SetActive(false);
					        Manage.SetState_Square_Pan["Sausage"+PanSucsageID]=0;
					        Manage.Sausage[PanSucsageID].gameObject.SetActive(false);
					        LeanTween.scale(Manage.ListDish_Hotdog[i].gameObject, new Vector3(1.2f,1.1f,1f),0.3f).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
						        LeanTween.scale(Manage.ListDish_Hotdog[i].gameObject,Vector3.one,0.3f).setEase(LeanTweenType.easeOutBack);
					        });
					        SoundManager.instance.Sound_TapFood();
					        break;
				        }
			        }
			        if(TutorialRes2.isTutorial)
			        {
				        TutorialRes2.instance.SetStep(13);
			        }

		        }
		        else if (burn == true)
		        {
			        // Binning a burnt item costs coinRecycleBin coins, clamped at 0: e.g. 30 coins
			        // minus a cost of 50 leaves 0. XP also drops by 3.
			        GameSetting.Current_Coins-=GameConstan.coinRecycleBin;
			        if(GameSetting.Current_Coins <=0)
			        {
				        GameSetting.Current_Coins=0;
			        }
			        TopBar.instance.updateProcessXP(-3);

			        // The coin label is rewritten only for the listed isFinish values; for the
			        // rest it is left as it was.
			        switch (GameSetting.isFinish)
			        {
			        case 1:
			        case 2:
			        case 5:
			        case 6:
			        case 7:
			        case 8:
			        case 9:
			        case 11:
				        TopBar.instance.txtCoins.text = GameSetting.Current_Coins+"/"+GameSetting.STAR1;

				        break;
			        default:
				        break;
			        }
			        Manage.RecycleBin.GetComponent<Animator>().SetTrigger("Open");
			        SoundManager.instance.SoundRecycleBin();


					SoundManager.instance.Sound_TapFood();
					GameObject.Destroy(Manage.Sausage[PanSucsageID].transform.FindChild("burnSmoke(Clone)").gameObject);
			        // Hides this pan's own Meat child and frees the square pan slot for new meat.
			        transform.FindChild("Meat").gameObject.SetActive(false);
			        Manage.SetState_Square_Pan["Sausage"+PanSucsageID]=0;
			        burn = false;
			        isBurnt = false;
			        ItemsRecycleBin = true;
			        // For isFinish 7, 9, 12 or 15 binning a burnt item ends the game by showing
			        // the lose screen.
			        if(GameSetting.isFinish == 7||GameSetting.isFinish == 9||GameSetting.isFinish == 12||GameSetting.isFinish == 15)
			        {
				        GameLost.errorPlay = true;
				        Manage._gameLose.SetActive(true);
			        }
		        }
		        break;
	         // Mirrors PanMeat for round pans: moves a cooked burrito to the first plate at state
	         // 1 (to state 2, idFood 1), or bins it when burnt.
	         case Function.PanBurrito:
		        
		        if(CheeseComplete == true)
		        {
			        for(int i=0;i<GameSetting.Dish_Bugger_Num;i++)
			        {
				        if(Manage.SetState_ListDish_Bugger["Bugger"+i]==1 )
				        {
					        Manage.SetState_ListDish_Bugger["Bugger"+i]=2;
					        Manage.Bugger[i].gameObject.SetActive(true);
					        Manage.ListDish_Bugger[i].GetComponent<DragOderFood1>().idFood=1;
					        Manage.Bugger[i].sprite=Resources.Load<Sprite>("Restaurant2/Up"+GameSetting.BurritoUp+"/burrito_1");
					        CheeseComplete = false;
					        BurritoComplete = false;
					        // Clears this round pan: its clock, smoke, slot state and sprite, so
					        // the Burrito branch can use it again.
					        Manage.Clock_Round[PanMeatID].SetActive(false);
						    GameObject.Destroy(Manage.Meat[PanMeatID].transform.FindChild("cookingSmoke(Clone)").gameObject);
					        Manage.SetState_Round_Pan["Meat"+PanMeatID]=0;
					        Manage.Meat[PanMeatID].gameObject.SetActive(false);
					        LeanTween.scale(Manage.ListDish_Bugger[i].gameObject, new Vector3(1.2f,1.1f,1f),0.3f).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
						        LeanTween.scale(Manage.ListDish_Bugger[i].gameObject,Vector3.one,0.3f).setEase(LeanTweenType.easeOutBack);
					        });
					        SoundManager.instance.Sound_TapFood();
					        break;
				        }
			        }
			        if(TutorialRes2.isTutorial)
			        {
				        TutorialRes2.instance.SetStep(6);
			        }
	            }
		        else if (burn == true)
		        {
			        // Same penalty and lose rule as the PanMeat burn branch, but this one removes
			        // smoke from the round pan and hides this object's Burrito child.
			        Manage.RecycleBin.GetComponent<Animator>().SetTrigger("Open");
			        SoundManager.instance.SoundRecycleBin();
			        SoundManager.instance.Sound_TapFood();
			        GameObject.Destroy(Manage.Meat[PanMeatID].transform.FindChild("burnSmoke(Clone)").gameObject);

			        GameSetting.Current_Coins-=GameConstan.coinRecycleBin;
			        if(GameSetting.Current_Coins <=0)
			        {
				        GameSetting.Current_Coins=0;
			        }
			        TopBar.instance.updateProcessXP(-3);

			        switch (GameSetting.isFinish)
			        {
			        case 1:
			        case 2:
			        case 5:
			        case 6:
			        case 7:
			        case 8:
			        case 9:
			        case 11:
				        TopBar.instance.txtCoins.text = GameSetting.Current_Coins+"/"+GameSetting.STAR1;
				     
				        break;
			        default:
				        break;
			        }

			        transform.FindChild("Burrito").gameObject.SetActive(false);
			        Manage.SetState_Round_Pan["Meat"+PanMeatID]=0;
			        isBurnt = false;
			        burn = false;
			        ItemsRecycleBin = true;
			        if(GameSetting.isFinish == 7||GameSetting.isFinish == 9||GameSetting.isFinish == 12||GameSetting.isFinish == 15)
			        {
				        GameLost.errorPlay = true;
				        Manage._gameLose.SetActive(true);
			        }
			       
		        }

		        break;
		      
		      default:
		        break;
	        
		}
    }
    /// <summary>
    /// Level 1 starts the single coke clock, level 2 the two in ClockCokeUp1, level 3 the three in
    /// ClockCokeUp2; any other level starts none. Each timer is TimeSoda, halved with fastCooking.
    /// </summary>
    private void CokeUpgrade()
    {
        if(FoodID==Function.Coke)
        {
            switch(GameSetting.CokeUp)
            {
                case 1:

                    Manage.Soda.SetActive(true);
                    Manage.ClockCoke.SetActive(true);
                    Manage.ClockCoke.GetComponent<TimeCooking1>()._timeNum=GameSetting.TimeSoda;
                    if(GameConstan.fastCooking)
                    {
                        Manage.ClockCoke.GetComponent<TimeCooking1>()._timeNum=GameSetting.TimeSoda/2;
                    }
                    break;
                case 2:
                    for(int i=0;i<2;i++)
                    {
                        Manage.ClockCokeUp1[i].SetActive(true);
                        Manage.ClockCokeUp1[i].GetComponent<TimeCooking1>()._timeNum=GameSetting.TimeSoda;
                        if(GameConstan.fastCooking)
                        {
                            Manage.ClockCokeUp1[i].GetComponent<TimeCooking1>()._timeNum=GameSetting.TimeSoda/2;
                        }
                    }
                    break;
                case 3:
                    for(int i=0;i<3;i++)
                    {
                        Manage.ClockCokeUp2[i].SetActive(true);
                        Manage.ClockCokeUp2[i].GetComponent<TimeCooking1>()._timeNum=GameSetting.TimeSoda;
                        if(GameConstan.fastCooking)
                        {
                            Manage.ClockCokeUp2[i].GetComponent<TimeCooking1>()._timeNum=GameSetting.TimeSoda/2;
                        }
                    }
                    break;

            }
        }
    }


	/// <summary>
	/// Marks the machine busy (state 1) so the idle check in OnPointerDown blocks another start,
	/// then shows its clock and smoke and sets the timer.
	/// </summary>
	private void ClickPotato()
	{
        Manage.StateMachine["Machine"] = 1;
        Manage.ClockMachine.SetActive(true);
        Manage.ClockMachine.transform.parent.FindChild("Machine/cookingSmoke").gameObject.SetActive(true);
        Manage.ClockMachine.GetComponent<TimeCooking1>()._timeNum = GameSetting.TimeMachineNacho;
        if(GameConstan.fastCooking)
        {
            Manage.ClockMachine.GetComponent<TimeCooking1>()._timeNum = GameSetting.TimeMachineNacho/2;
        }

	}
   
	public void OnPointerExit (PointerEventData eventData)
	{
		

	}

}
