// Stand-in for the ads plugin: it shows no ad, and records what the game asked of it for the host
// to show. Nothing in it removes ads.
public class AdsManager
{
	static AdsManager shared;
	public bool showBannerAtTop = false;
	public bool bannerShown;
	public int interstitialsShown;

	public static AdsManager SharedObject () => shared ?? (shared = new AdsManager());

	public void ShowBanner () => bannerShown = true;
	public void HideBanner () => bannerShown = false;
	public void ShowAdmobInterstitial () => interstitialsShown++;
}
