/*
 * Costume shop icons: numIcon 1 to 8 selects a costume name, the chosen one is saved under
 * NAME_WARDROBE with DEFAULT as fallback, and each purchase is saved under the costume name plus
 * "IS_BUY1". A release without a scroll drag either selects an owned costume or opens a yes/no
 * dialog whose answer arrives through NotificationCenter callbacks; confirming selects the costume
 * and deducts its cost from ClassCoins. All icons share a static list used to clear every
 * checkmark before one is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClassIconSliderWardrobe : ClassIconButSliderShop
{
	public UnityEngine.UI.Text displayName;

	public static string WARDROBE_WAS_SELECTED = "WARDROBE_WAS_SELECTED";
	public static string NAME_WARDROBE= "NAME_WARDROBE";
	public static string IS_BUY = "IS_BUY1";
	
	public static string DEFAULT = "DEFAULT";
	public static string FASHION = "FASHION";
	public static string KING = "KING";
	public static string NINJAS= "NINJAS";
	public static string PIRATES = "PIRATES";
	public static string SPORTSMEN = "SPORTSMEN";
	public static string ROCKERS = "ROCKERS";
	public static string CLOWNS = "CLOWNS";
	
	public static ArrayList ArrIconSliderWardrobe = new ArrayList();
	
	private string nameWardrobe;
	
	private GameObject galka;
	private GameObject imabeBuy;
	private GameObject imagePrice;
	private GameObject imagePic;
	
	private bool isSales = false;
	private bool isHideBuyWas = false;
	
	// Use this for initialization
	public override void Start()
	{
		base.Start();
		
		// Any numIcon outside 1 to 8 leaves nameWardrobe null.
		if (numIcon == 1)
		{
			nameWardrobe = DEFAULT;
		}
		
		if (numIcon == 2)
		{
			nameWardrobe = ROCKERS;
		}
		
		if (numIcon == 3)
		{
			nameWardrobe = CLOWNS;
		}
		
		if (numIcon == 4)
		{
			nameWardrobe = SPORTSMEN;
		}
		
		if (numIcon == 5)
		{
			nameWardrobe = KING;
		}
		
		if (numIcon == 6)
		{
			nameWardrobe = NINJAS;
		}
		
		if (numIcon == 7)
		{
			nameWardrobe = PIRATES;
		}
		
		if (numIcon == 8)
		{
			nameWardrobe = FASHION;
		}
		
		// When this ClassFlags flag is set, the display name is replaced by a localized label for
		// the same numIcon.
		if (ClassFlags.IsXiaomi)
		{
			setChineText();
		}
		
		galka = transform.Find("picGalIconWardrobe").gameObject;
		galka.SetActive(false);
		
		imabeBuy = transform.Find("imageBuy").gameObject;
		imagePrice = transform.Find("imagePrice").gameObject;
		imagePic = transform.Find("Image").gameObject;
		
		// With nothing saved, the DEFAULT icon shows the checkmark.
		string temp = PlayerPrefs.GetString(NAME_WARDROBE, DEFAULT);
		
		if (temp == nameWardrobe)
		{   
			galka.SetActive(true); 
		}
		
		ArrIconSliderWardrobe.Add(this);

		// Already bought, free, or with ClassFlags.IsKids set, the costume counts as owned; e.g.
		// KING bought earlier reads 1 from "KINGIS_BUY1".
		if (PlayerPrefs.GetInt(nameWardrobe + IS_BUY) == 1 || realCost == 0 || ClassFlags.IsKids)
		{
			hideBuyButton(); 
		}
	}

	
	private void setChineText()
	{
		if (numIcon == 1)
		{
			displayName.text = "定期";
		}
		
		if (numIcon == 2)
		{
			displayName.text = "圣诞";
		}
		
		if (numIcon == 3)
		{
			displayName.text = "冬季";
		}
		
		if (numIcon == 4)
		{
			displayName.text = "维京人";
		} 
		
		if (numIcon == 5)
		{
			displayName.text = "国王";
		}
		
		if (numIcon == 6)
		{
			displayName.text = "忍者";
		}
		
		if (numIcon == 7)
		{
			displayName.text = "海盗";
		}
		
		if (numIcon == 8)
		{
			displayName.text = "时髦";
		}
	}
	
	private void hideBuyButton()
	{
		imabeBuy.SetActive(false);
		imagePrice.SetActive(false);
		
		isSales = true;
		
		// The picture moves down 0.3 units only the first time per icon and only for paid
		// costumes, so repeat calls from selectThis do not keep shifting it.
		if (!isHideBuyWas && realCost > 0)
		{
			isHideBuyWas = true;
			
			
			imagePic.transform.position = new Vector3(imagePic.transform.position.x, imagePic.transform.position.y -0.3f, imagePic.transform.position.z);
		}
		
		// Free costumes get their bought flag saved too, since every owned path runs through here.
		PlayerPrefs.SetInt(nameWardrobe + IS_BUY, 1);
	}
	
	public override void OnPointerUp(PointerEventData eventData)
	{
		base.OnPointerUp(eventData);
		
		ClassSliderWardrobe.SliderWardrobe.clickIconWardrobe(this);
		
		// Skipped when the shop scroll moved, so a drag ending on an icon does not start a
		// purchase.
		if (!ClassShopScroll.IsWasMove)
		{
			buyWardrobe();
		}
	}
	
	private void buyWardrobe()
	{
		if (isSales)
		{
			print("ClassIconSliderWardrobe selectThis");
			selectThis();
		}
		else
		{
			// Example: with 50 coins and a realCost of 80, the not-enough-money dialog opens and
			// its OK sends the player to the coin shop.
			if (ClassCoins.Instance.getCoins() < realCost)
			{
				print("ClassIconSliderWardrobe бабла не хватает " + ClassCoins.Instance.getCoins());
				
				if (!ClassFlags.IsXiaomi)
				{
					ClassSliderYesNoMain.Show("Not enough\n money.", true, true, true, 0, 30);
				}
				
				if (ClassFlags.IsXiaomi)
				{
					ClassSliderYesNoMain.Show("钱不够", true, true, true, 0, 65);
				}
				
				NotificationCenter.getI.addCallback(ClassSliderYesNo.SliderYesNo_CLICK_OK, okYesNoNoMoney);
				NotificationCenter.getI.addCallback(ClassSliderYesNo.SliderYesNo_CLICK_CLOSE, closeYesNo);
			} 
			else
			{
				if (!ClassFlags.IsXiaomi)
				{
					ClassSliderYesNoMain.Show("Confirm your\npurchase.", true, true, true, 0, 30);
				}
				
				
				if (ClassFlags.IsXiaomi)
				{
					ClassSliderYesNoMain.Show("确认购买", true, true, true, 0, 65);
				}
				
				
				NotificationCenter.getI.addCallback(ClassSliderYesNo.SliderYesNo_CLICK_OK, okYesNo);
				NotificationCenter.getI.addCallback(ClassSliderYesNo.SliderYesNo_CLICK_CLOSE, closeYesNo);
			}
		}
	}

	private void okYesNoNoMoney(object sender) {
		ClassShopScroll.ShopScroll.clickCoints(true); 
	}

	private void closeYesNo(object sender = null)
	{
		print("ClassIconSliderWardrobe closeYesNo");

		// The close answer removes all three handlers, whichever dialog was shown.
		NotificationCenter.getI.removeCallback(ClassSliderYesNo.SliderYesNo_CLICK_CLOSE, closeYesNo);
		NotificationCenter.getI.removeCallback(ClassSliderYesNo.SliderYesNo_CLICK_OK, okYesNo);
		NotificationCenter.getI.removeCallback(ClassSliderYesNo.SliderYesNo_CLICK_OK, okYesNoNoMoney);
	}
	
	private void okYesNo(object sender)
	{
		print("ClassIconSliderWardrobe Вычитаем бабло");

		// The costume is selected and saved as bought before the coins are deducted.
		selectThis();
		ClassCoins.Instance.dedCoins(realCost);
	}
	
	private void selectThis()
	{
		// Clearing every registered checkmark first leaves this icon's as the only one showing.
		CancelActiveGalka();
		PlayerPrefs.SetString(NAME_WARDROBE,nameWardrobe);
		galka.SetActive(true);
		
		hideBuyButton();
		
		if (nameWardrobe != DEFAULT)
		{
			print("ClassIconSliderWardrobe MakeAchiByName USE_WARDROBE!!!!!");
			ClassAchievements.MakeAchiByName(ClassAchievements.USE_WARDROBE);
		}
		
		PlayerPrefs.SetInt(WARDROBE_WAS_SELECTED, 1);
		
		ClassSound.InitAndPlay("clickIcon", 0.5f, true);
	}
	
	private void CancelActiveGalka()
	{
		foreach(ClassIconSliderWardrobe icon in ArrIconSliderWardrobe)
		{
			icon.galka.SetActive(false);
		}
	}
	
	void Update () {
		
	}
	
	void OnDestroy()
	{
		// Unhooking here keeps NotificationCenter from calling into a destroyed icon while a
		// dialog is still open.
		NotificationCenter.getI.removeCallback(ClassSliderYesNo.SliderYesNo_CLICK_CLOSE, closeYesNo);
		NotificationCenter.getI.removeCallback(ClassSliderYesNo.SliderYesNo_CLICK_OK, okYesNo);
		NotificationCenter.getI.removeCallback(ClassSliderYesNo.SliderYesNo_CLICK_OK, okYesNoNoMoney);

		ArrIconSliderWardrobe.Remove(this);
	}
}
