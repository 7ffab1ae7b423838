// Stand-ins for the cross-promotion banner and analytics services: they print what they are asked
// and show or send nothing.
using System;

public class IAS_Manager
{
	public static IAS_Manager Instance = new IAS_Manager();

	public void ResetMainBanners(int inBannerID)
	{
		Console.WriteLine("ResetMainBanners " + inBannerID);
	}

	public void ResetBackscreenBanners()
	{
		Console.WriteLine("ResetBackscreenBanners");
	}
}

public class GoogleAnalytics
{
	public static GoogleAnalytics Instance = new GoogleAnalytics();

	public void LogEvent(string category, string action)
	{
		Console.WriteLine("LogEvent " + category + " " + action);
	}
}
