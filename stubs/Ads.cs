// Stand-ins for the two ad services the game calls. They show nothing; they keep what was asked
// of them for the start to print.

// Stand-in for the interstitial ad service.
public class AdsManager
{
	// How many interstitials were asked for.
	public static int interstitials;

	public static void ShowHeyzapInterstitial()
	{
		interstitials++;
	}
}

// Stand-in for the service that loads ad modules.
public class AppTrackerAndroid
{
	// The name of the last module asked for.
	public static string module;

	public static void loadModule(string name)
	{
		module = name;
	}
}
