/*
 * Drives the coin shop's purchase flow and its store-connection label. A click on a coin icon
 * stores the product id, shows a "processing..." dialog and arms a frame counter, and Update asks
 * Purchaser to buy that id 50 frames later. The purchaser* methods handle the outcomes: they
 * update the label, close the dialog, play a sound and, on success, credit the icon's coins and
 * post PurchaserHappened. The IStoreListener callbacks only log. The static SliderCoints points to
 * the live instance from Start until OnDestroy.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Purchasing;
using System.Collections.Generic;

public class ClassSliderCoints : MonoBehaviour,IStoreListener {

	/// <summary>
	/// Set in Start and cleared in OnDestroy, so it is null before the first Start and after the
	/// object is destroyed.
	/// </summary>
	public static ClassSliderCoints SliderCoints;
	/// <summary>
	/// Notification name posted after a successful coin purchase, with this instance as sender and
	/// no extra data.
	/// </summary>
	public static string PurchaserHappened="PurchaserHappened";

	public Text textConnecting;
	public AudioClip soundPurhOk;
	public AudioClip soundMoneyOk;
	public AudioClip soundSliderFail;
	public AudioClip soundPurchFalse;

	private int n;

	private string idProduct;
	/// <summary>
	/// True from a coin-icon click until the buy request is sent; while it is set, Update counts
	/// timeWaitPurch up.
	/// </summary>
	private bool isStartPutch;
	private int timeWaitPurch;

	void Start () {
		SliderCoints = this;

		StartCoroutine (waitStart ());
	}

	void Awake () {
		print ("ClassSliderCoints Awake");
	}
	        
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		Debug.Log("ClassSliderCoints OnInitialized Available items:");
	}

	/// <summary>
	/// Only logs the product id and receipt and reports the purchase as complete; coins are
	/// credited in purchaserBuySuxses, not here.
	/// </summary>
	public UnityEngine.Purchasing.PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
		Debug.Log("ClassSliderCoints Purchase OK: " + e.purchasedProduct.definition.id);
		Debug.Log("ClassSliderCoints Receipt: " + e.purchasedProduct.receipt);



		return  PurchaseProcessingResult.Complete;
	}

	public void OnInitializeFailed(UnityEngine.Purchasing.InitializationFailureReason error) {
		Debug.Log ("ClassSliderCoints Billing failed to initialize!");
	}
	public void OnPurchaseFailed(Product item, PurchaseFailureReason r) {
		Debug.Log ("ClassSliderCoints Purchase failed: " + item.definition.id);
		Debug.Log(r);
	}
	void OnTransactionsRestored(bool success) {
		Debug.Log("ClassSliderCoints Transactions restored.");
	}
	void OnDeferred(Product item) {
	   Debug.Log("ClassSliderCoints Purchase deferred: " + item.definition.id);
	}




	private IEnumerator waitStart() {
		yield return new WaitForFixedUpdate ();
	}




	/// <summary>
	/// Shows the connecting label, then picks its final state from Purchaser's flags. An
	/// initialization failure wins and shows "Connection Failed"; not yet initialized keeps the
	/// connecting text; initialized hides the label. TestConnectedAll runs in every case.
	/// </summary>
	public void testConnected() {
		textConnecting.text = "CONNECTING TO STORE...";
		textConnecting.gameObject.SetActive (true);

		if (Purchaser.IsInitializedFailed) {
			textConnecting.text = "Connection Failed";
		} else {
			if (Purchaser.IsInitialized == false) {
				textConnecting.text = "CONNECTING TO STORE...";
			} else {
				textConnecting.gameObject.SetActive (false);
			}
		}

		ClassIconSliderCoints.TestConnectedAll ();
	}

	public void clickIconCoints(ClassIconSliderCoints iconConts) {
		// Ignored while ClassShopScroll.IsWasMove is set. A second click before the buy fires
		// replaces idProduct and restarts the 50-frame wait.
		if (ClassShopScroll.IsWasMove == false) {
			
			idProduct = iconConts.idProduct;

			ClassSliderYesNoMain.Show ("processing...", false, false, true, 0, 30);

			isStartPutch = true;
			timeWaitPurch = 0;
		}
	}


	/// <summary>
	/// Counts Update calls, not seconds: the buy fires on the 50th frame after the click, about 0.8
	/// s at 60 fps. Flag and counter are reset first, so each click sends one request.
	/// </summary>
	void Update() {
		if (isStartPutch == true) {
			timeWaitPurch++;

			if (timeWaitPurch == 50) {
				timeWaitPurch = 0;
				isStartPutch = false;

				Purchaser.ObjectPurchaser.buyProductByID (idProduct);
			}
		}
	}



	public void purchaserHasConnected() {
		print ("ClassSliderCoints purchaserHasConnected Подключение к магазину произошло!!");
		// Icons are re-found only when the shop is showing the coins page; OpenAllIcons runs
		// either way.
		if (ClassShopScroll.ShopScroll.nameOpenMode == ClassShopScroll.COINTS) {
			ClassShopScroll.ShopScroll.findNeedsIcon ();
		}
		textConnecting.text = "";
		ClassIconSliderCoints.OpenAllIcons ();
	}

	/// <summary>
	/// The dialog is closed and the fail sound plays; the label keeps "Connection Failed" until
	/// purchaserHasConnected empties it.
	/// </summary>
	public void purchaserInitializeFailed() {
		ClassShopScroll.ShopScroll.debugConsol.text += "\nClassSliderCoints purchaserInitializeFailed!!! ";

		print ("ClassSliderCoints Ошибка подключения");
		textConnecting.text = "Connection Failed";

		ClassSliderYesNoMain.Close ();

		ClassSound.InitByAudioClipAndPlay(soundSliderFail, 1, true, false);
	}

	/// <summary>
	/// The idProduct parameter hides the field of the same name, so the coin amount is looked up
	/// from the id passed in, not from the last clicked icon.
	/// </summary>
	public void purchaserBuySuxses(string idProduct) {

		ClassShopScroll.ShopScroll.debugConsol.text += "\nClassSliderCoints purchaserBuySuxses!!! ";

		int cointsOfIcon = ClassIconSliderCoints.GetCountCoinsById (idProduct);
		ClassCoins.Instance.addCoins (cointsOfIcon);
		NotificationCenter.getI.postNotification (PurchaserHappened, this, null);
		textConnecting.text = "";

		ClassSliderYesNoMain.Close ();
		ClassSound.InitByAudioClipAndPlay(soundMoneyOk, 1, true, false);
	}

	public void purchaserBuyFailed() {

		ClassShopScroll.ShopScroll.debugConsol.text += "\nClassSliderCoints purchaserBuyFailed!!! ";

		ClassSliderYesNoMain.Close ();
		ClassSound.InitByAudioClipAndPlay(soundPurchFalse, 1, true, false);
	}
		
	void OnDestroy() {
		SliderCoints = null;
	}


}
