using System;
using UnityEngine;

/// <summary>
/// The app's profile, loaded from Resources/AppProfile, with the settings of the plug-ins the app uses.
/// </summary>
[Serializable]
public class AppProfile : Hive.Application.AppProfile
{
	public AppodealSettings Appodeal;

	/// <summary>
	/// The store page where a player rates the app.
	/// </summary>
	[HideInInspector]
	public string ReviewPageUrl;

	public static new AppProfile Instance
	{
		get { return (AppProfile)Hive.Application.AppProfile.Instance; }
	}

	protected AppProfile()
		: base()
	{

	}

	public string GetApplicationReviewPageUrl()
	{
		return ReviewPageUrl;
	}
}
