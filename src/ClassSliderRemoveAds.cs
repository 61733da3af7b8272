/*
 * Drives buying and restoring the remove-ads product. An icon click or a restore request shows a
 * "processing..." dialog and arms a frame counter, and Update sends the buy or the restore to
 * Purchaser 50 frames later. The purchaser* methods handle results: success passes the id to
 * ClassIconSliderRemoveads, and each result handler closes the dialog. PurchaserBuySuxsesStatic
 * sets the saved bought flag without needing an instance. The IStoreListener callbacks only log.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class ClassSliderRemoveAds : MonoBehaviour,IStoreListener {

	/// <summary>
	/// Set in Start and cleared in OnDestroy; null at any other time.
	/// </summary>
	public static ClassSliderRemoveAds SliderRemoveAds = null;

	private string idProduct;
	private bool isStartPutch;
	private int timeWaitPurch;

	private bool isStartRestore;
	/// <summary>
	/// Kept apart from the purchase counter, so a restore and a buy can be pending together and
	/// each fires on its own 50th frame.
	/// </summary>
	private int timeWaitRestore;


	void Start () {
		SliderRemoveAds = this;
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		Debug.Log("+ClassSliderCoints OnInitialized Available items:");
	}

	public UnityEngine.Purchasing.PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
		Debug.Log("+ClassSliderCoints Purchase OK: " + e.purchasedProduct.definition.id);
		Debug.Log("+ClassSliderCoints Receipt: " + e.purchasedProduct.receipt);



		return  PurchaseProcessingResult.Complete;
	}
	public void OnInitializeFailed(UnityEngine.Purchasing.InitializationFailureReason error) {
		Debug.Log ("+ClassSliderCoints Billing failed to initialize!");
	}
	public void OnPurchaseFailed(Product item, PurchaseFailureReason r) {
		Debug.Log ("+ClassSliderCoints Purchase failed: " + item.definition.id);
		Debug.Log(r);
	}
	void OnTransactionsRestored(bool success) {
		Debug.Log("+ClassSliderCoints Transactions restored.");
	}
	void OnDeferred(Product item) {
	   Debug.Log("+ClassSliderCoints Purchase deferred: " + item.definition.id);
	}




	/// <summary>
	/// Ignored while ClassShopScroll.IsWasMove is set. Clicking again before the request fires
	/// replaces idProduct and restarts the wait.
	/// </summary>
	public void clickIconRemoveAds(ClassIconSliderRemoveads iconRemoveFds) {
		if (ClassShopScroll.IsWasMove == false) {

			print ("ClassSliderRemoveAds clickIconRemoveAds " + iconRemoveFds.numIcon);

			idProduct = iconRemoveFds.idProduct;

			ClassSliderYesNoMain.Show ("processing...", false, false, true, 0, 30);

			isStartPutch = true;
			timeWaitPurch = 0;
		}
	}

	public void startRestore() {
		ClassSliderYesNoMain.Show ("processing...", false, false, true, 45, 30);

		timeWaitRestore = 0;
		isStartRestore = true;
	}



	/// <summary>
	/// Both waits count Update calls. Each request fires once on its 50th frame, then its flag and
	/// counter are cleared.
	/// </summary>
	void Update() {
		if (isStartPutch == true) {
			timeWaitPurch++;

			if (timeWaitPurch == 50) {
				timeWaitPurch = 0;
				isStartPutch = false;

				print ("ClassSliderRemoveAds buyProductByID " + idProduct);
				Purchaser.ObjectPurchaser.buyProductByID (idProduct);
			}
		}

		if (isStartRestore == true) {
			timeWaitRestore++;

			if (timeWaitRestore == 50) {
				timeWaitRestore = 0;
				isStartRestore = false;

				print ("ClassSliderRemoveAds Restore... ");
				Purchaser.ObjectPurchaser.RestorePurchases ();
			}
		}
	}

	public void purchaserHasConnected() {
		print ("ClassSliderRemoveads purchaserHasConnected Подключение к магазину произошло!!");

		// Icons are opened only when the shop is showing the remove-ads page.
		if (ClassShopScroll.ShopScroll.nameOpenMode == ClassShopScroll.REMOVEADS) {
			ClassIconSliderRemoveads.OpenAllIcons ();
		}

	}

	public void purchaserInitializeFailed() {
		print ("ClassSliderRemoveads Ошибка подключения");
		ClassShopScroll.ShopScroll.debugConsol.text += "\nClassSliderRemoveads purchaserInitializeFailed!!! ";

		ClassSliderYesNoMain.Close ();
	}

	public void purchaserBuySuxses(string idProduct) {
		print ("ClassSliderRemoveads purchaserBuySuxses!!! idProduct=" + idProduct);
		ClassShopScroll.ShopScroll.debugConsol.text += "\nClassSliderRemoveads purchaserBuySuxses!!! " + idProduct;

		ClassIconSliderRemoveads.PurchaserBuySuxses (idProduct);

		ClassSliderYesNoMain.Close ();
	}

	public void purchaserBuyFailed() {
		ClassShopScroll.ShopScroll.debugConsol.text += "\nClassSliderRemoveads purchaserBuyFailed: ";
		print ("ClassSliderRemoveads purchaserBuyFailed");
		ClassSliderYesNoMain.Close ();
	}

	public static void PurchaserBuySuxsesStatic(string idProduct) {

		print("1 ClassSliderRemoveads PurchaserBuySuxsesStatic idProduct=" + idProduct);

		// Only the exact id "remove_ads" sets the flag; other ids are only logged.
		// ClassSliderClearProgress zeroes this same key.
		if (idProduct == "remove_ads") {
			print("2 ClassSliderRemoveads PurchaserBuySuxsesStatic!!!");
			PlayerPrefs.SetInt (ClassIconSliderRemoveads.NAME_REMOVEADS + ClassIconSliderRemoveads.IS_BUY, 1);
		}
	}




	void OnDestroy() {
		SliderRemoveAds = null;
	}

}
