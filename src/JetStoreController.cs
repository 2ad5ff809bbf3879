/*
 * Runs the store scene, where the player browses four categories (jets, guided missiles, missiles
 * and coins), each a set of GameObjects stepped through with up/down arrows. A rotator panel eases
 * every frame toward an angle set by the active category. Purchases are paid from the "TotalCash"
 * PlayerPrefs integer. A jet is recorded as a "Jet{n}Purchased" flag and becomes "JetSelected",
 * while a missile pack adds to the stored missile counts. The four category flags and four current
 * indices are shared state: CheckBuyPurchaseSelectBtn and AdjustPriceTag read them, so each
 * navigation handler updates them first and then calls those two.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class JetStoreController : MonoBehaviour 
{
	public GameObject rotatorPanel;
	private float tempAngle;
	/// <summary>
	/// Target z rotation of the rotator in degrees; the category handlers set 40, 20, 0 and -20.
	/// </summary>
	private float Z_angleValue= 40f;
	private bool rotateRotator = true;


	public GameObject[] AllJetsGO;
	public GameObject[] AllCoinsGO;
	public GameObject[] AllGuidedMissilesGO;
	public GameObject[] AllMissilesGO;
	/// <summary>
	/// Each category handler sets exactly one of these four flags to true. The else-if chains
	/// elsewhere act on the first true flag they test.
	/// </summary>
	public bool isJetsSelected= true;
	public bool isGuidedMissileSelected = false;
	public bool isMissileSelected = false;
	public bool isCoinsSelected= false;
	/// <summary>
	/// Indices into the matching GameObject arrays and the matching price or give arrays. The arrow
	/// handlers keep each one between 0 and Length-1.
	/// </summary>
	private int currentJet = 0;
	private int currentCoin = 0;
	private int currentGUIMissile = 0;
	private int currentMissile = 0;
	
	public GameObject AllJets;
	public GameObject AllGuidedMissiles;
	public GameObject AllMissiles;
	public GameObject AllCoins;
	public GameObject jetsPanel;
	public GameObject guidedMissilesPanel;
	public GameObject missilesPanel;
	public GameObject coinsPanel;
	public GameObject BuyButtonNormalGO;
	
	public GameObject PurchasedTexture;

	public Text totalMissilesText;
	public Text totalGuidedMissilesText;
	public Text totalCashText;
	
	public GameObject BuyBtn;
	public GameObject SelectBtn;
	public GameObject EquippedJets;

	/// <summary>
	/// Indexed by the same current index as the matching GameObject array. Each price array needs
	/// at least that many entries, or AdjustPriceTag and BuyWithCoins throw
	/// IndexOutOfRangeException.
	/// </summary>
	public int[] JetPrices;
	public int[] GuidedMissilesPrices;
	public int[] MissilesPrices;

	/// <summary>
	/// Number of missiles added to the stored count when the pack at that index is bought.
	/// </summary>
	public int[] giveGUImissiles;
	public int[] giveMissiles;

	public GameObject GUIMissilesStar;
	public GameObject MissilesStart;

	public Text PriceTag;

	public string NextScene;
	public AudioClip buttonClickSound;

	public GameObject notEnoughCOins;
	public GameObject fakeEnoughCoinsBlocker;

	public GameObject nextBtnGO;
	public GameObject loadingTex;
	private AsyncOperation asyncvar;

	/// <summary>
	/// Awake runs before Start, so on first launch JetSelected is still missing. GetInt then
	/// returns 0, which matches currentJet 0, so jet 0 shows as equipped with the JetPrices[0] tag.
	/// </summary>
	void Awake ()
	{
		// Resets timeScale to 1, because the rotator easing in Update scales by Time.deltaTime and
		// would not move at a time scale of 0.
		Time.timeScale =1;
		CheckBuyPurchaseSelectBtn();
		AdjustPriceTag();
	}
	void Start () 
	{
		if(!PlayerPrefs.HasKey("TotalCash"))
		{
			PlayerPrefs.SetInt("TotalCash",0);
		}
		// First run only: jets 0 through 10 are marked purchased, and SelectionDone stores
		// currentJet (0) as the selected jet and refreshes the buttons.
		if(!PlayerPrefs.HasKey("JetSelected"))
		{
			PlayerPrefs.SetInt("JetSelected",0);

			PlayerPrefs.SetString("Jet0Purchased", "True");
			PlayerPrefs.SetString("Jet1Purchased", "True");
			PlayerPrefs.SetString("Jet2Purchased", "True");
			PlayerPrefs.SetString("Jet3Purchased", "True");
			PlayerPrefs.SetString("Jet4Purchased", "True");
			PlayerPrefs.SetString("Jet5Purchased", "True");
			PlayerPrefs.SetString("Jet6Purchased", "True");
			PlayerPrefs.SetString("Jet7Purchased", "True");
			PlayerPrefs.SetString("Jet8Purchased", "True");
			PlayerPrefs.SetString("Jet9Purchased", "True");
			PlayerPrefs.SetString("Jet10Purchased", "True");

			SelectionDone();
		}
		// Starting stock is 10 guided missiles and 15 missiles, written only when the keys are
		// absent.
		if(!PlayerPrefs.HasKey("NoOfGuidedMissiles"))
		{
			PlayerPrefs.SetInt("NoOfGuidedMissiles",10);
		}
		if(!PlayerPrefs.HasKey("NoOfMissiles"))
		{
			PlayerPrefs.SetInt("NoOfMissiles",15);
		}
		
		totalCashText.text = "" + PlayerPrefs.GetInt("TotalCash");
		totalGuidedMissilesText.text = "" + PlayerPrefs.GetInt("NoOfGuidedMissiles");
		totalMissilesText.text = "" + PlayerPrefs.GetInt("NoOfMissiles");
		
		AdjustPriceTag();

		if( PlayerPrefs.GetString("AdsRemoved") == "False" )
		{	
			AdsManager.SharedObject().HideBanner();
		}

	}
	void Update () 
	{
		// LerpAngle takes the short way around 360 degrees: a z of -20 reads back as 340, yet it
		// still eases directly. Each frame covers Time.deltaTime*2 of the remaining gap, about 3.3
		// percent at 60 frames per second, giving an exponential ease.
		tempAngle = Mathf.LerpAngle (rotatorPanel.GetComponent<RectTransform>().localEulerAngles.z,Z_angleValue, Time.deltaTime * 2);
		rotatorPanel.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, tempAngle);

		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// Escape always returns to the main menu scene, whatever category or popup is showing.
			Application.LoadLevel("JetAirMainMenu");
			ClickSound();
		}
	}

	#region Selections

	public void JetsSelected()
	{
		Z_angleValue = 40f;
		isJetsSelected= true;
		isGuidedMissileSelected = false;
		isMissileSelected = false;
		isCoinsSelected= false;
		
		AllGuidedMissiles.SetActive(isGuidedMissileSelected);
		AllMissiles.SetActive(isMissileSelected);
		AllCoins.SetActive(isCoinsSelected);
		AllJets.SetActive(isJetsSelected);
		guidedMissilesPanel.SetActive(isGuidedMissileSelected);
		missilesPanel.SetActive(isMissileSelected);
		coinsPanel.SetActive(isCoinsSelected);
		jetsPanel.SetActive(isJetsSelected);

		// An unpurchased jet shows the buy button. For an owned jet, CheckBuyPurchaseSelectBtn
		// chooses between the equipped badge and the select button.
		if(PlayerPrefs.GetString("Jet" + currentJet + "Purchased") != "True")
		{
			EquippedJets.SetActive(false);
			BuyButtonNormalGO.SetActive(true);
		}
		else 
		{
			BuyButtonNormalGO.SetActive(false);
			CheckBuyPurchaseSelectBtn();
		}
		
		
		PurchasedTexture.SetActive(false);
		
		AdjustPriceTag();

		ClickSound();
	}
	public void GuidedMissilesSelected()
	{
		Z_angleValue = 20f;
		isJetsSelected= false;
		isGuidedMissileSelected = true;
		isMissileSelected = false;
		isCoinsSelected= false;
		
		AllMissiles.SetActive(isMissileSelected);
		AllCoins.SetActive(isCoinsSelected);
		AllJets.SetActive(isJetsSelected);
		AllGuidedMissiles.SetActive(isGuidedMissileSelected);
		jetsPanel.SetActive(isJetsSelected);
		missilesPanel.SetActive(isMissileSelected);
		coinsPanel.SetActive(isCoinsSelected);
		guidedMissilesPanel.SetActive(isGuidedMissileSelected);
		
		
		// Missile packs can be bought repeatedly, so the buy button always shows and the jet-only
		// select and equipped controls are hidden.
		SelectBtn.SetActive(false);
		EquippedJets.SetActive(false);
		BuyButtonNormalGO.SetActive(true);
		
		PurchasedTexture.SetActive(false);
		
		AdjustPriceTag();

		ClickSound();
	}
	public void MissilesSelected()
	{
		Z_angleValue = 0f;
		isJetsSelected= false;
		isGuidedMissileSelected = false;
		isMissileSelected = true;
		isCoinsSelected= false;
		
		AllCoins.SetActive(isCoinsSelected);
		AllJets.SetActive(isJetsSelected);
		AllGuidedMissiles.SetActive(isGuidedMissileSelected);
		AllMissiles.SetActive(isMissileSelected);
		jetsPanel.SetActive(isJetsSelected);
		guidedMissilesPanel.SetActive(isGuidedMissileSelected);
		coinsPanel.SetActive(isCoinsSelected);
		missilesPanel.SetActive(isMissileSelected);
		
		BuyButtonNormalGO.SetActive(true);
		SelectBtn.SetActive(false);
		EquippedJets.SetActive(false);
		
		PurchasedTexture.SetActive(false);
		
		AdjustPriceTag();

		ClickSound();
	}
	public void CoinsSelected()
	{
		Z_angleValue = -20f;
		isJetsSelected= false;
		isGuidedMissileSelected = false;
		isMissileSelected = false;
		isCoinsSelected= true;
		
		AllJets.SetActive(isJetsSelected);
		AllGuidedMissiles.SetActive(isGuidedMissileSelected);
		AllMissiles.SetActive(isMissileSelected);
		AllCoins.SetActive(isCoinsSelected);
		jetsPanel.SetActive(isJetsSelected);
		guidedMissilesPanel.SetActive(isGuidedMissileSelected);
		missilesPanel.SetActive(isMissileSelected);
		coinsPanel.SetActive(isCoinsSelected);
		
		// Coins has no price array, so AdjustPriceTag is not called and the price text keeps
		// whatever it showed before.
		BuyButtonNormalGO.SetActive(false);
		SelectBtn.SetActive(false);
		EquippedJets.SetActive(false);
		
		PurchasedTexture.SetActive(false);

		ClickSound();

	}


	#endregion

	#region Arrows Controller

	public void UpwardSelectionBtn()
	{
		if(isJetsSelected)
		{
			print(currentJet);
			// Increments only while the index is at most Length-2, so it stops at the last item:
			// with 5 jets, 3 becomes 4 and 4 stays 4.
			if(currentJet <= AllJetsGO.Length-2)
			{
				currentJet ++;
			}
			// Hides every item, then shows the current one, so exactly one item is visible.
			for (int i = 0; i < AllJetsGO.Length; i++) 
			{
				AllJetsGO[i].SetActive(false);
			}
			AllJetsGO[currentJet].SetActive(true);
		}
		else if(isCoinsSelected)
		{
			if(currentCoin <= AllCoinsGO.Length-2)
			{
				currentCoin ++;
			}
			for (int i = 0; i < AllCoinsGO.Length; i++) 
			{
				AllCoinsGO[i].SetActive(false);
			}
			AllCoinsGO[currentCoin].SetActive(true);
		}
		else if(isGuidedMissileSelected)
		{
			if(currentGUIMissile <= AllGuidedMissilesGO.Length-2)
			{
				currentGUIMissile ++;
			}
			for (int i = 0; i < AllGuidedMissilesGO.Length; i++) 
			{
				AllGuidedMissilesGO[i].SetActive(false);
			}
			AllGuidedMissilesGO[currentGUIMissile].SetActive(true);
		}
		else if(isMissileSelected)
		{
			if(currentMissile <= AllMissilesGO.Length-2)
			{
				currentMissile ++;
			}
			for (int i = 0; i < AllMissilesGO.Length; i++) 
			{
				AllMissilesGO[i].SetActive(false);
			}
			AllMissilesGO[currentMissile].SetActive(true);
		}
		
		PurchasedTexture.SetActive(false);
		// In the coins category both refresh calls do nothing, because neither matches any branch
		// for coins.
		CheckBuyPurchaseSelectBtn();
		AdjustPriceTag();
		ClickSound();
	}
	
	public void DownwardSelectionBtn()
	{
		if(isJetsSelected)
		{
			// Decrements only above 0, so the index stays at the first item.
			if(currentJet >0)
			{
				currentJet --;
			}
			for (int i = AllJetsGO.Length-1; i >=0; i--) 
			{
				AllJetsGO[i].SetActive(false);	
			}
			AllJetsGO[currentJet].SetActive(true);
			print(currentJet);
		}
		else if(isCoinsSelected)
		{
			if(currentCoin >0)
			{
				currentCoin --;
			}
			for (int i = AllCoinsGO.Length-1; i >=0; i--) 
			{
				AllCoinsGO[i].SetActive(false);
			}
			AllCoinsGO[currentCoin].SetActive(true);
			print(currentCoin);
		}
		else if(isGuidedMissileSelected)
		{
			if(currentGUIMissile >0)
			{
				currentGUIMissile --;
			}
			for (int i = AllGuidedMissilesGO.Length-1; i >=0; i--) 
			{
				AllGuidedMissilesGO[i].SetActive(false);
			}
			AllGuidedMissilesGO[currentGUIMissile].SetActive(true);
		}
		else if(isMissileSelected)
		{
			if(currentMissile >0)
			{
				currentMissile --;
			}
			for (int i = AllMissilesGO.Length-1; i >=0; i--) 
			{
				AllMissilesGO[i].SetActive(false);
			}
			AllMissilesGO[currentMissile].SetActive(true);
		}
		
		
		PurchasedTexture.SetActive(false);
		CheckBuyPurchaseSelectBtn();
		AdjustPriceTag();
		ClickSound();
	}

	#endregion

	#region Buy Controller

	public void BuyWithCoins()
	{
		if(isJetsSelected)
		{

			// With 500 cash and a price of 300, the balance becomes 200 and BuyDone runs. The
			// coins category matches no branch here, so only the click sound plays.
			if(PlayerPrefs.GetInt("TotalCash") >= JetPrices[currentJet])
			{
				PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash")-JetPrices[currentJet]);
				totalCashText.text = ""+PlayerPrefs.GetInt("TotalCash");
			
				BuyDone();
			}	
			else
			{
				// ShowNotEnoughCoins plays its own click, and the ClickSound at the end of this
				// method plays another.
				ShowNotEnoughCoins();			
			}
			
		}
		else if(isGuidedMissileSelected)
		{
			if(PlayerPrefs.GetInt("TotalCash") >= GuidedMissilesPrices[currentGUIMissile])
			{
				PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash")-GuidedMissilesPrices[currentGUIMissile]);
				totalCashText.text = ""+PlayerPrefs.GetInt("TotalCash");
				
				BuyDone();		
			}	
			else
			{
				ShowNotEnoughCoins();			
			}
		}
		else if(isMissileSelected)
		{
			if(PlayerPrefs.GetInt("TotalCash") >= MissilesPrices[currentMissile])
			{
				PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash")-MissilesPrices[currentMissile]);
				totalCashText.text = ""+PlayerPrefs.GetInt("TotalCash");
				
				BuyDone();
				
			}	
			else
			{
				ShowNotEnoughCoins();			
			}
		}
		ClickSound();
	}
	private void BuyDone()
	{

		if(isJetsSelected)
		{
			// Buying a jet also equips it by storing its index as JetSelected.
			PlayerPrefs.SetInt("JetSelected", currentJet);
			PlayerPrefs.SetString("Jet" + currentJet + "Purchased", "True");
			// Deactivating and then reactivating makes the object pass through enable again, so
			// any enable-time animation replays even if it was already showing.
			PurchasedTexture.SetActive(false);
			PurchasedTexture.SetActive(true);
			CheckBuyPurchaseSelectBtn();
		}
		else if(isGuidedMissileSelected)
		{
			// Worked example: 10 stored guided missiles plus giveGUImissiles[i] of 5 stores 15 and
			// updates the label.
			PlayerPrefs.SetInt("NoOfGuidedMissiles", PlayerPrefs.GetInt("NoOfGuidedMissiles")+giveGUImissiles[currentGUIMissile]);
			totalGuidedMissilesText.text = ""+PlayerPrefs.GetInt("NoOfGuidedMissiles");
			PurchasedTexture.SetActive(false);
			PurchasedTexture.SetActive(true);
			
			GUIMissilesStar.SetActive(false);
			GUIMissilesStar.SetActive(true);
		}
		else if(isMissileSelected)
		{
			PlayerPrefs.SetInt("NoOfMissiles", PlayerPrefs.GetInt("NoOfMissiles")+giveMissiles[currentMissile]);
			totalMissilesText.text = ""+PlayerPrefs.GetInt("NoOfMissiles");
			PurchasedTexture.SetActive(false);
			PurchasedTexture.SetActive(true);

			MissilesStart.SetActive(false);
			MissilesStart.SetActive(true);
		}
	}
	/// <summary>
	/// Select button handler; it has an effect only in the jets category and only stores the
	/// current index.
	/// </summary>
	public void SelectionDone()
	{
		if(isJetsSelected)
		{
			PlayerPrefs.SetInt("JetSelected", currentJet);
			CheckBuyPurchaseSelectBtn();
		}
	}
	/// <summary>
	/// Checked in priority order: the equipped badge, then the select button for an owned jet, then
	/// the buy button. Only the jets category is handled.
	/// </summary>
	private void CheckBuyPurchaseSelectBtn()
	{
		if(isJetsSelected)
		{
			if(PlayerPrefs.GetInt("JetSelected") == currentJet)
			{
				BuyBtn.SetActive(false);
				SelectBtn.SetActive(false);
				EquippedJets.SetActive(true);
			}
			else if(PlayerPrefs.GetString("Jet" + currentJet + "Purchased") == "True")
			{
				BuyBtn.SetActive(false);
				EquippedJets.SetActive(false);
				SelectBtn.SetActive(true);
			}
			else 
			{
				EquippedJets.SetActive(false);
				SelectBtn.SetActive(false);
				BuyBtn.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Has no coins branch, so the price text is left unchanged in that category.
	/// </summary>
	private void AdjustPriceTag()
	{
		if(isJetsSelected)
		{
			PriceTag.text = "" + JetPrices[currentJet];
		}
		else if(isGuidedMissileSelected)
		{
			PriceTag.text = "" + GuidedMissilesPrices[currentGUIMissile];
		}
		else if(isMissileSelected)
		{
			PriceTag.text = "" + MissilesPrices[currentMissile];
		}
	}
	#endregion

	#region NextScene
	
	/// <summary>
	/// Loads NextScene asynchronously and swaps the next button for the loading indicator so it
	/// cannot be pressed twice.
	/// </summary>
	public void NextBtn()
	{
		LoadTheLevel();
		nextBtnGO.SetActive(false);
		loadingTex.SetActive(true);
		ClickSound();
	}



	#endregion

	#region Not Enough Coins

	/// <summary>
	/// Closes the not-enough-coins popup and its accompanying overlay together.
	/// </summary>
	public void cancelClicked()
	{
		notEnoughCOins.SetActive(false);
		fakeEnoughCoinsBlocker.SetActive(false);
		ClickSound();
	}

	public void GetCoinsClicked()
	{
		// Switches the store to the coins category before closing the popup.
		CoinsSelected();
		notEnoughCOins.SetActive(false);
		fakeEnoughCoinsBlocker.SetActive(false);
		ClickSound();
	}

	public void ShowNotEnoughCoins()
	{
		notEnoughCOins.SetActive(true);
		fakeEnoughCoinsBlocker.SetActive(true);
		ClickSound();
	}

	#endregion

	#region Level Loading Controller
	private void LoadTheLevel()
	{
		asyncvar = Application.LoadLevelAsync(NextScene);
		StartCoroutine(WaitForLoad());
	}
	private IEnumerator WaitForLoad()
	{
		yield return asyncvar;
	}
	
	#endregion


	private void ClickSound()
	{
		if( PlayerPrefs.GetString("SoundOn") == "True" )
		{	
			audio.PlayOneShot(buttonClickSound, 2.0F);
		}
	}
}
