/*
 * Runs the main menu: it switches between the menu, settings and quit panels and keeps audio
 * volumes in PlayerPrefs. Awake writes the defaults "sound" 0.6 and "music" 0.3 only when those
 * keys are missing. It then pushes them into the two bars, the main camera's AudioSource and every
 * source in Soundaudio. The volume buttons move a bar by a fixed step and save the bar's fill, so
 * the bar and the saved value stay together. Every handler except Rate plays the click clip at the
 * saved sound volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
	public GameObject quitdialog;
	
	public	GameObject Setting;
	
	public GameObject Menu;
	
	private bool Quit;
	
	public Button soundButton;
	
	public Sprite S_on;
	
	public Sprite S_off;
	
	public AudioClip click;
	
	public Image soundBar;
	
	public Image musicBar;
	
	public AudioSource[] Soundaudio;
	
	/// <summary>
	/// Static, so it outlives scene changes for the rest of the run, and play shows the
	/// interstitial only on its first call.
	/// </summary>
	private static bool interstitialShown;
	
	// Use this for initialization
	private void Awake ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if (!PlayerPrefs.HasKey("sound"))
		{
			PlayerPrefs.SetFloat("sound", 0.6f);
		}
		if (!PlayerPrefs.HasKey("music"))
		{
			PlayerPrefs.SetFloat("music", 0.3f);
		}
		print(PlayerPrefs.GetFloat("sound"));
		print(PlayerPrefs.GetFloat("music"));
		this.soundBar.fillAmount = PlayerPrefs.GetFloat("sound");
		// The music bar shows three times the stored volume: the default 0.3 fills it to 0.9, and
		// a full bar stands for about 0.33.
		this.musicBar.fillAmount = PlayerPrefs.GetFloat("music") * 3f;
		Camera.main.audio.volume = PlayerPrefs.GetFloat("music");
		for (int i = 0; i < this.Soundaudio.Length; i++)
		{
			this.Soundaudio[i].audio.volume = PlayerPrefs.GetFloat("sound");
		}
	}
	
	private void Start ()
	{
		this.Quit = false;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			AudioSource.PlayClipAtPoint(this.click, Camera.main.transform.position, PlayerPrefs.GetFloat("sound"));
			// Escape closes the settings panel first; only from the menu does it open or close the
			// quit dialog.
			if (this.Setting.activeInHierarchy)
			{
				this.Setting.SetActive(false);
				this.Menu.SetActive(true);
			}
			else
			{
				// Quit mirrors whether the quit dialog is open. Escape toggles it, and
				// Dissmissquit clears it so the next Escape opens the dialog again.
				this.Quit = !this.Quit;
				if (this.Quit)
				{
					this.quitdialog.SetActive(true);
					this.Menu.SetActive(false);
				}
				else
				{
					this.quitdialog.SetActive(false);
					this.Menu.SetActive(true);
				}
			}
		}
	}
	
	public void play ()
	{
		if (!MainMenuController.interstitialShown)
		{
			AdsManager.SharedObject().ShowAdmobInterstitial();
			MainMenuController.interstitialShown = true;
		}
		AudioSource.PlayClipAtPoint(this.click, Camera.main.transform.position, PlayerPrefs.GetFloat("sound"));
		Application.LoadLevel("store");
	}
	
	public void Dissmissquit ()
	{
		AudioSource.PlayClipAtPoint(this.click, Camera.main.transform.position, PlayerPrefs.GetFloat("sound"));
		this.Quit = false;
		this.quitdialog.SetActive(false);
		this.Menu.SetActive(true);
	}
	
	public void QuitApp ()
	{
		AudioSource.PlayClipAtPoint(this.click, Camera.main.transform.position, PlayerPrefs.GetFloat("sound"));
		Application.Quit();
	}
	
	public void more ()
	{
		AudioSource.PlayClipAtPoint(this.click, Camera.main.transform.position, PlayerPrefs.GetFloat("sound"));
		Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID_PLACEHOLDER");
	}
	
	public void share ()
	{
		AudioSource.PlayClipAtPoint(this.click, Camera.main.transform.position, PlayerPrefs.GetFloat("sound"));
		SocialNetworks.ShareURL("Fighter Jet DogFight Chase", "https://play.google.com/store/apps/details?id=APP_ID_PLACEHOLDER");
	}
	
	public void back ()
	{
		AudioSource.PlayClipAtPoint(this.click, Camera.main.transform.position, PlayerPrefs.GetFloat("sound"));
		this.Menu.SetActive(true);
		this.Setting.SetActive(false);
	}
	
	public void Rate ()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=RATE_APP_ID_PLACEHOLDER");
	}
	
	public void settings ()
	{
		AudioSource.PlayClipAtPoint(this.click, Camera.main.transform.position, PlayerPrefs.GetFloat("sound"));
		this.Setting.SetActive(true);
		this.Menu.SetActive(false);
	}
	
	public void soundIncrease (Image bar)
	{
		AudioSource.PlayClipAtPoint(this.click, Camera.main.transform.position, PlayerPrefs.GetFloat("sound"));
		if (bar.fillAmount <= 1f)
		{
			// Each press moves the bar by 0.071, about fourteen steps from empty to full. The
			// bar's new fill is saved directly as the "sound" value.
			bar.fillAmount += 0.071f;
		}
		PlayerPrefs.SetFloat("sound", bar.fillAmount);
		for (int i = 0; i < this.Soundaudio.Length; i++)
		{
			this.Soundaudio[i].audio.volume = PlayerPrefs.GetFloat("sound");
		}
	}
	
	public void soundDecrease (Image bar)
	{
		AudioSource.PlayClipAtPoint(this.click, Camera.main.transform.position, PlayerPrefs.GetFloat("sound"));
		if (bar.fillAmount >= 0f)
		{
			bar.fillAmount -= 0.071f;
		}
		PlayerPrefs.SetFloat("sound", bar.fillAmount);
		for (int i = 0; i < this.Soundaudio.Length; i++)
		{
			this.Soundaudio[i].audio.volume = PlayerPrefs.GetFloat("sound");
		}
	}
	
	public void MusicIncrease (Image bar)
	{
		AudioSource.PlayClipAtPoint(this.click, Camera.main.transform.position, PlayerPrefs.GetFloat("sound"));
		if (bar.fillAmount <= 1f)
		{
			bar.fillAmount += 0.071f;
		}
		// Dividing by 3 undoes the scaling from Awake: a fill of 0.6 saves a music volume of 0.2.
		PlayerPrefs.SetFloat("music", bar.fillAmount / 3f);
		Camera.main.audio.volume = PlayerPrefs.GetFloat("music");
	}
	
	public void MusicDecrease (Image bar)
	{
		AudioSource.PlayClipAtPoint(this.click, Camera.main.transform.position, PlayerPrefs.GetFloat("sound"));
		if (bar.fillAmount >= 0f)
		{
			bar.fillAmount -= 0.071f;
		}
		PlayerPrefs.SetFloat("music", bar.fillAmount / 3f);
		Camera.main.audio.volume = PlayerPrefs.GetFloat("music");
	}
}
