/*
 * Drives one upgrade slot in a shop screen. On enable it syncs the stored upgrade level of the
 * product chosen by _type between PlayerPrefs and GameSetting, shows the matching level visuals,
 * and looks up the next rank's prices and unlock level in a SQLite Upgrade table. The price panels
 * switch between a coin-only panel and a coin-plus-gem panel, and their background sprites show
 * whether the slot is reachable and affordable. A pointer press or ClickItem copies the cached
 * price, gem price, name and per-rank values into a SetInfoProduct popup and opens it. Every query
 * opens _conn through ConnectDB and closes it afterwards, and the click handlers reuse the values
 * cached by the last OnEnable or updateState.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using UnityEngine.UI;
using System;
using System.IO;
using UnityEngine.EventSystems;

/// <summary>
/// Implements IPointerDownHandler, so the EventSystem calls OnPointerDown when this object's UI
/// graphic is pressed; ClickItem offers the same popup path without the currency check.
/// </summary>
public class DragProductUpgrade : MonoBehaviour , IPointerDownHandler{
  
	/// <summary>
	/// Each array below holds the level visuals for one product type. OnEnable toggles elements 0
	/// to 2 according to the current level and activates element 4 once the level reaches
	/// GameConstan.MaxUpgrade, so each array in use needs at least five elements.
	/// </summary>
	[SerializeField]
	private GameObject[] Pan_BurgerLv;
	[SerializeField]
	private GameObject[] Pan_HotdogLv;
	[SerializeField]
	private GameObject[] DishBurger;
	[SerializeField]
	private GameObject[] DishHotdog;
	[SerializeField]
	private GameObject[] Bun_BurgerLv;
	[SerializeField]
	private GameObject[] Bun_HotdogLv;
	[SerializeField]
	private GameObject[] HotdogLv;
	[SerializeField]
	private GameObject[] BurgerLv;
	[SerializeField]
	private GameObject[] TomatoLv;
	[SerializeField]
	private GameObject[] ChetckupLv;
	[SerializeField]
	private GameObject[] CokeLv;
	[SerializeField]
	private GameObject[] SodaLv;
	[SerializeField]
	private GameObject[] ChesseLv;
	[SerializeField]
	private GameObject[] LettuceLv;
	[SerializeField]
	private GameObject[] PotatoLv;
	[SerializeField]
	private GameObject[] FriedLv;
	/// <summary>
	/// Shown while GameSetting.Num_Levels is below levelUnlock; while it is active, OnPointerDown
	/// and ClickItem both return without doing anything.
	/// </summary>
	[SerializeField]
	private GameObject iconLock;
	/// <summary>
	/// Overwritten by LoadInfo from column 4 of the matching Upgrade row, so an Inspector value
	/// only lasts until the first lookup that finds a row.
	/// </summary>
	public int levelUnlock;
	private bool unlock;
	/// <summary>
	/// Item name from column 5 of the Upgrade row, later copied to the popup's name text.
	/// </summary>
	private string _nameItem;
    public GameObject popupInfo;
    /// <summary>
    /// Bound to IdProduct in every Upgrade query; together with a rank it selects the row that is
    /// read.
    /// </summary>
    public int idProduct;
	/// <summary>
	/// Shared connection, command and reader, replaced on each query; ConnectDB opens the
	/// connection and LoadInfo or ShowInfo close it after reading.
	/// </summary>
	public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;
	/// <summary>
	/// Filled by ConnectDB with the resolved local database file path.
	/// </summary>
	private string path = string.Empty;
	[SerializeField]
	private Text txtPrice;
	[SerializeField]
	private Text txt1;
	[SerializeField]
	private Text txt2;
	[SerializeField]
	private Text txt3;
	[SerializeField]
	private Text txt4;
	[SerializeField]
	private Text txtPriceCoin;
	[SerializeField]
	private Text txtPriceGem;
	/// <summary>
	/// Sprite for a price background when the slot is unlocked and both balances cover the cost;
	/// disable is used otherwise.
	/// </summary>
	public Sprite enalbe;
	public Sprite disable;
	/// <summary>
	/// objPrice is the coin-only panel and objPriceAll the coin-plus-gem panel; OnEnable shows at
	/// most one of them and hides both at max level.
	/// </summary>
	public GameObject objPrice;
	public GameObject objPriceAll;

	/// <summary>
	/// SetInfoProduct component of popupInfo, fetched again on each click.
	/// </summary>
	private SetInfoProduct infoProduct;
    /// <summary>
    /// Selects the switch branch, the PlayerPrefs key and the visual array this instance uses.
    /// </summary>
    public Product_Type _type;
    /// <summary>
    /// Coin and gem cost of the next rank, cached by LoadInfo and read by OnEnable's affordability
    /// check and by the click handlers; they keep their old values when a lookup finds no row or is
    /// skipped at max level.
    /// </summary>
    private int price;
	private int priceGem;

	/// <summary>
	/// Resolves the database file, copies it out of the Android package when it is absent, and
	/// opens _conn. Any exception is only logged, which can leave _conn unopened for the query that
	/// follows.
	/// </summary>
	public void ConnectDB ()
    {
		try {
			// Outside Android the file sits under Application.dataPath; on Android it goes under
			// persistentDataPath, because the packaged copy lives inside the APK and cannot be
			// opened as a plain file.
			if (Application.platform != RuntimePlatform.Android) {
				path = Application.dataPath + "/" + GameConstan.dataName;

			} else {
				path = Application.persistentDataPath + "/" + GameConstan.dataName;
			}
			if (!System.IO.File.Exists (path)) {
				// On first run the packaged copy is read from the APK's assets folder through a
				// jar:file URL, so later runs open the extracted file directly.
				WWW load = new WWW ("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);

				// Spins until the WWW request finishes, so this call blocks the frame for the
				// whole copy.
				while (!load.isDone) {

				}
				// Writes the downloaded bytes to path, creating the file or overwriting an
				// existing one.
				File.WriteAllBytes (path, load.bytes);
			}
			// A path stored under PATH_DATABASE takes priority, but only while that file exists;
			// otherwise the resolved local path is used.
			if (PlayerPrefs.HasKey ("PATH_DATABASE") && File.Exists (PlayerPrefs.GetString ("PATH_DATABASE"))) {
				_conn = new SqliteConnection ("URI=file:" + PlayerPrefs.GetString ("PATH_DATABASE"));
			} else {
				_conn = new SqliteConnection ("URI=file:" + path);
			}
			// Opening happens inside the try, so a failure here is logged instead of being thrown
			// to LoadInfo or ShowInfo.
			_conn.Open ();
		} catch (Exception err) {
			Debug.Log (err.ToString ());
		}
	}

    /// <summary>
    /// Runs each time the object becomes active and through updateState. Each case syncs the level
    /// with PlayerPrefs and toggles the visuals. Below GameConstan.MaxUpgrade it loads the next
    /// rank's row and picks a price panel; at max level it hides both panels and shows element 4.
    /// After the switch, the lock icon and price sprites are set from the unlock level and the
    /// current balances.
    /// </summary>
    private void OnEnable()
    { 
		switch (_type) {
		case Product_Type.Round_Pan:
			// If the key is missing, the current GameSetting value is saved as the starting level;
			// otherwise the stored value replaces GameSetting's, so PlayerPrefs becomes the source
			// after the first run.
			if (!PlayerPrefs.HasKey ("Pan1")) {
				PlayerPrefs.SetInt ("Pan1", GameSetting.Round_Pan_Num);
			} else {
				GameSetting.Round_Pan_Num = PlayerPrefs.GetInt ("Pan1");
			}

			// Pans show one object per owned level: with Round_Pan_Num = 2, elements 0 and 1 are
			// active and element 2 is hidden.
			for (int i = 0; i < 3; i++) {
				if (i < GameSetting.Round_Pan_Num) {
					Pan_BurgerLv [i].SetActive (true);
				} else {
					Pan_BurgerLv [i].SetActive (false);
				}
			}
			if (GameSetting.Round_Pan_Num < GameConstan.MaxUpgrade) {
				// Looks up rank level + 1, the upgrade on offer; level 2 queries Rank 3 and fills
				// price, priceGem, levelUnlock and _nameItem from that row.
				LoadInfo (idProduct, GameSetting.Round_Pan_Num + 1);
				// A positive gem cost selects the combined coin-and-gem panel; otherwise only the
				// coin panel is shown.
				if (priceGem > 0) {
					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();
					objPriceAll.SetActive (true);
					objPrice.SetActive (false);
				} else {
					objPriceAll.SetActive (false);
					objPrice.SetActive (true);
					// Only this case replaces the coin text with Free for a zero price; the other
					// types keep the numeric text LoadInfo wrote, which is 0.
					if (price == 0) {
						txtPrice.text = "Free";
					}
				}
			} else {
				objPriceAll.SetActive (false);
				objPrice.SetActive (false);
				// Element 4 is activated only at max level; elements 0 to 2 were already set by
				// the loop above.
				Pan_BurgerLv [4].SetActive (true);
			}
			break;
			
		// Square_Pan mirrors Round_Pan with the Pan2 key and Pan_HotdogLv, but a zero price keeps
		// the numeric text rather than Free.
		case Product_Type.Square_Pan:
			if (!PlayerPrefs.HasKey ("Pan2")) {
				PlayerPrefs.SetInt ("Pan2", GameSetting.Square_Pan_Num);
			} else {
				GameSetting.Square_Pan_Num = PlayerPrefs.GetInt ("Pan2");
			}

			for (int i = 0; i < 3; i++) {
				if (i < GameSetting.Square_Pan_Num) {
					Pan_HotdogLv [i].SetActive (true);
				} else {
					Pan_HotdogLv [i].SetActive (false);
				}
			}
			if (GameSetting.Square_Pan_Num < GameConstan.MaxUpgrade) {
				LoadInfo (idProduct, GameSetting.Square_Pan_Num + 1);
				if (priceGem > 0) {

					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();
					objPriceAll.SetActive (true);
					objPrice.SetActive (false);
				} else {
					objPriceAll.SetActive (false);
					objPrice.SetActive (true);
				}
			} else {
				objPriceAll.SetActive (false);
				objPrice.SetActive (false);
				Pan_HotdogLv [4].SetActive (true);
			}
		
			break;
		// Dish cases use the same count-based display as the pans, with the Disk1 and Disk2 keys.
		case Product_Type.Dish_Bugger:
			if (!PlayerPrefs.HasKey ("Disk1")) {
				PlayerPrefs.SetInt ("Disk1", GameSetting.Dish_Bugger_Num);
			} else {
				GameSetting.Dish_Bugger_Num = PlayerPrefs.GetInt ("Disk1");
			}

			for (int i = 0; i < 3; i++) {
				if (i < GameSetting.Dish_Bugger_Num) {
					DishBurger [i].SetActive (true);
				} else {
					DishBurger [i].SetActive (false);
				}
			}
			if (GameSetting.Dish_Bugger_Num < GameConstan.MaxUpgrade) {
				LoadInfo (idProduct, GameSetting.Dish_Bugger_Num + 1);
				if (priceGem > 0) {

					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();
					objPriceAll.SetActive (true);
					objPrice.SetActive (false);
				} else {
					objPriceAll.SetActive (false);
					objPrice.SetActive (true);
				}
			} else {
				objPriceAll.SetActive (false);
				objPrice.SetActive (false);
				DishBurger [4].SetActive (true);
			}
		
			break;
		case Product_Type.Dish_Hotdog:
			if (!PlayerPrefs.HasKey ("Disk2")) {
				PlayerPrefs.SetInt ("Disk2", GameSetting.Dish_Hotdog_Num);
			} else {
				GameSetting.Dish_Hotdog_Num = PlayerPrefs.GetInt ("Disk2");
			}

			for (int i = 0; i < 3; i++) {
				if (i < GameSetting.Dish_Hotdog_Num) {
					DishHotdog [i].SetActive (true);
				} else {
					DishHotdog [i].SetActive (false);
				}
			}
            if (GameSetting.Dish_Hotdog_Num < GameConstan.MaxUpgrade)
            {
				LoadInfo (idProduct, GameSetting.Dish_Hotdog_Num + 1);
				if (priceGem > 0) {

					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();

					objPriceAll.SetActive (true);
					objPrice.SetActive (false);
				} else {
					objPriceAll.SetActive (false);
					objPrice.SetActive (true);
				}
			} else {
				objPriceAll.SetActive (false);
				objPrice.SetActive (false);
				DishHotdog [4].SetActive (true);
			}
		
			break;
		case Product_Type.Burger:
			if (!PlayerPrefs.HasKey ("BurgerUp")) {
				PlayerPrefs.SetInt ("BurgerUp", GameSetting.BurgerUp);
			} else {
				GameSetting.BurgerUp = PlayerPrefs.GetInt ("BurgerUp");
			}

			for (int i = 0; i < 3; i++) {
				// Unlike the pans, only the element for the current level is active: with BurgerUp
				// = 2 only element 1 is shown, and with 0 none of the three is.
				if (i == GameSetting.BurgerUp - 1) {
					Bun_BurgerLv [i].SetActive (true);
				} else {
					Bun_BurgerLv [i].SetActive (false);
				}
			}
			if (GameSetting.BurgerUp < GameConstan.MaxUpgrade) {
				LoadInfo (idProduct, GameSetting.BurgerUp + 1);
				if (priceGem > 0) {

					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();

					objPriceAll.SetActive (true);
					objPrice.SetActive (false);
				} else {
					objPriceAll.SetActive (false);
					objPrice.SetActive (true);
				}
			} else {
				objPriceAll.SetActive (false);
				objPrice.SetActive (false);
				Bun_BurgerLv [4].SetActive (true);
			}
		
			break;
		case Product_Type.Hotdog:
			if (!PlayerPrefs.HasKey ("HotdogUp")) {
				PlayerPrefs.SetInt ("HotdogUp", GameSetting.HotdogUp);
			} else {
				GameSetting.HotdogUp = PlayerPrefs.GetInt ("HotdogUp");
			}

			for (int i = 0; i < 3; i++) {
				// This test uses <=, so Hotdog shows every element up to its level, like the pans:
				// HotdogUp = 2 activates elements 0 and 1.
				if (i <= GameSetting.HotdogUp - 1) {
					Bun_HotdogLv [i].SetActive (true);
				} else {
					Bun_HotdogLv [i].SetActive (false);
				}
			}
            if (GameSetting.HotdogUp < GameConstan.MaxUpgrade)
            {
				LoadInfo (idProduct, GameSetting.HotdogUp + 1);
				if (priceGem > 0) {

					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();

					objPriceAll.SetActive (true);
					objPrice.SetActive (false);
				} else {
					objPriceAll.SetActive (false);
					objPrice.SetActive (true);
				}
			} else {
				objPriceAll.SetActive (false);
				objPrice.SetActive (false);
				Bun_HotdogLv [4].SetActive (true);
			}
			// Logs levelUnlock, which now holds the value LoadInfo just read for the next rank, or
			// the earlier value at max level.
			print ("product hotdoglevelunloc=" + levelUnlock);
			break;
		// The remaining ingredient, drink and machine cases repeat the single-element pattern of
		// the Burger case, each with its own PlayerPrefs key and array.
		case Product_Type.Meat:
			if (!PlayerPrefs.HasKey ("MeatUp")) {
				PlayerPrefs.SetInt ("MeatUp", GameSetting.MeatUp);
			} else {
				GameSetting.MeatUp = PlayerPrefs.GetInt ("MeatUp");
			}

			for (int i = 0; i < 3; i++) {
				if (i == GameSetting.MeatUp - 1) {
					BurgerLv [i].SetActive (true);
				} else {
					BurgerLv [i].SetActive (false);
				}
			}
			if (GameSetting.MeatUp < GameConstan.MaxUpgrade) {
				LoadInfo (idProduct, GameSetting.MeatUp + 1);
				if (priceGem > 0) {

					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();

					objPriceAll.SetActive (true);
					objPrice.SetActive (false);
				} else {
					objPriceAll.SetActive (false);
					objPrice.SetActive (true);
				}
			} else {
				objPriceAll.SetActive (false);
				objPrice.SetActive (false);
				BurgerLv [4].SetActive (true);
			}
		
			break;
		case Product_Type.Sausage:
			if (!PlayerPrefs.HasKey ("SausageUp")) {
				PlayerPrefs.SetInt ("SausageUp", GameSetting.SausageUp);
			} else {
				GameSetting.SausageUp = PlayerPrefs.GetInt ("SausageUp");
			}

			for (int i = 0; i < 3; i++) {
				if (i == GameSetting.SausageUp - 1) {
					HotdogLv [i].SetActive (true);
				} else {
					HotdogLv [i].SetActive (false);
				}
			}
			if (GameSetting.SausageUp < GameConstan.MaxUpgrade) {
				LoadInfo (idProduct, GameSetting.SausageUp + 1);
				if (priceGem > 0) {

					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();

					objPriceAll.SetActive (true);
					objPrice.SetActive (false);
				} else {
					objPriceAll.SetActive (false);
					objPrice.SetActive (true);
				}
			} else {
				objPriceAll.SetActive (false);
				objPrice.SetActive (false);
				HotdogLv [4].SetActive (true);
			}
		
			break;
		case Product_Type.Tomato:
			if (!PlayerPrefs.HasKey ("TomatoUp")) {
				PlayerPrefs.SetInt ("TomatoUp", GameSetting.TomatoUp);
			} else {
				GameSetting.TomatoUp = PlayerPrefs.GetInt ("TomatoUp");
			}

			for (int i = 0; i < 3; i++) {
				if (i == GameSetting.TomatoUp - 1) {
					TomatoLv [i].SetActive (true);
				} else {
					TomatoLv [i].SetActive (false);
				}
			}

			if (GameSetting.TomatoUp < GameConstan.MaxUpgrade) {
				LoadInfo (idProduct, GameSetting.TomatoUp + 1);
				if (priceGem > 0) {

					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();
	
					objPriceAll.SetActive (true);
					objPrice.SetActive (false);
				} else {
					objPriceAll.SetActive (false);
					objPrice.SetActive (true);
				}
			} else {
				objPriceAll.SetActive (false);
				objPrice.SetActive (false);
				TomatoLv [4].SetActive (true);
			}
		
			break;
		case Product_Type.Chetkup:
			if (!PlayerPrefs.HasKey ("ChetkupUp")) {
				PlayerPrefs.SetInt ("ChetkupUp", GameSetting.ChetkupUp);
			} else {
				GameSetting.ChetkupUp = PlayerPrefs.GetInt ("ChetkupUp");
			}
            
			for (int i = 0; i < 3; i++) {
				if (i == GameSetting.ChetkupUp - 1) {
					ChetckupLv [i].SetActive (true);
				} else {
					ChetckupLv [i].SetActive (false);
				}
			}
			if (GameSetting.ChetkupUp < GameConstan.MaxUpgrade) {
				LoadInfo (idProduct, GameSetting.ChetkupUp + 1);
				if (priceGem > 0) {

					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();
	
					objPriceAll.SetActive (true);
					objPrice.SetActive (false);
				} else {
					objPriceAll.SetActive (false);
					objPrice.SetActive (true);
				}
			} else {
				objPriceAll.SetActive (false);
				objPrice.SetActive (false);
				ChetckupLv [4].SetActive (true);
			}
		
			break;
		case Product_Type.Coke:
			if (!PlayerPrefs.HasKey ("CokeUp")) {
				PlayerPrefs.SetInt ("CokeUp", GameSetting.CokeUp);
			} else {
				GameSetting.CokeUp = PlayerPrefs.GetInt ("CokeUp");
			}

			for (int i = 0; i < 3; i++) {
				if (i == GameSetting.CokeUp - 1) {
					CokeLv [i].SetActive (true);
				} else {
					CokeLv [i].SetActive (false);
				}
			}
            if (GameSetting.CokeUp < GameConstan.MaxUpgrade)
            {
				LoadInfo (idProduct, GameSetting.CokeUp + 1);
				if (priceGem > 0) {

					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();

					objPriceAll.SetActive (true);
					objPrice.SetActive (false);
				} else {
					objPriceAll.SetActive (false);
					objPrice.SetActive (true);
				}
			} else {
				objPriceAll.SetActive (false);
				objPrice.SetActive (false);
				CokeLv [4].SetActive (true);
			}
		
			break;
		case Product_Type.Soda:
			if (!PlayerPrefs.HasKey ("SodaUp")) {
				PlayerPrefs.SetInt ("SodaUp", GameSetting.SodaUp);
			} else {
				GameSetting.SodaUp = PlayerPrefs.GetInt ("SodaUp");
			}

			for (int i = 0; i < 3; i++) {
				if (i == GameSetting.SodaUp - 1) {
					SodaLv [i].SetActive (true);
				} else {
					SodaLv [i].SetActive (false);
				}
			}
            if (GameSetting.SodaUp < GameConstan.MaxUpgrade)
            {
				LoadInfo (idProduct, GameSetting.SodaUp + 1);
				if (priceGem > 0) {

					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();

					objPriceAll.SetActive (true);
					objPrice.SetActive (false);
				} else {
					objPriceAll.SetActive (false);
					objPrice.SetActive (true);
				}
			} else {
				objPriceAll.SetActive (false);
				objPrice.SetActive (false);
				SodaLv [4].SetActive (true);
			}
		
			break;
		case Product_Type.Chesse:
			if (!PlayerPrefs.HasKey ("CheeseUp")) {
				PlayerPrefs.SetInt ("CheeseUp", GameSetting.CheeseUp);
			} else {
				GameSetting.CheeseUp = PlayerPrefs.GetInt ("CheeseUp");
			}
            
			for (int i = 0; i < 3; i++) {
				if (i == GameSetting.CheeseUp - 1) {
					ChesseLv [i].SetActive (true);
				} else {
					ChesseLv [i].SetActive (false);
				}
			}
			if (GameSetting.CheeseUp < GameConstan.MaxUpgrade) {
				LoadInfo (idProduct, GameSetting.CheeseUp + 1);
				if (priceGem > 0) {

					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();

					objPriceAll.SetActive (true);
					objPrice.SetActive (false);
				} else {
					objPriceAll.SetActive (false);
					objPrice.SetActive (true);
				}
			} else {
				objPriceAll.SetActive (false);
				objPrice.SetActive (false);
				ChesseLv [4].SetActive (true);
			}
		
			break;
		case Product_Type.Lettuce:
			if (!PlayerPrefs.HasKey ("LettuceUp")) {
				PlayerPrefs.SetInt ("LettuceUp", GameSetting.LettuceUp);
			} else {
				GameSetting.LettuceUp = PlayerPrefs.GetInt ("LettuceUp");
			}

			for (int i = 0; i < 3; i++) {
				if (i == GameSetting.LettuceUp - 1) {
					LettuceLv [i].SetActive (true);
				} else {
					LettuceLv [i].SetActive (false);
				}
			}
            if (GameSetting.LettuceUp < GameConstan.MaxUpgrade)
            {
				LoadInfo (idProduct, GameSetting.LettuceUp + 1);
				if (priceGem > 0) {

					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();

					objPriceAll.SetActive (true);
					objPrice.SetActive (false);
				} else {
					objPriceAll.SetActive (false);
					objPrice.SetActive (true);
				}
			} else {
				objPriceAll.SetActive (false);
				objPrice.SetActive (false);
				LettuceLv [4].SetActive (true);
			}
		
			break;
		// Machine levels are shown on the PotatoLv array.
		case Product_Type.Machine:
			if (!PlayerPrefs.HasKey ("MachineUp")) {
				PlayerPrefs.SetInt ("MachineUp", GameSetting.MachineUp);
			} else {
				GameSetting.MachineUp = PlayerPrefs.GetInt ("MachineUp");
			}
            
			for (int i = 0; i < 3; i++) {
				if (i == GameSetting.MachineUp - 1) {
					PotatoLv [i].SetActive (true);
				} else {
					PotatoLv [i].SetActive (false);
				}
			}

			if (GameSetting.MachineUp < GameConstan.MaxUpgrade) {
				LoadInfo (idProduct, GameSetting.MachineUp + 1);
				if (priceGem > 0) {

					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();

					objPriceAll.SetActive (true);
					objPrice.SetActive (false);
				} else {
					objPriceAll.SetActive (false);
					objPrice.SetActive (true);
				}
			} else {
				objPriceAll.SetActive (false);
				objPrice.SetActive (false);
				PotatoLv [4].SetActive (true);
			}
		
			break;
		case Product_Type.Fried:
			if (!PlayerPrefs.HasKey ("FriedUp")) {
				PlayerPrefs.SetInt ("FriedUp", GameSetting.FriedUp);
			} else {
				GameSetting.FriedUp = PlayerPrefs.GetInt ("FriedUp");
			}

			for (int i = 0; i < 3; i++) {
				if (i == GameSetting.FriedUp - 1) {
					FriedLv [i].SetActive (true);
				} else {
					FriedLv [i].SetActive (false);
				}
			}
			if (GameSetting.FriedUp < GameConstan.MaxUpgrade) {
				LoadInfo (idProduct, GameSetting.FriedUp + 1);
				if (priceGem > 0) {

					txtPriceCoin.text = price.ToString ();
					txtPriceGem.text = priceGem.ToString ();
					objPriceAll.SetActive (true);
					objPrice.SetActive (false);
				} else {
					objPriceAll.SetActive (false);
					objPrice.SetActive (true);
				}
			} else {
				objPriceAll.SetActive (false);
				objPrice.SetActive (false);
				FriedLv [4].SetActive (true);
			}
		
			break;
		}
		// The slot counts as unlocked once GameSetting.Num_Levels reaches levelUnlock; with
		// levelUnlock 5, a player at 5 or above sees no lock icon.
		if (GameSetting.Num_Levels >= levelUnlock) {
			//unlock
			iconLock.SetActive (false);
			// Starts from the enabled sprite; the balance check below may replace it.
			txtPrice.transform.parent.GetComponent<Image> ().sprite = enalbe;
			txtPriceCoin.transform.parent.GetComponent<Image> ().sprite = enalbe;
			// Even when unlocked, the sprites switch to disable if either balance falls short;
			// with price 300, priceGem 0 and 250 coins, the coin test marks the slot unaffordable.
			if (GameConstan.GetCoin () < price || GameConstan.GetGem () < priceGem) {
				txtPrice.transform.parent.GetComponent<Image> ().sprite = disable;
				txtPriceCoin.transform.parent.GetComponent<Image> ().sprite = disable;
			}

		} else {
			//lock
			txtPrice.transform.parent.GetComponent<Image> ().sprite = disable;
			txtPriceCoin.transform.parent.GetComponent<Image> ().sprite = disable;
			iconLock.SetActive (true);
		}
   
    }

	/// <summary>
	/// Queries the Upgrade row for (id, index) and caches its columns by position: 3 is the coin
	/// price, 4 the unlock level, 5 the name and 6 the gem price, so reordering the table's columns
	/// changes what these fields receive. Both values are bound as strings. If several rows match,
	/// the last one read wins; if none match, all fields and txtPrice keep their previous values.
	/// </summary>
	protected void LoadInfo (int id, int index)
    {
		// Opens a fresh connection for this query; it is closed again at the end of the method.
		ConnectDB ();
		string sqlcmd = "select * from Upgrade where IdProduct=@id and Rank=@rank";
		_cmd = new SqliteCommand (sqlcmd, _conn);
		_cmd.Parameters.AddWithValue ("@id", id.ToString ());
		_cmd.Parameters.AddWithValue ("@rank", index.ToString ());
		_reader = _cmd.ExecuteReader ();
		while (_reader.Read ()) {
			txtPrice.text = _reader.GetInt32 (3).ToString ();
			price = _reader.GetInt32(3);
			levelUnlock = _reader.GetInt32 (4);
			_nameItem = _reader.GetString (5);
			priceGem = _reader.GetInt32 (6);
		}
		// The connection is closed after each lookup, so every LoadInfo or ShowInfo call goes
		// through ConnectDB again.
		_reader.Close ();
		_conn.Close ();
	}

	/// <summary>
	/// Opens the upgrade popup on press. It returns early while the slot is locked or the sixth
	/// child is active. Outside the tutorial it then sends the player to the coin or gem popup when
	/// a balance is below the cached price; coins are checked first, so with both short only the
	/// coin popup appears.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData)
	{
		if(iconLock.active)
		{
			return;
		}
		// GetChild(5) is the sixth child by index; the call throws if this object has fewer than
		// six children.
		if(transform.GetChild(5).gameObject.active)
		{
			return;
		}
		// While TutorialUpgrade.isTutorial is true, the balance checks are skipped and the popup
		// opens whatever the cost.
		if (!TutorialUpgrade.isTutorial)
		{
			if (GameConstan.GetCoin () < price)
			{
				GameSetting.coinsPopupShow ();
				return;
			}

			if (GameConstan.GetGem () < priceGem)
			{
				GameSetting.gemPopupShow ();
				return;
			}
		}      

		SoundManager.instance.SoundButtonClick ();

		// Copies the price, gem price, product id and name cached by the last LoadInfo into the
		// popup before the per-type values are filled in.
		infoProduct = popupInfo.GetComponent<SetInfoProduct> ();
		infoProduct._price = price;
		infoProduct._priceGem = priceGem;
		infoProduct.idProductItem=idProduct;
		infoProduct.nameItem.text=_nameItem;
		switch (_type) {
		case Product_Type.Round_Pan:
			infoProduct._typeName = _type;
			// Pan cases put the current and next level numbers in txt1 and txt2, and the per-rank
			// values from column 2 in txt3 and txt4; setNew takes the next rank's value parsed
			// from txt4.
			txt1.text = GameSetting.Round_Pan_Num.ToString ();
			txt2.text = (GameSetting.Round_Pan_Num+1).ToString ();
			ShowInfo (idProduct, GameSetting.Round_Pan_Num, txt3);
			ShowInfo (idProduct, GameSetting.Round_Pan_Num+1, txt4);
			// int.Parse reads whatever txt4 holds; if ShowInfo found no row, that is the text left
			// from before, and non-numeric text throws a FormatException.
			infoProduct.setNew = int.Parse (txt4.text);
			break;
		case Product_Type.Square_Pan:
			infoProduct._typeName = _type;
			txt1.text = GameSetting.Square_Pan_Num.ToString ();
			txt2.text = (GameSetting.Square_Pan_Num+1).ToString ();
			ShowInfo (idProduct, GameSetting.Square_Pan_Num, txt3);
			ShowInfo (idProduct, GameSetting.Square_Pan_Num+1, txt4);
			infoProduct.setNew = int.Parse (txt4.text);
			break;
		case Product_Type.Dish_Bugger:
			infoProduct._typeName = _type;
			// Dish cases show only the two rank values and leave setNew untouched.
			ShowInfo (idProduct, GameSetting.Dish_Bugger_Num, txt1);
			ShowInfo (idProduct, GameSetting.Dish_Bugger_Num+1, txt2);
			break;
		case Product_Type.Dish_Hotdog:
			infoProduct._typeName = _type;
			ShowInfo (idProduct, GameSetting.Dish_Hotdog_Num, txt1);
			ShowInfo (idProduct, GameSetting.Dish_Hotdog_Num+1, txt2);
			break;
		case Product_Type.Burger:
			infoProduct._typeName = _type;
			// At level 0 the current-rank lookup is skipped and txt1 shows 0; BurgerUp = 0 gives
			// txt1 = 0 and txt2 from Rank 1, and setNew is parsed from txt2.
			if (GameSetting.BurgerUp > 0) {
				ShowInfo (idProduct, GameSetting.BurgerUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.BurgerUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		case Product_Type.Hotdog:
			infoProduct._typeName = _type;
			if (GameSetting.HotdogUp > 0) {
				ShowInfo (idProduct, GameSetting.HotdogUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.HotdogUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		case Product_Type.Meat:
			infoProduct._typeName = _type;
			if (GameSetting.MeatUp > 0) {
				ShowInfo (idProduct, GameSetting.MeatUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.MeatUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		case Product_Type.Sausage:
			infoProduct._typeName = _type;
			if (GameSetting.SausageUp > 0) {
				ShowInfo (idProduct, GameSetting.SausageUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.SausageUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		case Product_Type.Tomato:
			infoProduct._typeName = _type;
			if (GameSetting.TomatoUp > 0) {
				ShowInfo (idProduct, GameSetting.TomatoUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.TomatoUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		case Product_Type.Chetkup:
			infoProduct._typeName = _type;
			if (GameSetting.ChetkupUp > 0) {
				ShowInfo (idProduct, GameSetting.ChetkupUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.ChetkupUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		case Product_Type.Coke:
			infoProduct._typeName = _type;
			// Coke uses the four-text layout of the pans rather than the two-text layout of the
			// other ingredients.
			txt1.text = GameSetting.CokeUp.ToString ();
			txt2.text = (GameSetting.CokeUp+1).ToString ();
			ShowInfo (idProduct, GameSetting.CokeUp, txt3);
			ShowInfo (idProduct, GameSetting.CokeUp + 1, txt4);
			infoProduct.setNew = int.Parse (txt4.text);
			break;
		case Product_Type.Soda:
			infoProduct._typeName = _type;
			if (GameSetting.SodaUp > 0) {
				ShowInfo (idProduct, GameSetting.SodaUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.SodaUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		case Product_Type.Chesse:
			infoProduct._typeName = _type;
			if (GameSetting.CheeseUp > 0) {
				ShowInfo (idProduct, GameSetting.CheeseUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.CheeseUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		case Product_Type.Lettuce:
			infoProduct._typeName = _type;
			if (GameSetting.LettuceUp > 0) {
				ShowInfo (idProduct, GameSetting.LettuceUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.LettuceUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		case Product_Type.Machine:
			infoProduct._typeName = _type;
			if (GameSetting.MachineUp > 0) {
				ShowInfo (idProduct, GameSetting.MachineUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.MachineUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		case Product_Type.Fried:
			infoProduct._typeName = _type;
			if (GameSetting.FriedUp > 0) {
				ShowInfo (idProduct, GameSetting.FriedUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.FriedUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		}   
		// Sets _typeName once more after the switch, which also covers any value that no case
		// matched.
		infoProduct._typeName = _type;
		// The popup is activated last here, after all fields are filled; ClickItem activates it
		// first.
		popupInfo.SetActive (true);
	}

	/// <summary>
	/// Re-runs the OnEnable refresh without deactivating the object, so the levels, prices and lock
	/// state are recomputed from current data.
	/// </summary>
	public void updateState()
	{
		OnEnable();
	}

	/// <summary>
	/// Fills the popup the same way as OnPointerDown but without the tutorial and balance checks,
	/// and activates popupInfo before its fields are written; the lock-icon and sixth-child guards
	/// still apply.
	/// </summary>
	public void ClickItem ()
    {
		if(iconLock.active)
		{
			return;
		}
		if(transform.GetChild(5).gameObject.active)
		{
			return;
		}

		SoundManager.instance.SoundButtonClick ();
        popupInfo.SetActive(true);
		infoProduct = popupInfo.GetComponent<SetInfoProduct> ();
        infoProduct._price = price;
		infoProduct._priceGem = priceGem;
        infoProduct.idProductItem = idProduct;
        infoProduct.nameItem.text = _nameItem;
		switch (_type) {
		case Product_Type.Round_Pan:
			infoProduct._typeName = _type;
			txt1.text = GameSetting.Round_Pan_Num.ToString ();
			txt2.text = (GameSetting.Round_Pan_Num+1).ToString ();
			ShowInfo (idProduct, GameSetting.Round_Pan_Num, txt3);
			ShowInfo (idProduct, GameSetting.Round_Pan_Num+1, txt4);
			infoProduct.setNew = int.Parse (txt4.text);
			break;
		case Product_Type.Square_Pan:
			infoProduct._typeName = _type;
			txt1.text = GameSetting.Square_Pan_Num.ToString ();
			txt2.text = (GameSetting.Square_Pan_Num+1).ToString ();
			ShowInfo (idProduct, GameSetting.Square_Pan_Num, txt3);
			ShowInfo (idProduct, GameSetting.Square_Pan_Num+1, txt4);
			infoProduct.setNew = int.Parse (txt4.text);
			break;
		case Product_Type.Dish_Bugger:
			infoProduct._typeName = _type;
			ShowInfo (idProduct, GameSetting.Dish_Bugger_Num, txt1);
			ShowInfo (idProduct, GameSetting.Dish_Bugger_Num+1, txt2);
			break;
		case Product_Type.Dish_Hotdog:
			infoProduct._typeName = _type;
			ShowInfo (idProduct, GameSetting.Dish_Hotdog_Num, txt1);
			ShowInfo (idProduct, GameSetting.Dish_Hotdog_Num+1, txt2);
			break;
		case Product_Type.Burger:
			infoProduct._typeName = _type;
			if (GameSetting.BurgerUp > 0) {
				ShowInfo (idProduct, GameSetting.BurgerUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.BurgerUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		case Product_Type.Hotdog:
			infoProduct._typeName = _type;
			if (GameSetting.HotdogUp > 0) {
				ShowInfo (idProduct, GameSetting.HotdogUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.HotdogUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		case Product_Type.Meat:
			infoProduct._typeName = _type;
			if (GameSetting.MeatUp > 0) {
				ShowInfo (idProduct, GameSetting.MeatUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.MeatUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		case Product_Type.Sausage:
			infoProduct._typeName = _type;
			if (GameSetting.SausageUp > 0) {
				ShowInfo (idProduct, GameSetting.SausageUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.SausageUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		case Product_Type.Tomato:
			infoProduct._typeName = _type;
			if (GameSetting.TomatoUp > 0) {
				ShowInfo (idProduct, GameSetting.TomatoUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.TomatoUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		case Product_Type.Chetkup:
			infoProduct._typeName = _type;
			if (GameSetting.ChetkupUp > 0) {
				ShowInfo (idProduct, GameSetting.ChetkupUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.ChetkupUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		case Product_Type.Coke:
			infoProduct._typeName = _type;
			txt1.text = GameSetting.CokeUp.ToString ();
			txt2.text = (GameSetting.CokeUp+1).ToString ();
			ShowInfo (idProduct, GameSetting.CokeUp, txt3);
			ShowInfo (idProduct, GameSetting.CokeUp + 1, txt4);
			infoProduct.setNew = int.Parse (txt4.text);
			break;
		case Product_Type.Soda:
			infoProduct._typeName = _type;
			if (GameSetting.SodaUp > 0) {
				ShowInfo (idProduct, GameSetting.SodaUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.SodaUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		case Product_Type.Chesse:
			infoProduct._typeName = _type;
			if (GameSetting.CheeseUp > 0) {
				ShowInfo (idProduct, GameSetting.CheeseUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.CheeseUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		case Product_Type.Lettuce:
			infoProduct._typeName = _type;
			if (GameSetting.LettuceUp > 0) {
				ShowInfo (idProduct, GameSetting.LettuceUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.LettuceUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		case Product_Type.Machine:
			infoProduct._typeName = _type;
			if (GameSetting.MachineUp > 0) {
				ShowInfo (idProduct, GameSetting.MachineUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.MachineUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		case Product_Type.Fried:
			infoProduct._typeName = _type;
			if (GameSetting.FriedUp > 0) {
				ShowInfo (idProduct, GameSetting.FriedUp, txt1);
			} else {
				txt1.text = "0";
			}
			ShowInfo (idProduct, GameSetting.FriedUp+1, txt2);
			infoProduct.setNew = int.Parse (txt2.text);
			break;
		}  

    }

    /// <summary>
    /// Writes column 2 of the Upgrade row for (id, index) into txt. With no matching row txt is
    /// left unchanged, and with several rows the last one wins. Like LoadInfo it opens and closes
    /// its own connection, so each call in the click handlers reaches the database separately.
    /// </summary>
    protected void ShowInfo(int id, int index,Text txt)
    {
        ConnectDB();
        string sqlcmd = "select * from Upgrade where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(sqlcmd, _conn);
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            txt.text = _reader.GetInt32(2).ToString() ;
        }
        _reader.Close();
        _conn.Close();
    }
}

/// <summary>
/// Declaration order fixes the underlying values, from Round_Pan = 0 to Fried = 15, so inserting or
/// reordering members changes the number behind any value stored or compared as an int.
/// </summary>
public enum Product_Type
{
    Round_Pan,
    Square_Pan,
    Dish_Bugger,
    Dish_Hotdog,
    Burger,
    Hotdog,
    Meat,
    Sausage,
    Tomato,
    Chetkup,
    Coke,
    Soda,
    Chesse,
    Lettuce,
    Machine,
    Fried
}
