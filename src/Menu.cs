/*
 * Runs the menu scene: initialises the Google Mobile Ads SDK, sends a first-time launch straight
 * to scene 1, then shows a top banner ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class Menu : MonoBehaviour {

	private AndroidSkins androidskins;
	private BannerView bannerView;

	void Awake(){
		InitializeAdmob ();
		RequestFirstTime ();
	}

	/// <summary>
	/// Runs after Awake, so the SDK is initialised before the banner is requested.
	/// </summary>
	void Start (){
		RequestBanner ();
	}
		
	// Update is called once per frame
	void Update () {
		
	}

	// The banner goes with the menu, so returning to it doesn't pile up banners.
	void OnDestroy (){
		bannerView.Destroy ();
	}

	private void RequestFirstTime(){
		// The FirstTime key is written before the scene change, so later launches skip the
		// redirect.
		if (!PlayerPrefs.HasKey ("FirstTime")) {
			PlayerPrefs.SetInt ("FirstTime", 1);
			EnterScene (1);
		}
	}

	public void EnterScene(int i){
		SceneManager.LoadScene (i);
	}

	private void InitializeAdmob(){
		string appId = "ca-app-pub-0000000000000000~0000000000";
		MobileAds.Initialize (appId);
	}

	private void RequestBanner(){

		string adUnitId = "ca-app-pub-0000000000000000/0000000000";

		bannerView = new BannerView (adUnitId, AdSize.Banner, AdPosition.Top);

		AdRequest request = new AdRequest.Builder ()
			.AddTestDevice ("YOUR_TEST_DEVICE_ID").Build ();

		bannerView.LoadAd (request);
	}
}
