/*
 * Remove-ads shop icon: the bought state is saved under the key "NAME_REMOVEADSIS_BUY", and while
 * it is 1 the icon shows a checkmark, drops its price and ignores taps. Until then the icon is
 * opened with its store price, or locked and faded, depending on whether the purchaser is
 * initialized. A purchase broadcast through PurchaserBuySuxses marks only the icon whose idProduct
 * matches.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClassIconSliderRemoveads : ClassIconButSliderShop
{
	//==========================================================================================
	// Inspector!
	
	public static string NAME_REMOVEADS= "NAME_REMOVEADS";
	public static string IS_BUY = "IS_BUY";
	
	public bool isLocked = false;
	
	public string idProduct;
	
	public Button butFon;
	
	public GameObject imageNoAds;
	
	//==========================================================================================
	
	public static ArrayList ArrIcons = new ArrayList();
	
	private GameObject imageBuy;
 
	public Button butRestore;
	private GameObject galka;
	/// <summary>
	/// Once true, openIcon and lockIcon return at once and taps are ignored, so the bought look
	/// never changes back.
	/// </summary>
	public bool isSales = false;

	public Text textFieldValueCost;

	// Use this for initialization
	public override void Start()
	{
		base.Start();
		
		ArrIcons.Add(this);
		
		textFieldValueCost.text = string.Empty;

		// Both children are looked up by name, so renaming them in the prefab breaks Start.
		imageBuy = transform.Find("imageBuy").gameObject;
		
		galka = transform.Find("picGalIconWardrobe").gameObject;
		
		galka.SetActive(false);
		
		if (GetIsRemoveAdsWasBuy() == 1)
		{
			hideBuyButton(); 
		}
		else
		{
			// This re-tests every registered icon, not only this one.
			TestConnectedAll();
		}

		// The restore button is hidden in every case.
		butRestore.gameObject.SetActive(false);
	}

	public static void TestConnectedAll()
	{
		foreach(ClassIconSliderRemoveads icon in ArrIcons)
		{
			icon.testConnected();
		}
	}
	
	public static void PurchaserBuySuxses(string _idProduct)
	{
		foreach(ClassIconSliderRemoveads icon in ArrIcons)
		{
			icon.purchaserBuySuxses(_idProduct);
		}
	}

	private void purchaserBuySuxses(string _idProduct)
	{
		if (idProduct == _idProduct)
		{
			selectThis();
		}
	}
	
	private void testConnected()
	{	
		print("ClassIconSliderRemoveads testConnected numIcon=" + numIcon);

		if (!Purchaser.IsInitialized) 
		{  
			lockIcon();
		} 
		else
		{
			openIcon();
		}								
	}

	private void openIcon(object sender = null)
	{	
		if (isSales) {
            return;
        }
		
		print("ClassIconSliderRemoveads openIcon=" + idProduct);

		string cost = Purchaser.ObjectPurchaser.getCostProductById(idProduct);

		gameObject.SetActive(true);
		
		textFieldValueCost.text = cost;
		
		imageBuy.SetActive(true);
		
		butFon.interactable = true;
		
		// Color is a struct, so it is copied, changed and written back to the Image on the same
		// object as the CanvasRenderer.
		Color newColor = imageNoAds.GetComponent<CanvasRenderer>().GetComponent<Image>().color;
		newColor.a = 1f; 
		imageNoAds.GetComponent<CanvasRenderer>().GetComponent<Image>().color = newColor;
		
		isLocked = false;
	}
	
	private void lockIcon(object sender = null)
	{
		if (isSales) {
			return;
		}
		
		print("ClassIconSliderRemoveads lockIcon");
		
		textFieldValueCost.text = string.Empty;
		
		imageBuy.SetActive(false);
		
		// Locking disables the button and half-fades the image; openIcon restores both.
		butFon.interactable = false;
		
		Color newColor = imageNoAds.GetComponent<CanvasRenderer>().GetComponent<Image>().color;
		newColor.a = 0.5f; 
		imageNoAds.GetComponent<CanvasRenderer>().GetComponent<Image>().color = newColor;
		
		isLocked = true;
	}

	private void hideBuyButton()
	{
		imageBuy.SetActive(false);
		
		galka.SetActive(true);
		
		isSales = true;
		
		textFieldValueCost.text = string.Empty;
		
		// Saving the flag makes the next Start take the bought path.
		PlayerPrefs.SetInt(NAME_REMOVEADS + IS_BUY, 1);
	}
	
	public static int GetIsRemoveAdsWasBuy()
	{
		int isBuy = 0; 
		
		// Any stored value other than 1, including the 0 of a missing key, counts as not bought.
		if (PlayerPrefs.GetInt(NAME_REMOVEADS + IS_BUY) == 1)
		{
			isBuy = 1;	
		}
		
		return isBuy;
	}

	public static void OpenAllIcons()
	{
		foreach(ClassIconSliderRemoveads icon in ArrIcons)
		{
			icon.openIcon();
		}
	}
		
	public override void OnPointerUp(PointerEventData eventData)
	{
		// Locked or already bought icons do nothing on release, not even the base handling.
		if (isLocked) return;
		
		if (isSales) return; 
		
		base.OnPointerUp(eventData);

		ClassSliderRemoveAds.SliderRemoveAds.clickIconRemoveAds(this);
	}

	private void selectThis()
	{
		hideBuyButton();
	}
	
	void OnDestroy()
	{
		ArrIcons.Remove(this);
	}
}
