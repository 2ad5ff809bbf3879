/*
 * Follows the same loading flow as Mission and also handles the ad banner for this scene. Awake
 * hides the banner and Start shows it unless "remove_ads" is nonzero. canopyDown schedules Load
 * five seconds after the first press. Load starts the asynchronous load of the scene named by the
 * "level" key at most once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mission2 : MonoBehaviour
{
	public Animator Canopy;
	
	private bool canopyLowered;
	
	private AsyncOperation asyncvar;
	
	public Transform bar;
	
	public AudioClip ButtonClick;
	
	public AudioClip CanopyDownSound;
	
	private bool loadStarted;
	
	// Use this for initialization
	private void Awake ()
	{
		if (PlayerPrefs.GetInt("remove_ads") == 0){
			AdsManager.SharedObject().HideBanner();
			print(AdsManager.SharedObject().showBannerAtTop);
			print(AdsManager.SharedObject().showBannerAtTop);
		}
		this.loadStarted = false;
	}
	
	private void Start ()
	{
		if (PlayerPrefs.GetInt("remove_ads") == 0){
			AdsManager.SharedObject().ShowBanner();
		}
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (this.asyncvar != null)
		{
			// Same scaling as in Mission: progress 0.45 gives an x scale of 0.9, while y and z are
			// kept.
			this.bar.localScale = new Vector3(this.asyncvar.progress * 2f, this.bar.localScale.y, this.bar.localScale.z);
		}
	}
	
	public void LoadLevel (string name)
	{
		AudioSource.PlayClipAtPoint(this.ButtonClick, Camera.main.transform.position, PlayerPrefs.GetFloat("sound"));
		Application.LoadLevel("mission2");
		PlayerPrefs.SetString("level", name);
	}
	
	public void Load ()
	{
		// loadStarted prevents a second LoadLevelAsync if Load is invoked again.
		if (!this.loadStarted)
		{
			this.asyncvar = Application.LoadLevelAsync(PlayerPrefs.GetString("level", string.Empty));
			this.WaitForLoad();
			this.loadStarted = true;
		}
	}
	
	public void canopyDown ()
	{
		if (!this.canopyLowered)
		{
			AudioSource.PlayClipAtPoint(this.ButtonClick, Camera.main.transform.position, PlayerPrefs.GetFloat("sound"));
			AudioSource.PlayClipAtPoint(this.CanopyDownSound, Camera.main.transform.position, PlayerPrefs.GetFloat("sound"));
			if (this.Canopy)
			{
				this.Canopy.SetInteger("CockpitDown", 1);
			}
			// Invoke calls Load by its name as a string, so renaming Load breaks the delayed start
			// without a compile error.
			this.Invoke("Load", 5f);
			this.canopyLowered = true;
		}
	}
	
	private IEnumerator WaitForLoad ()
	{
		yield return this.asyncvar;
	}
}
