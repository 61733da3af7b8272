/*
 * Level-select icon that restores its look from PlayerPrefs, where keys are a prefix plus the
 * level number, so level 5 reads "OpenLevel5" and "PassedLevel5" and a missing key reads as 0.
 * Level 1 is always open, and a closed level whose number equals NumLevelReadyForOpen plays an
 * unlock sequence. Every started icon joins the static ArrIcons list, which CancelCurrent and
 * GetCurrentPositionY walk to move and find the current-level highlight. A tap on an open icon
 * loads the scene indexed by its level number.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ClassIconLevel : ClassBaseGameObject 
{
	//==========================================================================================
	// Inspector!
	public GameObject openLevelSalute=null;
	public int numLevel = 0;
	//==========================================================================================

	public static string OpenLevel = "OpenLevel";
	public static string IsStoryWas = "IsStoryWas";
	public static string NumCurrentLevel = "NumCurrentLevel";
	public static string PassedLevel = "PassedLevel";
	public static string NoSkipLevel = "NoSkipLevel";
	
	public static string ScoreLevel = "ScoreLevel";
	public static string MaxScoreLevel = "MaxScoreLevel";
	public static string NumLevelReadyForOpen = "NumLevelReadyForOpen";

	public static string IS_GAMEOVER = "IS_GAMEOVER";
	public static string MAX_LEVELS = "MAX_LEVELS";

	/// <summary>
	/// Shared across all icons: added in Start and removed in destroy, so it holds every started
	/// icon not yet destroyed.
	/// </summary>
	private static ArrayList ArrIcons = new ArrayList();

	private bool isOpen = false;
	private bool isOpenTemp = false;
	private int isPassed = 0;
	private bool isCurrent = false;

	public GameObject picClose = null;
	public GameObject picCurrent = null;
	public GameObject picSvet = null;
	public GameObject picOpen = null;
	public GameObject picPassed = null;

	public Image imagePassed;
	public Image imageOpen;

	public Text textLevelOpen = null;
	public Text textLevelPassed = null;

	public Text textscores;

	public override void Start()
	{
		base.Start();

		textLevelOpen.text = numLevel.ToString();
		textLevelPassed.text = numLevel.ToString();

		picCurrent.SetActive(false);
		picSvet.SetActive(false);

		// Reset to the locked look first; if ClassFlags.IsOpenAllLevels is set, close itself calls
		// openTemp, leaving the icon open and passed.
		close();

		loadShareData();

		ArrIcons.Add(this);

		int score = ClassScores.GetScores(numLevel);
		textscores.text = score.ToString();
		if(score < 1) textscores.gameObject.SetActive(false);

	}

	private void loadShareData()
	{
		int status = PlayerPrefs.GetInt(OpenLevel + numLevel);

		if (status == 1 || numLevel == 1)
		{
			open();

			int currentLevel = PlayerPrefs.GetInt(NumCurrentLevel);

			if (numLevel == currentLevel)
			{
				setCurrent();
			}
			
			isPassed = PlayerPrefs.GetInt(PassedLevel + numLevel);

			if (isPassed == 1)
			{
				setPassed();
			}

			// A passed level not flagged NoSkipLevel is redrawn closed, but isOpenTemp keeps it
			// selectable.
			testSkipLevel();
		} 
		else
		{
			close();

			int numLevelReadyForOpen = PlayerPrefs.GetInt(NumLevelReadyForOpen);

			if (numLevelReadyForOpen == numLevel)
			{
				ClassSound.InitAndPlay("openNextLevel", 2f, true);
				// Delayed unlock: the sound starts now, openReadyLelel runs 1.2 s later, and its
				// coroutine waits nine more fixed steps before opening the icon.
				Invoke("openReadyLelel", 1.2f);
			}
		}
	}
	
	public void open()
	{
		// Runs once per open state, so repeat calls neither redraw nor rewrite the saved flag.
		if (!isOpen)
		{
			picOpen.gameObject.SetActive(true);

			picSvet.SetActive(true);

			picPassed.gameObject.SetActive(false);

			picClose.SetActive(false);

			textLevelOpen.enabled = true;
			textLevelPassed.enabled = true;

			PlayerPrefs.SetInt(OpenLevel + numLevel, 1);

			isOpen = true;
		}
	}
	
	public void setPassed()
	{
		picPassed.gameObject.SetActive(true);

		picOpen.gameObject.SetActive(false);

		picSvet.SetActive(false);

		picClose.SetActive(false);
		
		textLevelOpen.enabled = true;
		textLevelPassed.enabled = true;
		
		PlayerPrefs.SetInt(PassedLevel + numLevel, 1);


		// Only the first pass of the last level plays the game-over music: storing MAX_LEVELS as
		// the level count makes the check fail afterwards, e.g. with 40 levels, 0 != 40 triggers
		// it, then 40 == 40 skips it.
		if (numLevel == ClassFlags.CountLevels && PlayerPrefs.GetInt(MAX_LEVELS) != ClassFlags.CountLevels)
		{
			ClassMusic.PlayMusicByName("musGameOver", 1f, false);
			PlayerPrefs.SetInt(IS_GAMEOVER, 1);
			PlayerPrefs.SetInt(MAX_LEVELS, ClassFlags.CountLevels);
		}
	}
	
	public void close()
	{		
		picClose.SetActive(true);

		picOpen.gameObject.SetActive(false);

		picSvet.SetActive(false);

		picPassed.gameObject.SetActive(false);

		textLevelOpen.enabled = false;
		textLevelPassed.enabled = false;

		isOpen = false;

		if (ClassFlags.IsOpenAllLevels)
		{
			openTemp();
		}
	}

	public void setCurrent()
	{
		int currentLevel = PlayerPrefs.GetInt(NumCurrentLevel);

		// The highlight is cleared on all icons only when the stored current level changes; the
		// stored number then points at this icon.
		if (currentLevel != numLevel)
		{
			CancelCurrent(); 
		}

		PlayerPrefs.SetInt(NumCurrentLevel, numLevel);
		picCurrent.SetActive(true);
		picSvet.SetActive(true);
		isCurrent = true;
	}

	public void setUncurrent()
	{
		picCurrent.SetActive(false);
		picSvet.SetActive(false);
		isCurrent = false;
	}

	public static void CancelCurrent()
	{
		foreach(ClassIconLevel icon in ArrIcons)
		{
			icon.setUncurrent();
		}
	}

	public static float GetCurrentPositionY()
	{
		// Returns the y of the first registered icon marked current, or 0 when none is.
		foreach(ClassIconLevel icon in ArrIcons)
		{
			if (icon.isCurrent)
			{
				return icon.transform.position.y;
			}
		}

		return 0;
	}

	private void openTemp()
	{
		// setPassed runs after open and switches the open picture off, so openTemp shows the
		// passed look; it also stores the open, passed and NoSkipLevel flags, which keeps
		// testSkipLevel from closing this level later.
		open();
		setPassed();
	 
		textLevelOpen.enabled = true;
		textLevelPassed.enabled = true;
 
		isOpenTemp = true;
		
		isOpen = true;
		
		PlayerPrefs.SetInt(NoSkipLevel + numLevel, 1);
 
	}

	private void testSkipLevel()
	{
		if (isPassed == 1 && PlayerPrefs.GetInt(NoSkipLevel + numLevel) == 0)
		{
			close();

			textLevelOpen.enabled = true;
			textLevelPassed.enabled = true;
			
			isOpenTemp = true;
		}
	}

	public static bool GetIsLevelOpen(int numberLevel)
	{
		int status = PlayerPrefs.GetInt(OpenLevel + numberLevel);

		return status == 1;
	}

	public static bool GetIsLevelPassed(int numberLevel)
	{
		int status = PlayerPrefs.GetInt(PassedLevel + numberLevel);
		
		return status == 1;
	}

	private void openReadyLelel()
	{
		Instantiate(openLevelSalute, transform.position, Quaternion.identity, transform.parent); 

		 StartCoroutine(waitOpenNew());
	}

	 private IEnumerator waitOpenNew()
     {
		for(int n = 1; n < 10; ++n)
		{
			yield return new WaitForFixedUpdate();
		}

		// The ready flag is cleared before opening so the unlock plays only once.
		PlayerPrefs.SetInt(NumLevelReadyForOpen, 0);

		open();

		setCurrent();

		ClassSelectorScroll.SelectorScroll.goNewPosY(transform.position.y);
     }

	/// <summary>
	/// Empty override, so the base out-of-screen handling is not done for level icons.
	/// </summary>
	public override void removeFirstIfOutOfScreen()
	{
	}

	public void clickSelect()
	{
		// A scroll drag that ends on an icon is not treated as a tap.
		if (ClassSelectorScroll.SelectorScroll.isMoveWas) return;

		// isOpenTemp lets passed levels that testSkipLevel showed closed still be selected.
		if (isOpen || isOpenTemp)
		{
			ClassSelectorScroll.SelectorScroll.clickOnIconLevel();

			ClassLevelController.NumLevel = numLevel;

			ClassFade.LoadLevelByInd(numLevel, true);
		}
	}

	void OnMouseUp()
	{
		clickSelect();
		imageOpen.color = new Color(1f, 1f, 1f);//картинка стала белый
		imagePassed.color = new Color(1f, 1f, 1f);//картинка нормальная
	}

	void OnMouseDown()
	{
		imageOpen.color = new Color(0.8f, 0.8f, 0.8f);//картинка становится серой
		imagePassed.color = new Color(0.8f, 0.8f, 0.8f);//картинка становится серой
	}

	public static bool GetIs3LevelsCreared()
	{
		return PlayerPrefs.GetInt(PassedLevel + "1") == 1 && PlayerPrefs.GetInt(PassedLevel + "2") == 1 && PlayerPrefs.GetInt(PassedLevel + "3") == 1;
	}

	public override void destroy()
	{
		// Leaves the shared list before the base teardown so the static walks skip this icon.
		ArrIcons.Remove(this);
		base.destroy();
	}
}
