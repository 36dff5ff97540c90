using System;

/// <summary>
/// Which kinds of ads the app shows.
/// </summary>
[Serializable]
public class AppodealSettings : Hive.Application.AppProfileExtension
{
	public bool EnableBanner;
	public bool EnableInterstitial;
	public bool EnableSkippableVideo;
}
