/*
 * Enables this object's AudioSource only when the "MusicOn" preference is exactly "True". Awake
 * applies it once, and with CheckInUpdate set, Update re-reads it every frame.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
	public bool CheckInUpdate;
	
	// Use this for initialization
	private void Awake ()
	{
		if (PlayerPrefs.GetString("MusicOn") == "True")
		{
			this.audio.enabled = true;
		}
		else
		{
			this.audio.enabled = false;
		}
	}
	
	private void Start ()
	{
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (this.CheckInUpdate)
		{
			if (PlayerPrefs.GetString("MusicOn") == "True")
			{
				this.audio.enabled = true;
			}
			else
			{
				this.audio.enabled = false;
			}
		}
	}
}
