/*
 * Drives the main menu screen. On start it seeds the sound, music and ad preferences as
 * "True"/"False" strings in PlayerPrefs, sets the on/off toggle buttons to match, and shows a
 * banner unless ads are removed. UI handlers flip those preferences, switch between the main,
 * settings and quit panels, open external links, and start an asynchronous load of the scene named
 * in LoadThisLevel. Escape is routed through isSetting and isQuit: it closes settings when they
 * are open, and otherwise toggles the quit confirmation. Every click sound is gated by the SoundOn
 * preference.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class JetMenuController : MonoBehaviour {

	public GameObject mainPanel;
	public GameObject settingPanel;
	public GameObject quitPanel;
	/// <summary>
	/// True while the settings panel is shown. SettingsBtn sets it and SettingPanelOff clears it;
	/// Update reads it to decide what Escape does.
	/// </summary>
	public bool isSetting = false;
	public GameObject playBtn;
	public GameObject settingBtn;
	public GameObject soundOnBtn,soundOffBtn,musicOnBtn,musicOffBtn;
	/// <summary>
	/// Must stay in step with whether quitPanel is active, because Escape toggles it blindly;
	/// QuitNo resets it for the same reason.
	/// </summary>
	public bool isQuit = false;
	public string LoadThisLevel="";
	private AsyncOperation asyncvar;

	public GameObject loadingTex;

	/// <summary>
	/// Static, so it keeps its value when this scene is loaded again in the same run, and the Play
	/// interstitial is attempted at most once while it stays set.
	/// </summary>
	public static bool oneTimeStartAd = false;

	public AudioClip buttonClickSound;

	public GameObject infoText;

	// Use this for initialization
	void Start () {
		// Defaults are written only when a key is missing, so stored choices survive. Later checks
		// compare against the exact strings "True" and "False".
		if(!PlayerPrefs.HasKey("SoundOn"))
		{	
			PlayerPrefs.SetString("SoundOn","True");
		}
		if(!PlayerPrefs.HasKey("MusicOn"))
		{	
			PlayerPrefs.SetString("MusicOn","True");
		}
		if(!PlayerPrefs.HasKey("AdsRemoved"))
		{	
			PlayerPrefs.SetString("AdsRemoved","False");
		}
	
		// A stored value that is neither exact string matches no branch, so the buttons keep the
		// state they have in the scene.
		if( PlayerPrefs.GetString("SoundOn") == "True" )
		{	
			soundOffBtn.SetActive(false);
			soundOnBtn.SetActive(true);
		}
		else if( PlayerPrefs.GetString("SoundOn") == "False" )
		{	
			soundOnBtn.SetActive(false);
			soundOffBtn.SetActive(true);
		}


		if( PlayerPrefs.GetString("MusicOn") == "True" )
		{	
			musicOffBtn.SetActive(false);
			musicOnBtn.SetActive(true);
		}
		else if( PlayerPrefs.GetString("MusicOn") == "False" )
		{	
			musicOnBtn.SetActive(false);
			musicOffBtn.SetActive(true);
		}

		if( PlayerPrefs.GetString("AdsRemoved") == "False" )
		{	
			
			AdsManager.SharedObject().ShowBanner();
			
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// While settings are open, Escape closes them and does not touch the quit panel.
			if(!isSetting)
			{
				// The first Escape hides the main panel and settings button and shows the quit
				// panel; the next Escape restores them.
				isQuit = !isQuit;
				if(isQuit)
				{
					mainPanel.SetActive(false);
					settingBtn.SetActive(false);
					quitPanel.SetActive(true);
				}
				else
				{
					quitPanel.SetActive(false);
					mainPanel.SetActive(true);
					settingBtn.SetActive(true);
				}
				ClickSound();
			}
			else
			{
				settingOff();
				ClickSound();
			}

		}
	}
	public void PlayBtn()
	{
		ClickSound();
		
		// The load starts first; the play and settings buttons are then hidden so another tap
		// cannot start a second load.
		LoadTheLevel();
		playBtn.SetActive(false);
		settingBtn.SetActive(false);
		loadingTex.SetActive(true);
		
		if( !oneTimeStartAd )
		{	
			if( PlayerPrefs.GetString("AdsRemoved") == "False" )
			{	
				AdsManager.SharedObject().ShowAdmobInterstitial();
				
			}
			oneTimeStartAd = true;
		}
	}
	public void SettingsBtn()
	{
		ClickSound();
		// The Animator is disabled and the panel moved to local origin so it appears in place at
		// once. settingOff re-enables the Animator for the exit motion.
		settingPanel.GetComponent<Animator>().enabled = false;
		settingPanel.GetComponent<RectTransform>().localPosition = new Vector3(0,0,0);
		isSetting = true;
		mainPanel.SetActive(false);
		settingPanel.SetActive(true);
		AdsManager.SharedObject().HideBanner();
	}

	public void settingOff()
	{
		
		settingPanel.GetComponent<Animator>().enabled = true;
		// SettingPanelOff runs 1.5 seconds later. Until then isSetting stays true, so another
		// Escape calls settingOff again and schedules another call.
		Invoke("SettingPanelOff",1.5f);

		if( PlayerPrefs.GetString("AdsRemoved") == "False" )
		{	
			AdsManager.SharedObject().ShowBanner();
		
		}


	}
	public void SettingPanelOff()
	{	



		// Re-enables the toggle Animators and zeroes their size, undoing the fixed 100 by 100 size
		// that the toggle handlers set while the Animators were off.
		soundOnBtn.GetComponent<Animator>().enabled = true;
		soundOffBtn.GetComponent<Animator>().enabled = true;
		
		soundOnBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
		soundOffBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);	

		musicOnBtn.GetComponent<Animator>().enabled = true;
		musicOffBtn.GetComponent<Animator>().enabled = true;
		
		musicOnBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
		musicOffBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);	
		
		// Sets the play button image's alpha to 0, making it fully transparent.
		playBtn.GetComponent<Image>().color = new Color(1, 1, 1, 0);
		settingPanel.SetActive(false);
		mainPanel.SetActive(true);
		isSetting = false;


	}
	/// <summary>
	/// Handler of the visible "on" button: pressing it turns sound off, stores "False" and swaps in
	/// the off button. Both Animators stop so the 100 by 100 size set below holds until
	/// SettingPanelOff.
	/// </summary>
	public void SoundOnBtn()
	{
		ClickSound();
		PlayerPrefs.SetString("SoundOn","False");
		soundOnBtn.SetActive(false);
		soundOffBtn.SetActive(true);
		soundOnBtn.GetComponent<Animator>().enabled = false;
		soundOffBtn.GetComponent<Animator>().enabled = false;
		
		soundOnBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
		soundOffBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);	
		
	}
	/// <summary>
	/// Mirror of SoundOnBtn: stores "True" and swaps the buttons back.
	/// </summary>
	public void SoundOffBtn()
	{
		ClickSound();

		PlayerPrefs.SetString("SoundOn","True");
	
		soundOffBtn.SetActive(false);
		soundOnBtn.SetActive(true);
		soundOnBtn.GetComponent<Animator>().enabled = false;
		soundOffBtn.GetComponent<Animator>().enabled = false;
		
		soundOnBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
		soundOffBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);		
	}
	/// <summary>
	/// Same pattern as the sound toggles, applied to the MusicOn key and the music buttons.
	/// </summary>
	public void MusicOnBtn()
	{
		ClickSound();

		PlayerPrefs.SetString("MusicOn","False");
		musicOnBtn.SetActive(false);
		musicOffBtn.SetActive(true);
		musicOnBtn.GetComponent<Animator>().enabled = false;
		musicOffBtn.GetComponent<Animator>().enabled = false;
		
		musicOnBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
		musicOffBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);	
		
	}
	public void MusicOffBtn()
	{
		ClickSound();
		
		PlayerPrefs.SetString("MusicOn","True");
		
		musicOffBtn.SetActive(false);
		musicOnBtn.SetActive(true);
		musicOnBtn.GetComponent<Animator>().enabled = false;
		musicOffBtn.GetComponent<Animator>().enabled = false;
		
		musicOnBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
		musicOffBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);	
	}
	
	public void ShareBtn()
	{
		ClickSound();
		
		SocialNetworks.ShareURL("Jet Air Strike: ", "https://play.google.com/store/apps/details?id=com.example.game");
		
	}
	public void MoreAppsBtn()
	{
		ClickSound();

		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	public void FaceBookBtn()
	{
		ClickSound();
		
		Application.OpenURL("https://www.facebook.com/ExampleStudio/");
	}
	public void NoAdsBtn()
	{
		ClickSound();
	}
	public void InfoBtn()
	{
		ClickSound();
		
		infoText.SetActive(true);
	}

	/// <summary>
	/// The volume scale 2.0 passed to PlayOneShot plays the clip at twice its base level on this
	/// object's AudioSource.
	/// </summary>
	void ClickSound()
	{
		if( PlayerPrefs.GetString("SoundOn") == "True" )
		{	
			audio.PlayOneShot(buttonClickSound, 2.0F);
		}
	}


	#region Quit Controller

	public void QuitYes()
	{
		ClickSound();
		// Application.Quit has no effect in the Unity Editor.
		Application.Quit();
	}

	public void QuitNo()
	{
		ClickSound();

		// Resetting isQuit keeps the next Escape press showing the quit panel rather than hiding
		// it.
		isQuit = false;
		quitPanel.SetActive(false);
		mainPanel.SetActive(true);
		settingBtn.SetActive(true);
	}

	#endregion

	#region Level Loading Controller
	private void LoadTheLevel()
	{
		// The scene switches by itself when the async operation finishes; the coroutine only
		// yields on that operation.
		asyncvar = Application.LoadLevelAsync(LoadThisLevel);
		StartCoroutine(WaitForLoad());
	}
	private IEnumerator WaitForLoad()
	{
		yield return asyncvar;
	}

	#endregion

	#region Pop Controller
	public void crossClicked()
	{
		infoText.SetActive(false);
	}

	#endregion
}
