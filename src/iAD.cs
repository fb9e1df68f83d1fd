/*
 * Renames its object to iAD and keeps it across scene loads; every ad method body is empty, so
 * calls do nothing.
 */
using UnityEngine;

public class iAD : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		gameObject.name = "iAD";
		DontDestroyOnLoad(this);
	}
	public void LoadBanner() {
	}

	public void LoadInterstitial () {
	}

	public void LoadInterstitialMenu () {
	}

	public static void StaticLoadInterstitial () {
	}

	public static void StaticShowInterstitial() {
		
	}

	public void ShowInterstitialMenu() {
	}

	public void HideBanner() {
	}
}
