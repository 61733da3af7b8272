/*
 * Coin-pack shop icons kept in the static ArrIcons list: TestConnectedAll hides every icon and
 * locks shop scrolling while the purchaser is not initialized, and otherwise shows each with its
 * store price. Taps are forwarded to the coin slider, and GetCountCoinsById maps a product id to
 * the first matching icon's realCost, or 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClassIconSliderCoints : ClassIconButSliderShop
{
	//==========================================================================================
	// Inspector!
	public string idProduct;
	public Text textFieldValueCost;
	public GameObject piclockIcon = null;

	/// <summary>
	/// Shared by all icons and set by whichever icon was opened or locked last.
	/// </summary>
	public static bool IsLocked = false;

	public static ArrayList ArrIcons = new ArrayList();
	//==========================================================================================

	public override void Start()
	{
		base.Start();
		
		ArrIcons.Add(this);
	}

	private void testConnected()
	{	
		if (!Purchaser.IsInitialized) 
		{  
			lockIcon();
		} 
		else
		{
			openIcon();
		}								
	}

	public static void OpenAllIcons()
	{
		foreach(ClassIconSliderCoints icon in ArrIcons)
		{
			icon.openIcon();
		}
	}

	public static void TestConnectedAll()
	{
		foreach(ClassIconSliderCoints icon in ArrIcons)
		{
			icon.testConnected();
		}
	}

	public static int GetCountCoinsById(string idBuyProduct)
	{	
		foreach(ClassIconSliderCoints icon in ArrIcons)
		{
			if (idBuyProduct == icon.idProduct)
			{
				return icon.realCost;
			}
		}

		return 0;
	}

	private void openIcon(object sender = null)
	{	
		print("ClassIconSliderCoints openIcon numIcon=" + numIcon);

		gameObject.SetActive(true);

		// The price is shown exactly as the purchaser returns it for idProduct.
		string cost = Purchaser.ObjectPurchaser.getCostProductById(idProduct);

		if (piclockIcon != null)
		{
			piclockIcon.SetActive(false);
		}

		textFieldValueCost.text = cost;
		
		ClassShopScroll.IsLockMove = false;
		IsLocked = false;
	}

	private void lockIcon(object sender = null)
	{
		if (piclockIcon != null)
		{
			piclockIcon.SetActive(true);
		}

		// The icon hides itself and stays hidden until openIcon is called on it again, e.g.
		// through OpenAllIcons or TestConnectedAll.
		gameObject.SetActive(false);
		ClassShopScroll.IsLockMove = true;
		IsLocked = true;
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		base.OnPointerUp(eventData);
		
		ClassSliderCoints.SliderCoints.clickIconCoints(this);
	}
	
	public static  bool qawe = false;
	
	void OnDestroy()
	{
		ArrIcons.Remove(this);
	}
}
