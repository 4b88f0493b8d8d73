using System;
using UnityEngine;

#if UNITY_5_0 || UNITY_5_1 || UNITY_5_2 || UNITY_5_3
using UnityEngine.SceneManagement;
#endif

namespace AdColony
{
	/// <summary>
	/// Options available in an AdColonyAppOptions object for setting user demographic data.
	/// See the AdColonyAppOptions class for more details on user data sent to AdColony.
	/// </summary>
	/// <seealso cref="AdColonyAppOptions"/>
	public enum AdMetadataGenderType
	{
		Unknown = 0,
		Male,
		Female
	}

	/// <summary>
	/// Options available in an AdColonyAppOptions object for setting user demographic data.
	/// See the AdColonyAppOptions class for more details on user data sent to AdColony.
	/// </summary>
	/// <seealso cref="AdColonyAppOptions"/>
	public enum AdMetadataMaritalStatusType
	{
		Unknown = 0,
		Single,
		Married
	}

	/// <summary>
	/// Options available in an AdColonyAppOptions object for setting user demographic data.
	/// </summary>
	public enum AdMetadataEducationLevelType
	{
		Unknown = 0,		/// Highest education level unknown.
		GradeSchool,		/// Only grade school.
		SomeHighSchool,		/// Attended some high school.
		HighSchool,			/// Achieved a high school diploma or equivalent.
		SomeCollege,		/// Attended some college.
		AssociateDegree,	/// Achieved an associate degree.
		BachelorDegree,		/// Achieved a bachelor degree.
		GraduateDegree		/// Achieved a graduate degree.
	}
	
	/// <summary>
	/// Zone types for $AdColony.
	/// You should only need to use InterstitialZone since the ad type is determined through AdMob's web interface,
	/// however if you're developing outside of AdMob you can use the void RequestInterstitial(string zoneID); 
	/// overload for self-serve advertising campaigns. If none of the AdZoneType enums are used, the native library
	/// assumes the Zone is still InterstitialZone.
	/// </summary>
	public enum AdZoneType
	{
		AdColonyZoneTypeInterstitial = 0, // Prerolls, mid-rolls, pop ups
		AdColonyZoneTypeBanner, // Native Android/iOS banners
		AdColonyZoneTypeNative // User initiated ads
	}
	
	/// <summary>
	/// Device orientation settings. Easier to use $AdColonyOrientationAll unless you really need a portrait video/ad.
	/// It's recommended that InterstitialZone rather than using $AdColonyOrientationPortrait.
	/// </summary>
	public enum AdOrientationType
	{
		AdColonyOrientationPortrait = 0,
        AdColonyOrientationLandscape = 1,
        AdColonyOrientationAll = 2
	}
	
	/// <summary>
	/// IAP types for UnityPurchasing/Soomla.
	/// </summary>
	public enum AdsIAPEngagementType
	{
		AdColonyIAPEngagementEndCard = 0,
		AdColonyIAPEngagementOverlay = 1
	}
}
