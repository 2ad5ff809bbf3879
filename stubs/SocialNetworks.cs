// Stand-in for the native share plugin: no share sheet opens; it prints what would be shared and
// keeps the last share for the host.
using System;

public static class SocialNetworks
{
	public static string sharedText, sharedURL;

	public static void ShareURL (string text, string url)
	{
		sharedText = text;
		sharedURL = url;
		Console.WriteLine("share: " + text + " " + url);
	}
}
