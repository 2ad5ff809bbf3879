/*
 * Level-select screen that turns saved progress into button states. Awake hides the ad banner and
 * Start shows it again unless "remove_ads" is set. Start then runs checker, which reads
 * "UnLockedLevel" (default 1), unlocks each reached level button, reveals its star bar filled from
 * the saved "starN" value, and calls ActiveMission to mark the current level. Escape returns to
 * the "store" scene. All state comes from PlayerPrefs, so the screen shows whatever earlier scenes
 * saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class Levels : MonoBehaviour {

	public Button Level1;
	
	public Button Level2;
	
	public Button Level3;
	
	public Button Level4;
	
	public Button Level5;
	
	public Button Level6;
	
	public Image Star1;
	
	public Image Star2;
	
	public Image Star3;
	
	public Image Star4;
	
	public Image Star5;
	
	public Image Star6;
	
	public Image Star1bg;
	
	public Image Star2bg;
	
	public Image Star3bg;
	
	public Image Star4bg;
	
	public Image Star5bg;
	
	public Image Star6bg;
	
	// Use this for initialization
	private void Awake ()
	{
		// GetInt returns 0 for a missing key, so the banner logic runs until "remove_ads" is saved
		// as nonzero.
		if (PlayerPrefs.GetInt("remove_ads") == 0){
			
			AdsManager.SharedObject().HideBanner();
			print(AdsManager.SharedObject().showBannerAtTop);
		}
	}
	
	private void Start ()
	{
		if (PlayerPrefs.GetInt("remove_ads") == 0){
			
			AdsManager.SharedObject().ShowBanner();
			
		}
		this.checker();
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("store");
		}
	}
	
	/// <summary>
	/// The blocks add up rather than exclude one another, each raising the threshold by one. With
	/// UnLockedLevel 4, levels 2, 3 and 4 are enabled and Star1 to Star3 shown. Star k sits on
	/// level k and appears once level k+1 is unlocked. Level 1 has no block and keeps its scene
	/// layout.
	/// </summary>
	public void checker ()
	{
		if (PlayerPrefs.GetInt("UnLockedLevel", 1) >= 2)
		{
			this.Level2.gameObject.GetComponent<Button>().enabled = true;
			// The "Lock" and "Text" children are found by name, so each level button needs
			// children with exactly these names.
			this.Level2.gameObject.transform.FindChild("Lock").gameObject.GetComponent<Image>().enabled = false;
			this.Level2.gameObject.transform.FindChild("Text").gameObject.GetComponent<Text>().enabled = true;
			this.Star1.gameObject.SetActive(true);
			this.Star1bg.gameObject.SetActive(true);
			// The saved value goes straight into fillAmount, so 0 shows an empty bar and 1 a full
			// one. A missing key gives 0.
			this.Star1.fillAmount = PlayerPrefs.GetFloat("star1", 0f);
			this.ActiveMission();
		}
		
		if (PlayerPrefs.GetInt("UnLockedLevel", 1) >= 3)
		{
			this.Level3.gameObject.GetComponent<Button>().enabled = true;
			this.Level3.gameObject.transform.FindChild("Lock").gameObject.GetComponent<Image>().enabled = false;
			this.Level3.gameObject.transform.FindChild("Text").gameObject.GetComponent<Text>().enabled = true;
			this.Star2.gameObject.SetActive(true);
			this.Star2bg.gameObject.SetActive(true);
			this.Star2.fillAmount = PlayerPrefs.GetFloat("star2", 0f);
			this.ActiveMission();
		}
		
		if (PlayerPrefs.GetInt("UnLockedLevel", 1) >= 4)
		{
			this.Level4.gameObject.GetComponent<Button>().enabled = true;
			this.Level4.gameObject.transform.FindChild("Lock").gameObject.GetComponent<Image>().enabled = false;
			this.Level4.gameObject.transform.FindChild("Text").gameObject.GetComponent<Text>().enabled = true;
			this.Star3.gameObject.SetActive(true);
			this.Star3bg.gameObject.SetActive(true);
			this.Star3.fillAmount = PlayerPrefs.GetFloat("star3", 0f);
			this.ActiveMission();
		}
		
		if (PlayerPrefs.GetInt("UnLockedLevel", 1) >= 5)
		{
			this.Level5.gameObject.GetComponent<Button>().enabled = true;
			this.Level5.gameObject.transform.FindChild("Lock").gameObject.GetComponent<Image>().enabled = false;
			this.Level5.gameObject.transform.FindChild("Text").gameObject.GetComponent<Text>().enabled = true;
			this.Star4.gameObject.SetActive(true);
			this.Star4bg.gameObject.SetActive(true);
			this.Star4.fillAmount = PlayerPrefs.GetFloat("star4", 0f);
			this.ActiveMission();
			
		}
		
		if (PlayerPrefs.GetInt("UnLockedLevel", 1) >= 6)
		{
			
			this.Level6.gameObject.GetComponent<Button>().enabled = true;
			this.Level6.gameObject.transform.FindChild("Lock").gameObject.GetComponent<Image>().enabled = false;
			this.Level6.gameObject.transform.FindChild("Text").gameObject.GetComponent<Text>().enabled = true;
			this.Star5.gameObject.SetActive(true);
			this.Star5bg.gameObject.SetActive(true);
			this.Star5.fillAmount = PlayerPrefs.GetFloat("star5", 0f);
			this.ActiveMission();
		}
		
		// At 7 or more there is no seventh level button to unlock, so this block only reveals the
		// sixth star bar.
		if (PlayerPrefs.GetInt("UnLockedLevel", 1) >= 7)
		{
			
			this.Star6.gameObject.SetActive(true);
			this.Star6bg.gameObject.SetActive(true);
			this.Star6.fillAmount = PlayerPrefs.GetFloat("star6", 0f);
			this.ActiveMission();
		}
		
	}
	
	/// <summary>
	/// Hides Level1's "Image1" and "Image2" markers and shows them on the button whose number
	/// equals UnLockedLevel. checker calls it once per passed block, with the same result each
	/// time. At UnLockedLevel 1 it is never called, so Level1 keeps its markers. At 7 or more no
	/// branch matches and no button is marked.
	/// </summary>
	public void ActiveMission ()
	{
		this.Level1.gameObject.transform.FindChild("Image1").gameObject.SetActive(false);
		this.Level1.gameObject.transform.FindChild("Image2").gameObject.SetActive(false);
		if (PlayerPrefs.GetInt("UnLockedLevel", 1) == 2)
		{
			
			this.Level2.gameObject.transform.FindChild("Image1").gameObject.SetActive(true);
			this.Level2.gameObject.transform.FindChild("Image2").gameObject.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("UnLockedLevel", 1) == 3)
		{
			
			this.Level3.gameObject.transform.FindChild("Image1").gameObject.SetActive(true);
			this.Level3.gameObject.transform.FindChild("Image2").gameObject.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("UnLockedLevel", 1) == 4)
		{
			
			this.Level4.gameObject.transform.FindChild("Image1").gameObject.SetActive(true);
			this.Level4.gameObject.transform.FindChild("Image2").gameObject.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("UnLockedLevel", 1) == 5)
		{
			this.Level5.gameObject.transform.FindChild("Image1").gameObject.SetActive(true);
			this.Level5.gameObject.transform.FindChild("Image2").gameObject.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("UnLockedLevel", 1) == 6)
		{
			
			this.Level6.gameObject.transform.FindChild("Image1").gameObject.SetActive(true);
			this.Level6.gameObject.transform.FindChild("Image2").gameObject.SetActive(true);
		}
	}
}
