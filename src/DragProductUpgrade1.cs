/*
 * Shows one upgradeable product in a shop list, with its current rank, the price of the next rank
 * and whether it is locked. OnEnable reads the saved rank from PlayerPrefs into the matching
 * GameSetting static field and switches the rank visuals. It then calls LoadInfo to read the next
 * rank's coin price, gem price, unlock level and name from the UpgradeRestaurant2 table. A pointer
 * press or ClickItem opens the shared SetInfoProduct1 popup, filled with that price data and with
 * per-rank values read through ShowInfo. Both query methods open a fresh connection through
 * ConnectDB and close it before returning, so the connection fields hold no state between calls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Mono.Data.Sqlite;

public class DragProductUpgrade1 : MonoBehaviour, IPointerDownHandler {
	/// <summary>
	/// Each array is indexed 0 to 2 for rank visuals and 4 for the maxed-out visual, so any array
	/// used by OnEnable needs at least five elements or an IndexOutOfRangeException is thrown.
	/// </summary>
	[SerializeField]private GameObject[]Pan_BurritoLv,Pan_TacoLv,DishBurrito,DishTaco,BurritoLv,TacoLv,CheeseLv,MeatLv,GuacaoleLv,ChilliLv,YorgurtLv,SaladLv,NachoLv,SodaLv,MachineNachoLv,CokeLv;
	[SerializeField]private GameObject iconLock; //icon Lock
	/// <summary>
	/// Set in the Inspector, but each LoadInfo call overwrites it with column 4 of the next rank's
	/// row; OnEnable compares it with GameSetting.Num_Levels to decide the lock.
	/// </summary>
	public int levelUnlock;
	bool unlock;
	/// <summary>
	/// Filled from column 5 by LoadInfo and copied into the popup's nameItem text when the item is
	/// clicked.
	/// </summary>
	string _nameItem;
	public GameObject popupInfo;
	/// <summary>
	/// Matched against the IdProduct column in every query.
	/// </summary>
	public int idProduct;
//bien database
	public SqliteConnection _conn =null;
	public SqliteCommand _cmd=null;
	public SqliteDataReader _reader=null;

	[SerializeField]
	private Text txtPrice,txt1,txt2,txt3,txt4,txtPriceCoin,txtPriceGem;
	/// <summary>
	/// enalbe marks an affordable, unlocked price button and disable marks any other state.
	/// </summary>
	public Sprite enalbe,disable;
	/// <summary>
	/// objPrice is the coin-only price panel and objPriceAll the coin-plus-gem panel; OnEnable
	/// shows at most one of them.
	/// </summary>
	public GameObject objPrice,objPriceAll;
	private SetInfoProduct1 infoProduct;


	/// <summary>
	/// Selects which switch branch runs in OnEnable, OnPointerDown and ClickItem, and so which
	/// PlayerPrefs key and GameSetting field are used.
	/// </summary>
	public Product_Type1 _type1;

	/// <summary>
	/// Coin and gem price of the next rank, set only when LoadInfo finds a row; at the maximum rank
	/// they keep whatever value they last held.
	/// </summary>
	int price=0;
	int priceGem=0;

	/// <summary>
	/// Resolved on every ConnectDB call; kept as a field only so later steps in the same call can
	/// reuse it.
	/// </summary>
	string path=string.Empty;
	/// <summary>
	/// Opens _conn against the game's SQLite file, first copying the file out of the Android
	/// package if it is not at the resolved path. Any exception is only logged, so after a failure
	/// _conn may be null or a previous, closed connection, and the caller's query then fails.
	/// </summary>
	public void ConnectDB()
	{
		try
		{
			// Android cannot write inside dataPath, so the writable persistentDataPath is used
			// there and dataPath everywhere else.
			if (Application.platform != RuntimePlatform.Android) 
			{
				path = Application.dataPath + "/" +GameConstan.dataName;
			}
			else
				path = Application.persistentDataPath + "/"  +GameConstan.dataName;
			
			// The copy happens once: after the bytes are written, later calls find the file and
			// skip the download.
			if (!System.IO.File.Exists(path))  
			{
				// The jar:file URL reads the database out of the APK's assets folder. The empty
				// loop spins on the calling thread until the read finishes, so the write below
				// never sees partial bytes.
				WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/"  +GameConstan.dataName);
				while(!load.isDone){
					
				}
				
				System.IO.File.WriteAllBytes(path, load.bytes);
			}
			// A stored PATH_DATABASE value wins over the resolved path, but only while that file
			// still exists; otherwise the local copy is used.
			if (PlayerPrefs.HasKey("PATH_DATABASE") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE")))
			{
				_conn = new SqliteConnection("URI=file:" +PlayerPrefs.GetString("PATH_DATABASE"));
			}
			else
			{
				_conn = new SqliteConnection("URI=file:" + path);
			}
			// Opened here but closed by the caller after its reader finishes, so each LoadInfo or
			// ShowInfo call pairs one open with one close.
			_conn.Open();
		}
		catch(System.Exception ex)
		{
			Debug.Log(ex.ToString());
		}
	}

	/// <summary>
	/// Rebuilds the item's display from saved progress each time the object is enabled or
	/// updateState is called. The lock check at the end runs after the switch because LoadInfo may
	/// have replaced levelUnlock and the prices.
	/// </summary>
	void OnEnable()
	{
		// Pans and dishes default to rank 1 when nothing is saved and always copy the saved value
		// back into GameSetting. The other products do the reverse on first run: they save the
		// current GameSetting value, and on later runs load the saved value into it.
		switch (_type1) 
		{
		case Product_Type1.Pan_Burrito:
			// The first time, rank 1 is stored as the saved value. The saved value then
			// overwrites the in-memory one, which may hold the first restaurant's ranks.
			if(!PlayerPrefs.HasKey("Pan1Up")) 
			{
				PlayerPrefs.SetInt("Pan1Up",1);
			}
			GameSetting.Round_Pan_Num=PlayerPrefs.GetInt("Pan1Up");
			// Pans and dishes show every visual up to the current rank. For example, rank 2 turns
			// on indices 0 and 1 and turns off index 2.
			for(int i=0;i<3;i++)
			{
				if(i<GameSetting.Round_Pan_Num) Pan_BurritoLv[i].SetActive(true);
				else Pan_BurritoLv[i].SetActive(false);
			}
			// Below the maximum the next rank's row is loaded. At the maximum no query runs, both
			// price panels are hidden and the index-4 visual is turned on.
			if(GameSetting.Round_Pan_Num<GameConstan.MaxUpgrade)
			{
				LoadInfo(idProduct,GameSetting.Round_Pan_Num+1);
				// A gem price above zero needs the combined panel showing both coin and gem
				// prices; otherwise the coin-only panel is shown, with txtPrice already set by
				// LoadInfo.
				if(priceGem>0)
				{
					txtPriceCoin.text=price.ToString();
					txtPriceGem.text=priceGem.ToString();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}
				else
				{
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
			}
			else 
			{
				objPriceAll.SetActive(false);
				objPrice.SetActive(false);
				Pan_BurritoLv[4].SetActive(true);
			}
			break;
		case Product_Type1.Pan_Taco:
			// Same flow as Pan_Burrito, using the Pan2Up key and GameSetting.Square_Pan_Num.
			if(!PlayerPrefs.HasKey("Pan2Up")) PlayerPrefs.SetInt("Pan2Up",1);
			GameSetting.Square_Pan_Num=PlayerPrefs.GetInt("Pan2Up");
			
			for(int i=0;i<3;i++)
			{
				if(i<GameSetting.Square_Pan_Num) Pan_TacoLv[i].SetActive(true);
				else Pan_TacoLv[i].SetActive(false);
			}
			if(GameSetting.Square_Pan_Num<GameConstan.MaxUpgrade)
			{
				
				LoadInfo(idProduct,GameSetting.Square_Pan_Num+1);
				
				if(priceGem>0)
				{
					txtPriceCoin.text=price.ToString();
					txtPriceGem.text=priceGem.ToString();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}
				else
				{
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
			}
			else
			{
				objPriceAll.SetActive(false);
				objPrice.SetActive(false);
				Pan_TacoLv[4].SetActive(true);
			}
			break;
		// Dishes use keys spelled Disk1Up and Disk2Up; those exact strings must be kept, or saved
		// progress will not be found.
		case Product_Type1.Dish_Burrito:
			if(!PlayerPrefs.HasKey("Disk1Up")) PlayerPrefs.SetInt("Disk1Up",1);
			GameSetting.Dish_Bugger_Num=PlayerPrefs.GetInt("Disk1Up");
			for(int i=0;i<3;i++)
			{
				if(i<GameSetting.Dish_Bugger_Num) DishBurrito[i].SetActive(true);
				else DishBurrito[i].SetActive(false);
			}
			if(GameSetting.Dish_Bugger_Num<GameConstan.MaxUpgrade)
			{
				LoadInfo(idProduct,GameSetting.Dish_Bugger_Num+1);
				if(priceGem>0)
				{
					txtPriceCoin.text=price.ToString();
					txtPriceGem.text=priceGem.ToString();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}
				else
				{
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}

			}
			else
			{
				objPriceAll.SetActive(false);
				objPrice.SetActive(false);
				DishBurrito[4].SetActive(true);
			}
			break;
		case Product_Type1.Dish_Taco:
			if(!PlayerPrefs.HasKey("Disk2Up"))  PlayerPrefs.SetInt("Disk2Up",1);
			GameSetting.Dish_Hotdog_Num=PlayerPrefs.GetInt("Disk2Up");
			for(int i=0;i<3;i++)
			{
				if(i<GameSetting.Dish_Hotdog_Num) DishTaco[i].SetActive(true);
				else 
					DishTaco[i].SetActive(false);
			}
			if(GameSetting.Dish_Hotdog_Num<GameConstan.MaxUpgrade)
			{
				LoadInfo(idProduct,GameSetting.Dish_Hotdog_Num+1);
				if(priceGem>0)
				{
					txtPriceCoin.text=price.ToString();
					txtPriceGem.text=priceGem.ToString();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}
				else
				{
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
			}
			else
			{
				objPriceAll.SetActive(false);
				objPrice.SetActive(false);
				DishTaco[4].SetActive(true);
			}
			break;
		// From here on most products show a single visual for the current rank. With rank 2 only
		// index 1 is on, and with rank 0 none of indices 0 to 2 are on.
		case Product_Type1.Burrito:
			if(!PlayerPrefs.HasKey("BurritoUp")) PlayerPrefs.SetInt("BurritoUp",GameSetting.BurritoUp);
			else GameSetting.BurritoUp=PlayerPrefs.GetInt("BurritoUp");
			for(int i=0;i<3;i++)
			{
				if(i==(GameSetting.BurritoUp-1)) BurritoLv[i].SetActive(true);
				else BurritoLv[i].SetActive(false);
			}
			if(GameSetting.BurritoUp<GameConstan.MaxUpgrade)
			{
				LoadInfo(idProduct,GameSetting.BurritoUp+1);
				if(priceGem>0)
				{
					txtPriceCoin.text=price.ToString();
					txtPriceGem.text=priceGem.ToString();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}
				else
				{
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
			}
			else
			{
				objPriceAll.SetActive(false);
				objPrice.SetActive(false);
				BurritoLv[4].SetActive(true);
			}
			break;
		case Product_Type1.Taco:
			if(!PlayerPrefs.HasKey("TacoUp")) PlayerPrefs.SetInt("TacoUp",GameSetting.TacoUp);
			else GameSetting.TacoUp=PlayerPrefs.GetInt("TacoUp");
			// Unlike the other single-product branches, Taco uses <= and shows every visual up to
			// the current rank. With rank 2, indices 0 and 1 are both on.
			for(int i=0;i<3;i++)
			{
				if(i<=(GameSetting.TacoUp-1)) TacoLv[i].SetActive(true);
				else TacoLv[i].SetActive(false);
			}
			if(GameSetting.TacoUp<GameConstan.MaxUpgrade)
			{
				LoadInfo(idProduct,GameSetting.TacoUp+1);
				if(priceGem>0)
				{
					txtPriceCoin.text=price.ToString();
					txtPriceGem.text=priceGem.ToString();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}
				else
				{
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
			}
			else
			{
				objPriceAll.SetActive(false);
				objPrice.SetActive(false);
				TacoLv[4].SetActive(true);
			}
			break;
		case Product_Type1.Meat:
			if(!PlayerPrefs.HasKey("Meat2Up")) PlayerPrefs.SetInt("Meat2Up",GameSetting.Meat2Up);
			else GameSetting.Meat2Up=PlayerPrefs.GetInt("Meat2Up");
			for(int i=0;i<3;i++)
			{
				if(i==(GameSetting.Meat2Up-1)) MeatLv[i].SetActive(true);
				else MeatLv[i].SetActive(false);
			}
			if(GameSetting.Meat2Up<GameConstan.MaxUpgrade)
			{
				
				LoadInfo(idProduct,GameSetting.Meat2Up+1);
				if(priceGem>0)
				{
					txtPriceCoin.text=price.ToString();
					txtPriceGem.text=priceGem.ToString();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}
				else
				{
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
			}
			else
			{
				objPriceAll.SetActive(false);
				objPrice.SetActive(false);
				MeatLv[4].SetActive(true);
			}
			break;
		case Product_Type1.Cheese:
			if(!PlayerPrefs.HasKey("Cheese2Up")) PlayerPrefs.SetInt("Cheese2Up",GameSetting.Cheese2Up);
			else GameSetting.Cheese2Up=PlayerPrefs.GetInt("Cheese2Up");
			for(int i=0;i<3;i++)
			{
				if(i==(GameSetting.Cheese2Up-1)) CheeseLv[i].SetActive(true);
				else CheeseLv[i].SetActive(false);
			}
			if(GameSetting.Cheese2Up<GameConstan.MaxUpgrade)
			{
				LoadInfo(idProduct,GameSetting.Cheese2Up+1);
				if(priceGem>0)
				{
					txtPriceCoin.text=price.ToString();
					txtPriceGem.text=priceGem.ToString();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}
				else
				{
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
			}
			else
			{
				objPriceAll.SetActive(false);
				objPrice.SetActive(false);
				CheeseLv[4].SetActive(true);
			}
			break;
		case Product_Type1.Guacaole:
			// Logs the in-memory rank before it is possibly replaced by the saved one.
			print("GameSetting.GuacaoleUp ="+GameSetting.GuacaoleUp);
			if(!PlayerPrefs.HasKey("GuacaoleUp")) PlayerPrefs.SetInt("GuacaoleUp",GameSetting.GuacaoleUp);
			else GameSetting.GuacaoleUp=PlayerPrefs.GetInt("GuacaoleUp");
			for(int i=0;i<3;i++)
			{
				if(i==(GameSetting.GuacaoleUp-1)) GuacaoleLv[i].SetActive(true);
				else GuacaoleLv[i].SetActive(false);
			}
			if(GameSetting.GuacaoleUp<GameConstan.MaxUpgrade)
			{
				
				LoadInfo(idProduct,GameSetting.GuacaoleUp+1);
				if(priceGem>0)
				{
					txtPriceCoin.text=price.ToString();
					txtPriceGem.text=priceGem.ToString();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}
				else
				{
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
			}
			else
			{
				objPriceAll.SetActive(false);
				objPrice.SetActive(false);
				GuacaoleLv[4].SetActive(true);
			}
			break;
		case Product_Type1.Chilli:
			if(!PlayerPrefs.HasKey("ChilliUp")) PlayerPrefs.SetInt("ChilliUp",GameSetting.ChilliUp);
			else GameSetting.ChilliUp=PlayerPrefs.GetInt("ChilliUp");
			for(int i=0;i<3;i++)
			{
				if(i==(GameSetting.ChilliUp-1)) ChilliLv[i].SetActive(true);
				else ChilliLv[i].SetActive(false);
			}
			if(GameSetting.ChilliUp<GameConstan.MaxUpgrade)
			{
				
				LoadInfo(idProduct,GameSetting.ChilliUp+1);
				if(priceGem>0)
				{
					txtPriceCoin.text=price.ToString();
					txtPriceGem.text=priceGem.ToString();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}
				else
				{
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
			}
			else
			{
				objPriceAll.SetActive(false);
				objPrice.SetActive(false);
				ChilliLv[4].SetActive(true);
			}
			break;
		// Coke saves or loads its rank and fetches the next price, but changes no visuals or price
		// panels, so whatever those objects showed before stays.
		case Product_Type1.Coke:
			if(!PlayerPrefs.HasKey("CokeUp")) PlayerPrefs.SetInt("CokeUp",GameSetting.CokeUp);
			else GameSetting.CokeUp=PlayerPrefs.GetInt("CokeUp");
			if(GameSetting.CokeUp<GameConstan.MaxUpgrade)
			{
				
				LoadInfo(idProduct,GameSetting.CokeUp+1);
			}
			break;
		case Product_Type1.Soda:
			if(!PlayerPrefs.HasKey("Soda2Up")) PlayerPrefs.SetInt("Soda2Up",GameSetting.Soda2Up);
			else GameSetting.Soda2Up=PlayerPrefs.GetInt("Soda2Up");
			for(int i=0;i<3;i++)
			{
				if(i==(GameSetting.Soda2Up-1)) SodaLv[i].SetActive(true);
				else SodaLv[i].SetActive(false);
			}
			if(GameSetting.Soda2Up<GameConstan.MaxUpgrade)
			{
				
				LoadInfo(idProduct,GameSetting.Soda2Up+1);
				if(priceGem>0)
				{
					txtPriceCoin.text=price.ToString();
					txtPriceGem.text=priceGem.ToString();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}
				else
				{
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
			}
			else
			{
				objPriceAll.SetActive(false);
				objPrice.SetActive(false);
				SodaLv[4].SetActive(true);
			}
			break;
		case Product_Type1.Yorgurt:
			if(!PlayerPrefs.HasKey("YorgurtUp")) PlayerPrefs.SetInt("YorgurtUp",GameSetting.YorgurtUp);
			else GameSetting.YorgurtUp=PlayerPrefs.GetInt("YorgurtUp");
			for(int i=0;i<3;i++)
			{
				if(i==(GameSetting.YorgurtUp-1)) YorgurtLv[i].SetActive(true);
				else YorgurtLv[i].SetActive(false);
			}
			if(GameSetting.YorgurtUp<GameConstan.MaxUpgrade)
			{
				
				LoadInfo(idProduct,GameSetting.YorgurtUp+1);
				if(priceGem>0)
				{
					txtPriceCoin.text=price.ToString();
					txtPriceGem.text=priceGem.ToString();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}
				else
				{
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
			}
			else 
			{
				objPriceAll.SetActive(false);
				objPrice.SetActive(false);
				YorgurtLv[4].SetActive(true);
			}
			break;
		case Product_Type1.Salad:
			if(!PlayerPrefs.HasKey("SaladUp")) PlayerPrefs.SetInt("SaladUp",GameSetting.SaladUp);
			else GameSetting.SaladUp=PlayerPrefs.GetInt("SaladUp");
			for(int i=0;i<3;i++)
			{
				if(i==(GameSetting.SaladUp-1)) SaladLv[i].SetActive(true);
				else SaladLv[i].SetActive(false);
			}
			if(GameSetting.SaladUp<GameConstan.MaxUpgrade)
			{
				
				LoadInfo(idProduct,GameSetting.SaladUp+1);
				if(priceGem>0)
				{
					txtPriceCoin.text=price.ToString();
					txtPriceGem.text=priceGem.ToString();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}
				else
				{
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
			}
			else
			{
				objPriceAll.SetActive(false);
				objPrice.SetActive(false);
				SaladLv[4].SetActive(true);
			}
			break;
		case Product_Type1.MachineNacho:
			if(!PlayerPrefs.HasKey("MachineNachoUp")) PlayerPrefs.SetInt("MachineNachoUp",GameSetting.MachineNachoUp);
			else GameSetting.MachineNachoUp=PlayerPrefs.GetInt("MachineNachoUp");
			
			for(int i=0;i<3;i++)
			{
				if(i==(GameSetting.MachineNachoUp-1)) MachineNachoLv[i].SetActive(true);
				else MachineNachoLv[i].SetActive(false);
			}
			if(GameSetting.MachineNachoUp<GameConstan.MaxUpgrade)
			{
				
				LoadInfo(idProduct,GameSetting.MachineNachoUp+1);
				if(priceGem>0)
				{
					txtPriceCoin.text=price.ToString();
					txtPriceGem.text=priceGem.ToString();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}
				else
				{
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
			}
			else
			{
				objPriceAll.SetActive(false);
				objPrice.SetActive(false);
				MachineNachoLv[4].SetActive(true);
			}
			break;
		case Product_Type1.Nacho:
			if(!PlayerPrefs.HasKey("NachoUp")) PlayerPrefs.SetInt("NachoUp",GameSetting.NachoUp);
			else GameSetting.NachoUp=PlayerPrefs.GetInt("NachoUp");
			for(int i=0;i<3;i++)
			{
				if(i==(GameSetting.NachoUp-1)) NachoLv[i].SetActive(true);
				else NachoLv[i].SetActive(false);
			}
			if(GameSetting.NachoUp<GameConstan.MaxUpgrade)
			{
				
				LoadInfo(idProduct,GameSetting.NachoUp+1);
				if(priceGem>0)
				{
					txtPriceCoin.text=price.ToString();
					txtPriceGem.text=priceGem.ToString();
					objPriceAll.SetActive(true);
					objPrice.SetActive(false);
				}
				else
				{
					objPriceAll.SetActive(false);
					objPrice.SetActive(true);
				}
			}
			else 
			{
				objPriceAll.SetActive(false);
				objPrice.SetActive(false);
				NachoLv[4].SetActive(true);
			}
			break;
		}
		
		// Reached after every branch. The item is usable once the player's level count reaches
		// levelUnlock; otherwise both price buttons get the disable sprite and the lock icon is
		// shown.
		if(GameSetting.Num_Levels>=levelUnlock)
		{
			iconLock.SetActive(false);
			
			txtPrice.transform.parent.GetComponent<Image>().sprite=enalbe;
			
			txtPriceCoin.transform.parent.GetComponent<Image>().sprite=enalbe;
			// Both sprites are first set to enalbe, then switched to disable if either currency is
			// short. For example, 500 coins against a price of 800 disables the buttons even when
			// the gem cost is met.
			if(GameConstan.GetCoin()<price || GameConstan.GetGem()<priceGem)
			{
				txtPrice.transform.parent.GetComponent<Image>().sprite=disable;
				txtPriceCoin.transform.parent.GetComponent<Image>().sprite=disable;
			}
		}
		else
		{
			txtPrice.transform.parent.GetComponent<Image>().sprite=disable;
			txtPriceCoin.transform.parent.GetComponent<Image>().sprite=disable;
			iconLock.SetActive(true);
		}
	}

	/// <summary>
	/// Reads the row for this product at the given rank and stores its coin price (column 3),
	/// unlock level (column 4), name (column 5) and gem price (column 6). OnEnable uses these for
	/// the price panels and lock, and the click handlers use them for the popup. If no row matches,
	/// every field keeps its previous value.
	/// </summary>
	protected void LoadInfo(int id,int index)
	{
		ConnectDB();
		string sql="select * from UpgradeRestaurant2 where IdProduct=@id and Rank=@rank";
		_cmd=new SqliteCommand(sql,_conn);
		// Both parameters are bound as strings; SQLite type affinity decides how they compare with
		// the stored columns.
		_cmd.Parameters.AddWithValue("@id",id.ToString());
		_cmd.Parameters.AddWithValue("@rank",index.ToString());
		_reader=_cmd.ExecuteReader();
		// If several rows match, the last row read wins, because each iteration overwrites the
		// same fields.
		while(_reader.Read())
		{
			txtPrice.text=_reader.GetInt32(3).ToString();
			price=_reader.GetInt32(3);
			levelUnlock=_reader.GetInt32(4);
			_nameItem=_reader.GetString(5);
			priceGem=_reader.GetInt32(6);
		}
		_reader.Close();
		_conn.Close();
	}
	/// <summary>
	/// Handles a press on the item. It stops silently when the item is locked or its sixth child is
	/// active, opens the coin or gem popup when the player cannot afford the next rank, and
	/// otherwise fills the popup with the purchase data.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData)
	{
		if(iconLock.active)
		{	
			return;
		}
		// GetChild(5) needs at least six children under this object, or Unity throws.
		if(transform.GetChild(5).gameObject.active){
			return;
		}
		// Coins are checked before gems, so a player short of both sees only the coin popup.
		if(GameConstan.GetCoin()<price)
		{
			GameSetting.coinsPopupShow();
			return;
		}
		if (GameConstan.GetGem () < priceGem) {
			
			GameSetting.gemPopupShow();
			return;
		
		}
		SoundManager.instance.SoundButtonClick();
		popupInfo.SetActive(true);
		infoProduct=popupInfo.GetComponent<SetInfoProduct1>();
		// The coin price is parsed back from txtPrice's text, so that label must hold a plain
		// integer; any other text makes int.Parse throw and the popup stays half filled.
		infoProduct._price=int.Parse(txtPrice.text);
		infoProduct._priceGem=priceGem;
		infoProduct.idProductItem=idProduct;
		infoProduct.nameItem.text=_nameItem;
		switch (_type1) {
		// Pans, Coke and MachineNacho put rank numbers in txt1 and txt2 and the column 2 values
		// for those ranks in txt3 and txt4. setNew is then taken from txt4, the next rank's value.
		case Product_Type1.Pan_Burrito:
			infoProduct._typeName=_type1;
			txt1.text=GameSetting.Round_Pan_Num.ToString();
			txt2.text=(GameSetting.Round_Pan_Num+1).ToString();
			ShowInfo(idProduct,GameSetting.Round_Pan_Num,txt3);
			ShowInfo(idProduct,GameSetting.Round_Pan_Num+1,txt4);
			infoProduct.setNew=int.Parse(txt4.text);
			break;
		case Product_Type1.Pan_Taco:
			infoProduct._typeName=_type1;
			txt1.text=GameSetting.Square_Pan_Num.ToString();
			txt2.text=(GameSetting.Square_Pan_Num+1).ToString();
			ShowInfo(idProduct,GameSetting.Square_Pan_Num,txt3);
			ShowInfo(idProduct,GameSetting.Square_Pan_Num+1,txt4);
			infoProduct.setNew=int.Parse(txt4.text);
			break;
		// Dish branches fill txt1 and txt2 from column 2 but leave setNew unchanged.
		case Product_Type1.Dish_Burrito:
			infoProduct._typeName=_type1;
			ShowInfo(idProduct,GameSetting.Dish_Bugger_Num,txt1);
			ShowInfo(idProduct,GameSetting.Dish_Bugger_Num+1,txt2);
			break;
		case Product_Type1.Dish_Taco:
			infoProduct._typeName=_type1;
			ShowInfo(idProduct,GameSetting.Dish_Hotdog_Num,txt1);
			ShowInfo(idProduct,GameSetting.Dish_Hotdog_Num+1,txt2);
			break;
		case Product_Type1.Burrito:
			infoProduct._typeName=_type1;
			// Rank 0 skips the query and shows "0" as the current value. setNew is parsed from
			// txt2, so a missing next-rank row reuses whatever text txt2 already held.
			if(GameSetting.BurritoUp>0)
			{
				ShowInfo(idProduct,GameSetting.BurritoUp,txt1);
			}	else
			{txt1.text="0";}
			ShowInfo(idProduct,GameSetting.BurritoUp+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		case Product_Type1.Taco:
			infoProduct._typeName=_type1;
			if(GameSetting.TacoUp>0)
			{
				ShowInfo(idProduct,GameSetting.TacoUp,txt1);
			}else
			{txt1.text="0";}
			ShowInfo(idProduct,GameSetting.TacoUp+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		case Product_Type1.Meat:
			infoProduct._typeName=_type1;
			if(GameSetting.Meat2Up>0){
				ShowInfo(idProduct,GameSetting.Meat2Up,txt1);
			}	else
			{txt1.text="0";}
			ShowInfo(idProduct,GameSetting.Meat2Up+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		case Product_Type1.Cheese:
			infoProduct._typeName=_type1;
			if(GameSetting.Cheese2Up>0){
				ShowInfo(idProduct,GameSetting.Cheese2Up,txt1);
			}	else
			{txt1.text="0";}
			ShowInfo(idProduct,GameSetting.Cheese2Up+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		case Product_Type1.Guacaole:
			infoProduct._typeName=_type1;
			if(GameSetting.GuacaoleUp>0){
				ShowInfo(idProduct,GameSetting.GuacaoleUp,txt1);
			}	else
			{
				txt1.text="0";
			}
			ShowInfo(idProduct,GameSetting.GuacaoleUp+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		case Product_Type1.Chilli:
			infoProduct._typeName=_type1;
			if(GameSetting.ChilliUp>0)
			{
				ShowInfo(idProduct,GameSetting.ChilliUp,txt1);
			}	else
			{
				txt1.text="0";
			}
			ShowInfo(idProduct,GameSetting.ChilliUp+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		case Product_Type1.Coke:
			infoProduct._typeName=_type1;
			txt1.text=GameSetting.CokeUp.ToString();
			txt2.text=(GameSetting.CokeUp+1).ToString();
			ShowInfo(idProduct,GameSetting.CokeUp,txt3);
			ShowInfo(idProduct,GameSetting.CokeUp+1,txt4);
			infoProduct.setNew=int.Parse(txt4.text);
			break;
		case Product_Type1.Soda:
			infoProduct._typeName=_type1;
			if(GameSetting.Soda2Up>0)
			{
				ShowInfo(idProduct,GameSetting.Soda2Up,txt1);
			}	else
			{
				txt1.text="0";
			}
			ShowInfo(idProduct,GameSetting.Soda2Up+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		case Product_Type1.Yorgurt:
			infoProduct._typeName=_type1;
			if(GameSetting.YorgurtUp>0)
			{
				ShowInfo(idProduct,GameSetting.YorgurtUp,txt1);
			}	else
			{
				txt1.text="0";
			}
			ShowInfo(idProduct,GameSetting.YorgurtUp+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		case Product_Type1.Salad:
			infoProduct._typeName=_type1;
			if(GameSetting.SaladUp>0)
			{
				ShowInfo(idProduct,GameSetting.SaladUp,txt1);
			}else
			{
				txt1.text="0";
			}
			ShowInfo(idProduct,GameSetting.SaladUp+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		case Product_Type1.MachineNacho:
			infoProduct._typeName=_type1;
			txt1.text=GameSetting.MachineNachoUp.ToString();
			txt2.text=(GameSetting.MachineNachoUp+1).ToString();
			ShowInfo(idProduct,GameSetting.MachineNachoUp,txt3);
			ShowInfo(idProduct,GameSetting.MachineNachoUp+1,txt4);
			infoProduct.setNew=int.Parse(txt4.text);
			break;
		case Product_Type1.Nacho:
			infoProduct._typeName=_type1;
			if(GameSetting.NachoUp>0)
			{
				ShowInfo(idProduct,GameSetting.NachoUp,txt1);
			}	else
			{
				txt1.text="0";
			}
			ShowInfo(idProduct,GameSetting.NachoUp+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		}
	}
	/// <summary>
	/// Public entry point that reruns the OnEnable logic, so changes to saved ranks or currency
	/// show up without disabling and re-enabling the object.
	/// </summary>
	public void updateState()
	{
		OnEnable();
	}
	/// <summary>
	/// Opens the same popup as OnPointerDown but checks only the lock and the sixth child, not
	/// coins or gems. It also leaves the popup's _priceGem at whatever value it held before.
	/// </summary>
	public void ClickItem()
	{
		if(iconLock.active)
		{	
			return;
		}
		if(transform.GetChild(5).gameObject.active){
			return;
		}
		SoundManager.instance.SoundButtonClick();
		popupInfo.SetActive(true);
		infoProduct=popupInfo.GetComponent<SetInfoProduct1>();
		// Like OnPointerDown, this needs txtPrice to hold a plain integer, or int.Parse throws
		// before the popup is filled.
		infoProduct._price=int.Parse(txtPrice.text);
		infoProduct.idProductItem=idProduct;
		infoProduct.nameItem.text=_nameItem;
		switch (_type1) {
		case Product_Type1.Pan_Burrito:
			infoProduct._typeName=_type1;
			txt1.text=GameSetting.Round_Pan_Num.ToString();
			txt2.text=(GameSetting.Round_Pan_Num+1).ToString();
			ShowInfo(idProduct,GameSetting.Round_Pan_Num,txt3);
			ShowInfo(idProduct,GameSetting.Round_Pan_Num+1,txt4);
			infoProduct.setNew=int.Parse(txt4.text);
			break;
		case Product_Type1.Pan_Taco:
			infoProduct._typeName=_type1;
			txt1.text=GameSetting.Square_Pan_Num.ToString();
			txt2.text=(GameSetting.Square_Pan_Num+1).ToString();
			ShowInfo(idProduct,GameSetting.Square_Pan_Num,txt3);
			ShowInfo(idProduct,GameSetting.Square_Pan_Num+1,txt4);
			infoProduct.setNew=int.Parse(txt4.text);
			break;
		case Product_Type1.Dish_Burrito:
			infoProduct._typeName=_type1;
			ShowInfo(idProduct,GameSetting.Dish_Bugger_Num,txt1);
			ShowInfo(idProduct,GameSetting.Dish_Bugger_Num+1,txt2);
			break;
		case Product_Type1.Dish_Taco:
			infoProduct._typeName=_type1;
			ShowInfo(idProduct,GameSetting.Dish_Hotdog_Num,txt1);
			ShowInfo(idProduct,GameSetting.Dish_Hotdog_Num+1,txt2);
			break;
		case Product_Type1.Burrito:
			infoProduct._typeName=_type1;
			if(GameSetting.BurritoUp>0)
			{
				ShowInfo(idProduct,GameSetting.BurritoUp,txt1);
			}	else
			{txt1.text="0";}
			ShowInfo(idProduct,GameSetting.BurritoUp+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		case Product_Type1.Taco:
			infoProduct._typeName=_type1;
			if(GameSetting.TacoUp>0)
			{
				ShowInfo(idProduct,GameSetting.TacoUp,txt1);
			}else
			{txt1.text="0";}
			ShowInfo(idProduct,GameSetting.TacoUp+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		case Product_Type1.Meat:
			infoProduct._typeName=_type1;
			if(GameSetting.Meat2Up>0){
				ShowInfo(idProduct,GameSetting.Meat2Up,txt1);
			}	else
			{txt1.text="0";}
			ShowInfo(idProduct,GameSetting.Meat2Up+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		case Product_Type1.Cheese:
			infoProduct._typeName=_type1;
			if(GameSetting.Cheese2Up>0){
				ShowInfo(idProduct,GameSetting.Cheese2Up,txt1);
			}	else
			{txt1.text="0";}
			ShowInfo(idProduct,GameSetting.Cheese2Up+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		case Product_Type1.Guacaole:
			infoProduct._typeName=_type1;
			if(GameSetting.GuacaoleUp>0){
				ShowInfo(idProduct,GameSetting.GuacaoleUp,txt1);
			}	else
			{
				txt1.text="0";
			}
			ShowInfo(idProduct,GameSetting.GuacaoleUp+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		case Product_Type1.Chilli:
			infoProduct._typeName=_type1;
			if(GameSetting.ChilliUp>0)
			{
				ShowInfo(idProduct,GameSetting.ChilliUp,txt1);
			}	else
			{
				txt1.text="0";
			}
			ShowInfo(idProduct,GameSetting.ChilliUp+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		case Product_Type1.Coke:
			infoProduct._typeName=_type1;
			txt1.text=GameSetting.CokeUp.ToString();
			txt2.text=(GameSetting.CokeUp+1).ToString();
			ShowInfo(idProduct,GameSetting.CokeUp,txt3);
			ShowInfo(idProduct,GameSetting.CokeUp+1,txt4);
			infoProduct.setNew=int.Parse(txt4.text);
			break;
		case Product_Type1.Soda:
			infoProduct._typeName=_type1;
			if(GameSetting.Soda2Up>0)
			{
				ShowInfo(idProduct,GameSetting.Soda2Up,txt1);
			}	else
			{
				txt1.text="0";
			}
			ShowInfo(idProduct,GameSetting.Soda2Up+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		case Product_Type1.Yorgurt:
			infoProduct._typeName=_type1;
			if(GameSetting.YorgurtUp>0)
			{
				ShowInfo(idProduct,GameSetting.YorgurtUp,txt1);
			}	else
			{
				txt1.text="0";
			}
			ShowInfo(idProduct,GameSetting.YorgurtUp+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		case Product_Type1.Salad:
			infoProduct._typeName=_type1;
			if(GameSetting.SaladUp>0)
			{
				ShowInfo(idProduct,GameSetting.SaladUp,txt1);
			}else
			{
				txt1.text="0";
			}
			ShowInfo(idProduct,GameSetting.SaladUp+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		// Unlike OnPointerDown, MachineNacho here follows the single-product layout: txt1 gets "0"
		// or the current rank's column 2 value, txt2 gets the next rank's value, and setNew is
		// parsed from txt2.
		case Product_Type1.MachineNacho:
			infoProduct._typeName=_type1;
			if(GameSetting.MachineNachoUp>0)
			{
				ShowInfo(idProduct,GameSetting.MachineNachoUp,txt1);
			}else
			{
				txt1.text="0";
			}
			ShowInfo(idProduct,GameSetting.MachineNachoUp+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		case Product_Type1.Nacho:
			infoProduct._typeName=_type1;
			if(GameSetting.NachoUp>0)
			{
				ShowInfo(idProduct,GameSetting.NachoUp,txt1);
			}else
			{
				txt1.text="0";
			}
			ShowInfo(idProduct,GameSetting.NachoUp+1,txt2);
			infoProduct.setNew=int.Parse(txt2.text);
			break;
		}
	}

	/// <summary>
	/// Writes column 2 of the matching row into the given label. The click handlers use it to show
	/// a rank's value and then parse it into setNew. It opens and closes its own connection like
	/// LoadInfo.
	/// </summary>
	protected void ShowInfo(int id,int index,Text txt)
	{
		ConnectDB();
		string sql="select * from UpgradeRestaurant2 where IdProduct=@id and Rank=@rank";
		_cmd=new SqliteCommand(sql,_conn);
		_cmd.Parameters.AddWithValue("@id",id.ToString());
		_cmd.Parameters.AddWithValue("@rank",index.ToString());
		_reader=_cmd.ExecuteReader();
		// When no row matches, the label keeps its old text; when several match, the last one read
		// is shown.
		while(_reader.Read())
		{
			txt.text=_reader.GetInt32(2).ToString();
		}
		_reader.Close();
		_conn.Close();
	}
}
