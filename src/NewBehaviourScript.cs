using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty component; attaching it has no effect.
/// </summary>
public class NewBehaviourScript : MonoBehaviour
{
	// Use this for initialization
	private void Start ()
	{
	}
	
	// Update is called once per frame
	private void Update ()
	{
	}
}
