using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Persistent singleton that asks Chartboost for an interstitial at a named location.
/// </summary>
public class ShowCharboostMethods : MonoBehaviour
{
	private static ShowCharboostMethods _instance;

	public static ShowCharboostMethods instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<ShowCharboostMethods>();
				DontDestroyOnLoad(_instance.gameObject);
			}

			return _instance;
		}
	}

	void Awake ()
	{
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (this);
		} else if(this != _instance) {
			Destroy (gameObject);
		}
	}

	public void showCharboostInterstitial(string location)
	{
		Chartboost.showInterstitial(location);
	}
}
