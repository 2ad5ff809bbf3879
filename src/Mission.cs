/*
 * Loads a mission in two steps. LoadLevel saves the chosen scene name under "level" and switches
 * to the "mission2" scene. canopyDown plays the click and canopy sounds, starts the canopy
 * animation and schedules Load five seconds later. Load begins loading the saved scene
 * asynchronously, and Update stretches the bar as it progresses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mission : MonoBehaviour
{
	public Animator Canopy;
	
	private bool canopyLowered;
	
	private AsyncOperation asyncvar;
	
	public Transform bar;
	
	public AudioClip ButtonClick;
	
	public AudioClip CanopyDownSound;
	
	// Use this for initialization
	private void Awake ()
	{
	}
	
	private void Start ()
	{
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (this.asyncvar != null)
		{
			// Progress runs from 0 to 1, so the bar's x scale grows to 2; halfway it is 1.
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
		this.asyncvar = Application.LoadLevelAsync(PlayerPrefs.GetString("level", string.Empty));
		this.WaitForLoad();
	}
	
	public void canopyDown ()
	{
		// canopyLowered lets the canopy sequence start only once per scene.
		if (!this.canopyLowered)
		{
			AudioSource.PlayClipAtPoint(this.ButtonClick, Camera.main.transform.position, PlayerPrefs.GetFloat("sound"));
			AudioSource.PlayClipAtPoint(this.CanopyDownSound, Camera.main.transform.position, PlayerPrefs.GetFloat("sound"));
			if (this.Canopy)
			{
				this.Canopy.SetInteger("CockpitDown", 1);
			}
			this.Invoke("Load", 5f);
			this.canopyLowered = true;
		}
	}
	
	private IEnumerator WaitForLoad ()
	{
		yield return this.asyncvar;
	}
}
