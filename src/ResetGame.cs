using UnityEngine;

/// <summary>
/// Wipes all saved progress.
/// </summary>
public class ResetGame : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	public void ReSetgame()
	{
		// Removes every PlayerPrefs key, including cached remote settings and reward flags.
		PlayerPrefs.DeleteAll ();
	}
}
