using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases over Unity IAP. Made on first use (the shop's start) and kept across scenes; it
/// starts the store one frame later with the product ids of all the shop's icons, started or not
/// (coin packs consumable, remove-ads non-consumable), and passes the store's answers to the shop
/// sliders. Coins or the remove-ads flag are given only from ProcessPurchase, i.e. when the store
/// says the product was paid.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener {
	private static string REMOVE_ADS = "remove_ads";

	public static bool IsInitialized = false;
	public static bool IsInitializedFailed = false;

	private static Purchaser m_instance;

	private IStoreController storeController;
	private IExtensionProvider storeExtensions;

	public Text debugText;

	public static Purchaser ObjectPurchaser {
		get {
			if (m_instance == null) {
				IsInitialized = false;
				IsInitializedFailed = false;

				GameObject obj = new GameObject("Purchaser");
				DontDestroyOnLoad(obj);
				m_instance = obj.AddComponent<Purchaser>();
			}
			return m_instance;
		}
	}

	void Start() {
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		builder.AddProduct(REMOVE_ADS, ProductType.NonConsumable);
		ClassShopScroll shop = ClassShopScroll.ShopScroll;
		foreach (ClassIconSliderRemoveads icon in shop.movePanelRemoveAds.GetComponentsInChildren<ClassIconSliderRemoveads>(true)) {
			builder.AddProduct(icon.idProduct, ProductType.NonConsumable);
		}
		foreach (ClassIconSliderCoints icon in shop.movePanelCoints.GetComponentsInChildren<ClassIconSliderCoints>(true)) {
			builder.AddProduct(icon.idProduct, ProductType.Consumable);
		}

		UnityPurchasing.Initialize(this, builder);
	}

	public void buyProductByID(string idProduct) {
		Product product = null;
		if (IsInitialized) {
			product = storeController.products.WithID(idProduct);
		}

		if (product != null && product.availableToPurchase) {
			log("Purchaser buying " + idProduct);
			storeController.InitiatePurchase(product);
		} else {
			log("Purchaser can't buy " + idProduct);
			buyFailed(ClassIconSliderCoints.GetCountCoinsById(idProduct) > 0);
		}
	}

	public void RestorePurchases() {
		if (!IsInitialized) {
			log("Purchaser RestorePurchases: store not initialized");
			return;
		}

		storeExtensions.GetExtension<IAppleExtensions>().RestoreTransactions(onTransactionsRestored);
	}

	/// <summary>
	/// The store's localized price, empty while the store has not given one.
	/// </summary>
	public string getCostProductById(string idProduct) {
		if (storeController != null) {
			Product product = storeController.products.WithID(idProduct);
			if (product != null) {
				return product.metadata.localizedPriceString;
			}
		}
		return string.Empty;
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		storeController = controller;
		storeExtensions = extensions;
		IsInitialized = true;
		IsInitializedFailed = false;
		log("Purchaser OnInitialized");

		if (ClassSliderCoints.SliderCoints != null) {
			ClassSliderCoints.SliderCoints.purchaserHasConnected();
		}
		if (ClassSliderRemoveAds.SliderRemoveAds != null) {
			ClassSliderRemoveAds.SliderRemoveAds.purchaserHasConnected();
		}
	}

	public void OnInitializeFailed(InitializationFailureReason error) {
		IsInitializedFailed = true;
		log("Purchaser OnInitializeFailed " + error);

		if (ClassSliderCoints.SliderCoints != null) {
			ClassSliderCoints.SliderCoints.purchaserInitializeFailed();
		}
		if (ClassSliderRemoveAds.SliderRemoveAds != null) {
			ClassSliderRemoveAds.SliderRemoveAds.purchaserInitializeFailed();
		}
	}

	/// <summary>
	/// A paid product: coin packs go to the coins slider, the rest to the remove-ads slider; the
	/// remove-ads flag is also saved with the shop closed (e.g. a restored purchase).
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
		Product product = e.purchasedProduct;
		string idProduct = product.definition.id;
		log("Purchaser ProcessPurchase " + idProduct);

		if (product.definition.type == ProductType.Consumable) {
			if (ClassSliderCoints.SliderCoints != null) {
				ClassSliderCoints.SliderCoints.purchaserBuySuxses(idProduct);
			}
		} else {
			if (ClassSliderRemoveAds.SliderRemoveAds != null) {
				ClassSliderRemoveAds.SliderRemoveAds.purchaserBuySuxses(idProduct);
			}
		}
		ClassSliderRemoveAds.PurchaserBuySuxsesStatic(idProduct);

		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason) {
		log("Purchaser OnPurchaseFailed " + product.definition.id + " " + reason);
		buyFailed(product.definition.type == ProductType.Consumable);
	}

	private void buyFailed(bool isCoins) {
		if (isCoins) {
			if (ClassSliderCoints.SliderCoints != null) {
				ClassSliderCoints.SliderCoints.purchaserBuyFailed();
			}
		} else {
			if (ClassSliderRemoveAds.SliderRemoveAds != null) {
				ClassSliderRemoveAds.SliderRemoveAds.purchaserBuyFailed();
			}
		}
	}

	private void onTransactionsRestored(bool success) {
		log("Purchaser RestorePurchases result " + success);
	}

	private void log(string text) {
		print(text);
		if (debugText != null) {
			debugText.text += "\n" + text;
		}
	}
}
