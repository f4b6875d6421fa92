/*
 * Drives the start screen. Start loads every saved upgrade level and cook time into GameSetting.
 * StartGame reads or creates the saved level, then loads the map scene behind a loading animation.
 * The reset methods wipe saved keys and reload defaults. InitValue is the one place that maps
 * PlayerPrefs keys to GameSetting fields, so any reset must call it after the keys change.
 * LoadNewScene and loadingDay run together: the coroutine waits while the animation plays, then
 * loads the scene asynchronously.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class SetData : MonoBehaviour
{
    public GameObject Canvas;
	/// <summary>
	/// Flipped on every SetDB call; it starts false, so the first call selects the "Database Final"
	/// label.
	/// </summary>
	private bool isDBFinal;
	public Text nameDBButton;
	// Use this for initialization
	void Start ()
	{
		InitValue();

		

		GameConstan.dataName = "HamburgerKC.db";
	}
	/// <summary>
	/// Waits time seconds, then loads the scene by build index and yields once per frame until
	/// loading is done.
	/// </summary>
	IEnumerator LoadNewScene (int time,int idScene)
	{
		yield return new WaitForSeconds(time);
		
		AsyncOperation async = Application.LoadLevelAsync(idScene);
		while (!async.isDone)
		{
			yield return null;
		}
	}
	public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
		// The scene wait and the overlay start in the same frame; the overlay's animation is given
		// 5 seconds whatever timeAnimation is.
		StartCoroutine(LoadNewScene(timeAnimation, nextScene));
        GameObject loading = Instantiate(Resources.Load("Loading") as GameObject);
        // Parenting the overlay, then zeroing its local position and setting unit scale, centres
        // it on the given transform at its prefab size.
        loading.transform.SetParent(transform);
        loading.transform.localPosition = Vector3.zero;
        loading.transform.localScale = Vector3.one;
        loading.transform.FindChild("Animlogo").GetComponent<LoadingAnimation>().timeLoad = 5f;
        loading.transform.FindChild("Animlogo").GetComponent<LoadingAnimation>().Animation();
    }
	
	private void InitValue(){
		// Upgrade levels default to 1 and cook times to 7 when a key is absent, which is the state
		// right after DeleteAll.
		GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("Pan1",1);
		GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("Disk1",1);
		GameSetting.MeatUp = PlayerPrefsX.GetInt("MeatUp",1);
		GameSetting.SausageUp = PlayerPrefsX.GetInt("SausageUp",1);
		GameSetting.HotdogUp = PlayerPrefsX.GetInt("HotdogUp",1);
		GameSetting.BurgerUp = PlayerPrefsX.GetInt("BurgerUp",1);
		GameSetting.TomatoUp = PlayerPrefsX.GetInt("TomatoUp",1);
		GameSetting.CokeUp = PlayerPrefsX.GetInt("CokeUp",1);
		GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("Pan2",1);
		GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("Disk2",1);
		GameSetting.FriedUp = PlayerPrefsX.GetInt("FriedUp",1);
		GameSetting.MachineUp = PlayerPrefsX.GetInt("MachineUp",1);
		GameSetting.LettuceUp = PlayerPrefsX.GetInt("LettuceUp",1);
		GameSetting.CheeseUp = PlayerPrefsX.GetInt("CheeseUp",1);
		GameSetting.SodaUp = PlayerPrefsX.GetInt("SodaUp",1);
		GameSetting.ChetkupUp = PlayerPrefsX.GetInt("ChetkupUp",1);
		
		GameSetting.TimeMeat = PlayerPrefsX.GetInt("TimeMeat",7);
		GameSetting.TimeSausage = PlayerPrefsX.GetInt("TimeSausage",7);
		GameSetting.TimeSoda = PlayerPrefsX.GetInt("TimeSoda",7);
		GameSetting.TimeFried = PlayerPrefsX.GetInt("TimeFried",7);
		//Mexico
		GameSetting.BurritoUp = PlayerPrefs.GetInt("BurritoUp",1);
		GameSetting.TacoUp = PlayerPrefsX.GetInt("TacoUp",1);
		GameSetting.Cheese2Up = PlayerPrefsX.GetInt("Cheese2Up",1);
		GameSetting.Meat2Up = PlayerPrefsX.GetInt("Meat2Up",1);
		GameSetting.SaladUp = PlayerPrefsX.GetInt("SaladUp",1);
		GameSetting.GuacaoleUp = PlayerPrefsX.GetInt("GuacaoleUp",1);
		GameSetting.ChilliUp = PlayerPrefsX.GetInt("ChilliUp",1);
		GameSetting.YorgurtUp = PlayerPrefsX.GetInt("YorgurtUp",1);
		GameSetting.Soda2Up = PlayerPrefsX.GetInt("Soda2Up",1);
		GameSetting.MachineNachoUp = PlayerPrefsX.GetInt("MachineNachoUp",1);
		GameSetting.NachoUp = PlayerPrefsX.GetInt("NachoUp",1);
		GameSetting.TimeBurrito = PlayerPrefsX.GetInt("TimeBurrito",7);
		GameSetting.TimeTaco = PlayerPrefsX.GetInt("TimeTaco",7);
		GameSetting.TimeMachineNacho = PlayerPrefsX.GetInt("TimeMachineNacho",7);

	}

	public void StartGame(){

		SoundManager.instance.Sound_ButtonPlay ();
		
		// On first launch the Levels key is created at 1; otherwise the saved level is used. Both
		// paths then load the map scene.
		if(!PlayerPrefs.HasKey("Levels")){
			PlayerPrefs.SetInt("Levels",1);
			GameSetting.Num_Levels = 1;
			loadingDay(Canvas.transform, GameConstan.time_run_animation_loading, GameConstan.id_scene_map);
		}else{
			GameSetting.Num_Levels = PlayerPrefs.GetInt("Levels");
			loadingDay(Canvas.transform, GameConstan.time_run_animation_loading, GameConstan.id_scene_map);
		}
	}
	
	public void SetDB (string dbName){
		 // Each call flips the flag and sets the button label to match the new state.
		 isDBFinal = !isDBFinal;
		if(isDBFinal){
			nameDBButton.text = "Database Final";
			GameConstan.dataName = "HamburgerKC.db";
		}else{
			nameDBButton.text = "Database Testing";
			GameConstan.dataName = "HamburgerKC.db";

		}
	}
	
	// Wipes every saved key but the downloaded settings, which are put back after it.
	void DeleteAll(){
		string plist = PlayerPrefs.GetString(GameConstan.KEY_CONTENT_PLIST), path = PlayerPrefs.GetString(GameConstan.PATH_PLIST, GameConstan.LINK_PLIST);
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString(GameConstan.KEY_CONTENT_PLIST, plist);
		PlayerPrefs.SetString(GameConstan.PATH_PLIST, path);
	}

	public void resetUpgrade(){
		// DeleteAll wipes the saved keys, so InitValue must run afterwards to put the defaults
		// back into GameSetting.
		DeleteAll();
		InitValue();
		GameConstan.AddCoin(1000);
	}
	

	public void ResetGame(){
		DeleteAll();
		InitValue();
		// Performs the same wipe and reload as resetUpgrade, without the coin grant, and also
		// resets the database.
		Database.ResetDatabase();
		
	}

}
