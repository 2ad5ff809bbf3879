using UnityEngine;

/// <summary>
/// While this object is active, the player's RadarSystem is disabled. It is re-enabled when this
/// object is deactivated.
/// </summary>
public class RadarDisable : MonoBehaviour
{
	private RadarSystem radar;
	
	// Use this for initialization
	private void Start ()
	{
		if (GameObject.FindGameObjectWithTag("Player") != null)
		{
			this.radar = GameObject.FindGameObjectWithTag("Player").GetComponent<RadarSystem>();
		}
	}
	
	private void OnEnable ()
	{
		if (GameObject.FindGameObjectWithTag("Player") != null)
		{
			this.radar = GameObject.FindGameObjectWithTag("Player").GetComponent<RadarSystem>();
			this.radar.enabled = false;
		}
	}
	
	private void OnDisable ()
	{
		// radar stays null if no Player was found, so there is nothing to restore.
		if (this.radar != null)
		{
			this.radar.enabled = true;
		}
	}
	
	// Update is called once per frame
	private void Update ()
	{
	}
}
