/*
 * Inspector-serialized build settings grouped by target: shared, iOS, Android and AdMob, plus a
 * separate flat SageDeployment layout with its own ads and orientation groups. Build is the
 * MonoBehaviour that holds one of each of the first four groups. Its DeployToPlayer forwards to
 * each group's own DeployToPlayer.
 */
using System;
using UnityEngine;

[Serializable]
public class BuildShared {
	public string companyName;
	public string productName;
	public string devName;
	public BuildScenes scenes;
	public Texture2D splashScreen;
	
	public bool orientationPortrait;
	/// <summary>
	/// New settings default to landscape only, since portrait starts false.
	/// SageDeploymentOrientation uses the same defaults.
	/// </summary>
	public bool orientationLandscape = true;
	
	public void DeployToPlayer() {
	}
}

[Serializable]
public class BuildIos {
	public string productName;
	public Texture2D defaultIcon;
	public string bundleId;
	public string bundleVersion;
	public string fullVersionProductId;
	
	public void DeployToPlayer() {
	}
}

[Serializable]
public class BuildAndroid {
	public Texture2D defaultIcon;
	public string fullVersionProductId;
	public int bundleVersionCode;
	public string bundleVersion;
	public string bundleId;
	public string rsaKey;

	public void DeployToPlayer() {
	}
}

[Serializable]
public class BuildAdMob {
	public string androidBanner;
	public string androidInterstatial ;
	public string iosBanner;
	public string iosInterstatial;
	public string windowsBanner;
	public string windowsInterstatial;

	public void DeployToPlayer()
	{
	
	}
}

[Serializable]
public class SageDeployment {
	public bool hasFullVersion = true;
	
	public Texture2D icon;
	public Texture2D splashScreen;
	
	/// <summary>
	/// Defaults to 16 levels for a fresh deployment entry.
	/// </summary>
	public int levelCount = 16;
	public string devName;
	public string companyName;
	public string productName;
	
	// Bundle
	public string bundleIdentifier;
	
	//ios
	public string bundleVersion;
	
	//android
	public int androidBundleVersionCode;
	public string androidRsaKey;
	
	//windowsPhone?
	public string productId;
	
	public SageDeploymentAds ads;
	public SageDeploymentOrientation orientation;
	
	public void DeployToPlayer() {
	}
}

[Serializable]
public class SageDeploymentAds {
	public string adMobMenuBannerId;
	public string interstitialAdUnitIdAndroid;
	public string adMobBannerWp8Id;
	public string adMobInterWindowsId;

	public string adMobBannerIosId;
	public string adMobInterstitialIosId;
}

[Serializable]
public class SageDeploymentOrientation {
	public bool portrait = false;
	public bool landscape = true;
}

public class Build : MonoBehaviour {
	public BuildShared shared;
	
	public BuildAndroid android;
	
	public BuildIos ios;
	
	public BuildAdMob adMob;
	
	/// <summary>
	/// Calls run in a fixed order: shared, Android, iOS, AdMob. If any group field is null, a
	/// NullReferenceException stops the groups after it from being called.
	/// </summary>
	public void DeployToPlayer() {
		shared.DeployToPlayer();
		android.DeployToPlayer();
		ios.DeployToPlayer();
		adMob.DeployToPlayer();
	}
}
