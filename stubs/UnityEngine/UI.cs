// Stand-in for the Unity engine's UI (4.x API): images, texts and buttons, drawn nowhere.
using System;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1;
		public Color color = new Color(1, 1, 1, 1);

		// Held within 0..1, as the engine does.
		public float fillAmount
		{
			get { return fill; }
			set { fill = Math.Max(0, Math.Min(1, value)); }
		}
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
	}
}
