using UnityEngine;


using GoogleMobileAds.Api;

using ChartboostSDK;

using UnityEngine.Advertisements;	

public class TsAdsManager : MonoBehaviour
{	

	[Header("Google Ad Id's")]
	public string PSBannerID = string.Empty;
	[Space(8)]	
	public string PSInterstitialID = string.Empty;
	[Space(8)]	
	public string PSUnityID = string.Empty;
	[Space(20)]	
	public string GooglePackage = string.Empty;


	[Header("Apple Ad Id's")]
	[Space(8)]	
	public string APBannerID = string.Empty;
	[Space(8)]	
	public string APInterstitialID = string.Empty;
	[Space(8)]	
	public string APUnityID = string.Empty;
	[Space(8)]	
	public string AppleURL = string.Empty;
	
	
	[Space(20)]	
	public AMPosition BannerPosition;
	[Space(20)]	
	public AccountName GameAccount;
	[Space(20)]	
	public GameType GameGenre;	
	
	public bool IOSBannerTest;
	

	private static string AMInterstitialLoc = null;
	private static string AndroidUnityIDLoc = null;
	private static string IOSUnityIDLoc = null;
	private static string AppleUrlLoc = null;
	private static string BannerPosLoc = null;
	private static string GooglePackageLoc = null;
	private static string AccountNameLoc = null;
	private static string GameGenreLoc = null;
	private static bool BannerTestLoc = false;
	
	public static bool FirstTimeFlag;	
	public static BannerView banner;
	public static InterstitialAd interstitial;
	
	private static string AMBannerLoc = null;
	
	void Start()
	{
		
		if (!FirstTimeFlag) 
		{
			FirstTimeFlag= true;
			BannerPosLoc = BannerPosition.ToString();
			AccountNameLoc=GameAccount.ToString();
			GameGenreLoc = GameGenre.ToString();
		#if UNITY_IOS
		AMBannerLoc = APBannerID;
		AMInterstitialLoc = APInterstitialID;
		#else
		AMBannerLoc = PSBannerID;
		AMInterstitialLoc = PSInterstitialID;
		#endif
		AndroidUnityIDLoc = PSUnityID;
		IOSUnityIDLoc = APUnityID;
		AppleUrlLoc = AppleURL;
		GooglePackageLoc = GooglePackage;
		InitializeAdmobBanner();
		InitializeAdmobInterstitial();
		InitializeUnityAds();	
		InitializeChartboost();
		}
	}
	
	
	private static void InitializeAdmobBanner()
	{
		if(BannerPosLoc.Equals("Top"))
		{
			banner = new BannerView (AMBannerLoc, AdSize.SmartBanner, AdPosition.Top);
		}
		else
		{
			banner = new BannerView (AMBannerLoc, AdSize.SmartBanner, AdPosition.Bottom);
		}
		banner.LoadAd(createAdRequest());
		banner.Show();
	}

	public static void InitializeAdmobInterstitial()
	{
		interstitial = new InterstitialAd(AMInterstitialLoc);
		interstitial.LoadAd(createAdRequest());
	}

	public static void ShowAdmobInterstitial()
	{
		interstitial.Show();
	}
	
	
	private static AdRequest createAdRequest()
	{
		if(GameGenreLoc.Equals("Game2D"))
		{
			return new AdRequest.Builder().TagForChildDirectedTreatment(true).Build();
		}
		else if(GameGenreLoc.Equals("Game3D"))
		{
			return new AdRequest.Builder().Build();
		}
		else
		{
			return new AdRequest.Builder().Build();
		}
	}

	public static void VisibleAdmob()
	{
		banner.Show();
	}
	
	public static void HideAdmob()
	{
		banner.Hide();
	}
	
	public void InitializeUnityAds()
	{
		string appId = null;
		#if UNITY_ANDROID
		appId = AndroidUnityIDLoc;
		#elif UNITY_IOS
		appId = IOSUnityIDLoc;
		#endif
		
		if (Advertisement.isSupported) 
		{
			Advertisement.Initialize (appId);
		} 
	}

	public static void ShowUnityAd()
	{			
		if (Advertisement.IsReady())
		{
			Advertisement.Show ();
		}
		else
		{
			ShowAdmobInterstitial();
		}
	}
	
	private void InitializeChartboost()
	{
		Chartboost.cacheInterstitial (CBLocation.Default);
	}


	public static void ShowChartboost()
	{
		Chartboost.showInterstitial(CBLocation.Default);
	}

	public static void RateUs()
	{
		if (!GameManager.Instance.b_ExitDialogEnable)
		{
			#if UNITY_IOS
			Application.OpenURL (AppleUrlLoc);
			#else
			Application.OpenURL ("market://details?id=" + GooglePackageLoc);
			#endif
		}
	}

	public static void LoadMoreFun()
	{
		if (!GameManager.Instance.b_ExitDialogEnable)
		{
			if (AccountNameLoc.Equals ("JalvaNex")) {
				Application.OpenURL ("market://search?q=pub:Example Publisher A");
			} else if (AccountNameLoc.Equals ("GarleTec")) {
				Application.OpenURL ("market://search?q=pub:Example Publisher B");
			} else if (AccountNameLoc.Equals ("BrameFen")) {
				Application.OpenURL ("market://search?q=pub:Example Publisher C");
			} else if (AccountNameLoc.Equals ("TalriZa")) {
				Application.OpenURL ("market://search?q=pub:Example Publisher D");		
			} else if (AccountNameLoc.Equals ("BrataLio")) {
				Application.OpenURL ("market://search?q=pub:Example Publisher E");		
			} else if (AccountNameLoc.Equals ("SelvaLin")) {
				Application.OpenURL ("market://search?q=pub:Example Publisher F");		
			} else if (AccountNameLoc.Equals ("RenbeBex")) {
				Application.OpenURL ("market://search?q=pub:Example Publisher G");		
			}
		}
	}
}
