// Stand-in for Google's AdMob Unity plugin, an ad service that isn't rebuilt here: it only keeps
// whether the banner is shown, so a run can print it.
public static class AdMobPlugin
{
	public static bool isBannerShown;

	public static void ShowBannerView()
	{
		isBannerShown = true;
	}

	public static void HideBannerView()
	{
		isBannerShown = false;
	}
}
