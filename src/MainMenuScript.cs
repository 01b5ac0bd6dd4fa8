/*
 * Runs the main menu. It animates the title and buttons in with iTween, and it uses
 * isMainMenuEnable so that only one screen or dialog takes input at a time. After the mode dialog
 * slides away, it loads the chosen game scene. Start counts launches in PlayerPrefs and shows the
 * rating dialog on every seventh one. OnEnable starts Google Play billing, queries owned products
 * and attaches handlers that OnDisable detaches. Owning the remove-ads product sets a stored flag,
 * and Start checks that flag before loading interstitial ads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;





public class MainMenuScript : MonoBehaviour {

	private GameObject helpScreen;
	private GameObject ExitDialog;
	/// <summary>
	/// Cleared whenever a screen or dialog opens and set again when it closes; the button handlers
	/// ignore presses while it is false.
	/// </summary>
	private bool isMainMenuEnable ;
	private GameObject RateUs;
	private GameObject ModeSelect;
	private GameObject logo;
	/// <summary>
	/// Makes playAnimLogo slide the buttons in only on its first run.
	/// </summary>
	private bool isFirstTym;
	private GameObject transparentBg;
	// Use this for initialization
	void Start () {

		helpScreen = GameObject.Find ("HelpScreen");
		ModeSelect = GameObject.Find ("ModeSelect");
		transparentBg=GameObject.Find("Transparent");

		helpScreen.SetActive (false);

		ExitDialog = GameObject.Find ("ExitDialog");
		RateUs = GameObject.Find ("RateUs");

		logo = GameObject.Find("Title");
		isFirstTym = true;

		// When the title lands, iTween calls playAnimLogo on this object.
		iTween.MoveTo(logo,iTween.Hash("x",-1.95f,"y",1.33f,"easeType",iTween.EaseType.easeOutBounce,"time",1.4f,"onComplete","playAnimLogo","onCompleteTarget",gameObject));

		isMainMenuEnable = true;

		ExitDialog.SetActive (false);
		RateUs.SetActive (false);

		// The counter is incremented before the check, so visits 7, 14, 21 and so on show the
		// rating dialog and block the menu until it is answered.
		int rateDialogCounter = PlayerPrefs.GetInt("rating_dialog",0);
		
		PlayerPrefs.SetInt("rating_dialog",rateDialogCounter+1);
		
		if((PlayerPrefs.GetInt("rating_dialog",0))%7==0)
		{
			RateUs.SetActive (true);
			isMainMenuEnable = false;
		}

		// Interstitials are loaded only if remove-ads has not been bought and GameManager says
		// this is not the first time.
		if (!PlayerPrefsX.GetBool ("gts_unlock_remove_ads") && !GameManager.Instance.IsFirstTime) {
			AdsHandler.Instance.InitializeAdmobInterstitial ();
			AdsHandler.Instance.loadLeadBoltInterstitial();
		}

		GameObject.Find ("RestoreBtn").SetActive (false);

		AdsHandler.Instance.LogScreenGoogleAnalytic ("MainMenu");
	}

	// Update is called once per frame
	void Update () {

		// On Android the Back key arrives as Escape and opens the exit dialog.
		if (Application.platform == RuntimePlatform.Android) {
			if(Input.GetKey ( KeyCode.Escape )){ // Quit Application
				ExitDialog.SetActive (true);
				isMainMenuEnable = false;
			}
		}
	}

	/// <summary>
	/// Loops by restarting itself. The first run slides three buttons in and waits 2 s. Every run
	/// then widens Play to 1.3 and back, which takes about 1.3 s per cycle.
	/// </summary>
	private IEnumerator playAnimLogo(){
		if (isFirstTym) {
			isFirstTym = false;
			iTween.MoveTo (GameObject.Find ("Play"),iTween.Hash ("x", -2.94f, "easeType", iTween.EaseType.easeOutElastic, "time", 2.0f, "onComplete", string.Empty, "onCompleteTarget", gameObject));
			iTween.MoveTo (GameObject.Find ("RemoveAds"), iTween.Hash ("x", -2.4f, "easeType", iTween.EaseType.easeOutElastic, "time", 1.5f, "onComplete", string.Empty, "onCompleteTarget", gameObject));
			iTween.MoveTo (GameObject.Find ("Help"), iTween.Hash ("x", -2.96f, "easeType", iTween.EaseType.easeOutElastic, "time", 1f, "onComplete", string.Empty, "onCompleteTarget", gameObject));

			yield return new WaitForSeconds(2f);
		}

		iTween.ScaleTo(GameObject.Find ("Play"),iTween.Hash("x",1.3f,"time",1f));
		yield return new WaitForSeconds(.3f);
		iTween.ScaleTo(GameObject.Find ("Play"),iTween.Hash("x",1f,"time",1f));
		yield return new WaitForSeconds(1f);
		StartCoroutine(playAnimLogo());
	}

	/// <summary>
	/// Waits one second, covering the 0.9 s background slide, then brings the mode dialog to the
	/// local origin.
	/// </summary>
	private IEnumerator showModeSelectDialog(){
		yield return new WaitForSeconds (1f);
		animateDialog (ModeSelect, new Vector3 (0, 0, 0));
	}

	public void RaceBtnUp(){
		if (isMainMenuEnable) {
			isMainMenuEnable=false;
			iTween.MoveTo(transparentBg,iTween.Hash("x",0f,"easeType",iTween.EaseType.easeOutBounce,"time",0.9f,"onComplete","showModeSelectDialog","onCompleteTarget",gameObject));
			StartCoroutine(showModeSelectDialog());
		}
	}

	/// <summary>
	/// The 0.7 s wait lets the 0.5 s dialog slide finish. Mode 1 loads scene 1; any other mode
	/// loads scene 2 and logs an analytics event.
	/// </summary>
	private IEnumerator moveToGamePlay(int mode){
		yield return new WaitForSeconds (.7f);
		if (mode == 1) {
			Application.LoadLevel (1);
		} else {
			Application.LoadLevel(2);
			AdsHandler.Instance.LogEventGoogleAnalytic("RaceButtonUp");
		}
	}

	/// <summary>
	/// Stores the mode on GameManager before the scene loads and slides the dialog to x = 10.
	/// </summary>
	public void SelectMode(int mode){
		AdsHandler.Instance.ShowChartboost (); 
		GameManager.Instance.selectedMode = mode;
		animateDialog (ModeSelect, new Vector3 (10, 0, 0));
		
		StartCoroutine (moveToGamePlay (mode));
	}

	public void HelpBtnUp(){
		if (isMainMenuEnable) {
			isMainMenuEnable = false;
			helpScreen.SetActive (true);

			AdsHandler.Instance.LogEventGoogleAnalytic("HelpButtonUp");
		}
	}

	public void HideHelpScreen(){
		isMainMenuEnable = true;
		helpScreen.SetActive (false);
	}

	/// <summary>
	/// Reverses RaceBtnUp: the dialog goes to x = -8 and the background back to x = -10.
	/// </summary>
	public void HideModeScreen(){
		isMainMenuEnable =true;
		animateDialog (ModeSelect, new Vector3 (-8, 0, 0));
		iTween.MoveTo(transparentBg,iTween.Hash("x",-10f,"easeType",iTween.EaseType.easeOutBounce,"time",0.9f,"onComplete",string.Empty,"onCompleteTarget",gameObject));
	}

	//Exit Dialog
	public void YesButtonUp(){
		Application.Quit();
	}
	
	public void NoButtonUp(){
		ExitDialog.SetActive(false);
		isMainMenuEnable = true;
	}

	//NewUpdate Screen
	public void HideUpdateScreen(){
		animateDialog (GameObject.Find ("NewUpdate"), new Vector3 (-8, 0, 0));
		isMainMenuEnable = true;
	}

	//for email 
	public void SendEmail(){
		isMainMenuEnable = true;
		RateUs.SetActive (false);

		string email = "feedback@studio.example";
		string subject = MyEscapeURL("Feeback");
		string body = MyEscapeURL(string.Empty);
		Application.OpenURL("mailto:"+email+"?subject="+subject+"&body="+body);

	}
	
	/// <summary>
	/// EscapeURL writes a space as "+", and mailto URIs need "%20" instead.
	/// </summary>
	string MyEscapeURL (string url)
	{
		return WWW.EscapeURL (url).Replace ("+", "%20");
	}


	public void RateUsBtn(){
		isMainMenuEnable = true;
		RateUs.SetActive (false);
		PlayerPrefs.SetString("RatingDate",System.DateTime.Now.ToString());
		Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");

	}

	//in-app billing implemetation********************

	void OnEnable()
	{
		Debug.Log ("OnEnable called..!");
		GoogleIAB.init ("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
		
		// The result arrives through queryInventorySucceededEvent or queryInventoryFailedEvent.
		GoogleIAB.queryInventory(AppConstants.productList);

		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	/// <summary>
	/// Detaches every handler OnEnable attached, so the static events stop calling into this object
	/// after it is disabled.
	/// </summary>
	void OnDisable()
	{
		Debug.Log ("OnDisable called..!");
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	void billingSupportedEvent()
	{
		Debug.Log( "**** billingSupportedEvent******" );
		
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "**** billingNotSupportedEvent**** " + error );

	}
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "**** queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		
		// Restores remove-ads whenever the owned purchases include its product id.
		for(int i=0;i<purchases.Count;i++){
			if(purchases[i].productId.Equals("gts_unlock_remove_ads")){

				Debug.Log("Product Name--"+purchases[i].productId);

				//Purchased so remove add
				remove_ads();
			}
		}
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "**** queryInventoryFailedEvent: " + error );
	}
	
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "**** purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}
	
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{

		// Purchases of other product ids are ignored.
		if(purchase.productId.Equals("gts_unlock_remove_ads")){

			Debug.Log("Item"+purchase.productId+ " Purchsed.");
			
			remove_ads ();
		}

	}
	
	
	void purchaseFailedEvent( string error )
	{
		Debug.Log( "**** purchaseFailedEvent: " + error );
	}
	
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "**** consumePurchaseSucceededEvent: " + purchase );
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "**** consumePurchaseFailedEvent: " + error );
	}


	public void RemoveAdsUp(){
		if (isMainMenuEnable) {
			AdsHandler.Instance.LoadPlumMoreFun();
		}
	}

	/// <summary>
	/// Does nothing if the flag is already stored, so repeated inventory results do not hide ads
	/// again.
	/// </summary>
	public void remove_ads(){
		if (!PlayerPrefsX.GetBool ("gts_unlock_remove_ads")) {
			PlayerPrefsX.SetBool ("gts_unlock_remove_ads", true);	
			AdsHandler.Instance.hideAdMob ();
		}
	}

	/// <summary>
	/// Half-second ease to a local position; callers pass (0,0,0) to show a dialog and x = 10 or -8
	/// to move it aside.
	/// </summary>
	private void animateDialog(GameObject gameObj, Vector3 points){
		iTween.MoveTo (gameObj, iTween.Hash ("position", points, "islocal", true, "easeType", iTween.EaseType.easeInOutExpo, "time", 0.5f));
	}

	//In app billing ***************

	public void RestoreBtnUp(){
	}
}
