/*
 * Mission-select map. A mission button stores its scene name in static LevelToBeLoaded and opens
 * the mission panel, and Play then loads that scene asynchronously. Escape closes the panel, or
 * returns to the store scene when no panel is open.
 */
using UnityEngine;
using System.Collections;

public class LevelController : MonoBehaviour {


	public GameObject MissionPanel;
	/// <summary>
	/// Static, so the chosen scene name keeps its value across instances and scene loads.
	/// </summary>
	public static string LevelToBeLoaded;
	private AsyncOperation asyncvar;
	public GameObject mapUpperLayer;
	public GameObject loadingTex;
	public GameObject missionDescText;
	public GameObject playBtn;
	public AudioClip buttonClickSound;
	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(MissionPanel.activeInHierarchy)
			{
				CrossClicked();
			}
			else
			{
				Application.LoadLevel("GameStore");
			}
		}
	}
	public void CrossClicked()
	{
		// asyncvar is set once loading has started, so after that the panel can no longer be
		// closed.
		if(asyncvar == null)
		{
			MissionPanel.SetActive(false);
			mapUpperLayer.SetActive(false);
		}
	}
	public void MissionBtnClicked(string name)
	{
		LevelToBeLoaded = name;
		MissionPanel.SetActive(true);
		mapUpperLayer.SetActive(true);
	}
	public void PlayBtnClicked()
	{
		ClickSound();
		// Uses whatever name the last MissionBtnClicked stored.
		LoadThisLevel(LevelToBeLoaded); 
		missionDescText.SetActive(false);
		playBtn.SetActive(false);
		loadingTex.SetActive(true);
	}	
	void ClickSound()
	{
		if( PlayerPrefs.GetString("SoundOn") == "True" )
		{	
			audio.PlayOneShot(buttonClickSound, 2.0F);
		}
	}
	
	#region Level Loading Controller
	public void LoadThisLevel(string name)
	{
		asyncvar = Application.LoadLevelAsync(name);
		StartCoroutine(Load());
	}
	private IEnumerator Load()
	{
		yield return asyncvar;
	}
	
	#endregion
}
