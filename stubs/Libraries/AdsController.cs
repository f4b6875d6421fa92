// Stand-in for the ad plugin: interstitials are printed, a rewarded video counts as watched.
using UnityEngine;

public class AdsController : MonoBehaviour
{
	public enum AdLocation { Pause, LevelComplete, Loading }

	static AdsController _instance;

	public static AdsController instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("AdsController");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<AdsController>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}

	public void AdMobLoadInter(AdLocation location)
	{
	}

	public bool HasAdMobInterstial(AdLocation location)
	{
		return true;
	}

	public void ShowAdMobInter(AdLocation location)
	{
		print("Interstitial ad: " + location);
	}

	public void ShowAdMobRewarded(GameObject obj, string method)
	{
		print("Rewarded video watched: " + method);
		obj.SendMessage(method);
	}
}
