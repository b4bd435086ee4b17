/*
 * Wraps a native Android payment class through AndroidJavaClass static calls behind a lazily
 * created singleton, and defines the PaymentResultCode values that PaymentManager compares
 * against. On Android, PaymentSDKOnCreat or InitPaymentSDK must run first, since each creates
 * mJavaPayClass and the other calls go through it. Off Android, most methods skip the native call
 * and return a fixed value. startPayment returns nothing; results reach PaymentManager through
 * JavaInterface.handleResult or the private callbacks here.
 */
using UnityEngine;
using System;

public class PaymentResultCode
{
	/// <summary>
	/// Codes passed to PaymentManager.onPaymentResult. Only PAYMENT_SUCCESS takes the reward path;
	/// any other value is treated as a failure.
	/// </summary>
	public const int PAYMENT_SUCCESS = 1;
	public const int PAYMENT_FAILED  =2;
	public const int PAYMENT_NORESULT  =-1;
}

public  class PaymentSDK 
{
	AndroidJavaClass mJavaPayClass;

	/// <summary>
	/// isCreated and isInit guard the two setup calls separately, so each runs at most once.
	/// </summary>
	bool isCreated = false;

	bool isInit = false;

	#region > --------单例调用---------
	private static PaymentSDK mInstance = null;
	public static PaymentSDK getInstance()
	{
		if (mInstance == null)
		{
			mInstance = new PaymentSDK();
		}
		return mInstance;
	}
	#endregion
	public void PaymentSDKOnCreat(){

		if(isCreated)
			return;
		isCreated = true;
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			mJavaPayClass = new AndroidJavaClass("com.dorteza.PaymentSdkV2.PaymentJoy");
			// The current activity comes from Unity's UnityPlayer class, and the using blocks
			// release both Java references once the call returns.
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
				using(AndroidJavaObject joUnityPlayer = jc.GetStatic<AndroidJavaObject>("currentActivity")){			
					mJavaPayClass.CallStatic("onCreate",  joUnityPlayer);
				}
			}
		}
	}
	public void InitPaymentSDK()
	{
		if (isInit)
		{
			WDebug.WLog("PaymentSDK___init already");
			return;
		}
		isInit = true;
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			// Creates mJavaPayClass again even when PaymentSDKOnCreat has already made it, then
			// passes the activity to initSdk.
			mJavaPayClass = new AndroidJavaClass("com.dorteza.PaymentSdkV2.PaymentJoy");
			WDebug.WLog("InitPaymentSDK_Start");
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				WDebug.WLog("InitPaymentSDK_Success");
				using (AndroidJavaObject joUnityPlayer = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					mJavaPayClass.CallStatic("initSdk",joUnityPlayer);
					WDebug.WLog("SDK初始化打开");
				}
			}
		}
	}


	/// <summary>
	/// Queries connectivity through the payment class, passing the activity; on other platforms it
	/// reports true.
	/// </summary>
	public bool isHaveInternet
	{
		get{
			if (UnityEngine.Application.platform == RuntimePlatform.Android) {
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){      
					using(AndroidJavaObject joUnityPlayer = jc.GetStatic<AndroidJavaObject>("currentActivity")){
						return mJavaPayClass.CallStatic<bool>("IsHaveInternet", joUnityPlayer);
					}
				}
			} else {
				return true;	
			}
		}
	}

	public bool IsDianXin()
	{
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			return mJavaPayClass.CallStatic<bool>("isCT");
		} else {
			return false;	
		}

	}
	public bool IsYiDong()
	{
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			return mJavaPayClass.CallStatic<bool>("isCMuser");
		} else {
			return false;	
		}

	}

	public void onPause()
	{
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
				using(AndroidJavaObject joUnityPlayer = jc.GetStatic<AndroidJavaObject>("currentActivity")){			
					mJavaPayClass.CallStatic("pause", joUnityPlayer);
				}
			}
		}
	}


	public void startPayment(ChargeID _chargeIndex)
	{
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			// Sends the charge id as its integer value. Nothing is returned here, and the outcome
			// arrives later through the registered handler.
			mJavaPayClass.CallStatic("doCharge", (int)_chargeIndex);
		}
	}

	/// <summary>
	/// Maps a success report to PAYMENT_SUCCESS, ignoring its arguments.
	/// </summary>
	private void succeccCallBack(bool result, int chargeId, string productIdentifier)
	{
		ZPStudio.TSingleton<PaymentManager>.Instance.onPaymentResult(PaymentResultCode.PAYMENT_SUCCESS);
	}

	/// <summary>
	/// Maps a failure report to PAYMENT_FAILED, ignoring the message.
	/// </summary>
	private void failCallBack(String obj)
	{
		ZPStudio.TSingleton<PaymentManager>.Instance.onPaymentResult(PaymentResultCode.PAYMENT_FAILED);
	}

	public int getResult(ChargeID chargeIndex)
	{
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			return mJavaPayClass.CallStatic<int>("getResult",(int)chargeIndex);
		} else {
			return 1;	
		}

	}

	public void   exitGame()
	{
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
				using(AndroidJavaObject joUnityPlayer = jc.GetStatic<AndroidJavaObject>("currentActivity")){			
					mJavaPayClass.CallStatic("exitGame", joUnityPlayer);
				}
			}
		}
	}

	public bool haveMoreGame()
	{
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			return mJavaPayClass.CallStatic<bool>("haveMoreGame");
		} else {
			return false;	
		}
	}

	public void    startMoreGame()
	{
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
				using(AndroidJavaObject joUnityPlayer = jc.GetStatic<AndroidJavaObject>("currentActivity")){			
					mJavaPayClass.CallStatic("startMoreGame", joUnityPlayer);
				}
			}
		}
	}

	public string getHelpStr()
	{
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			return mJavaPayClass.CallStatic<string>("gethelpstr");
		} else {
			return string.Empty;	
		}

	}

	public string getAboutStr()
	{
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			return mJavaPayClass.CallStatic<string>("getaboutstr");
		} else {
			return string.Empty;	
		}

	}
	/// <summary>
	/// Off Android, music is reported on, the more-game query reports false, and the help and about
	/// texts are empty.
	/// </summary>
	public bool   isMusic()
	{
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			return mJavaPayClass.CallStatic<bool>("isMusicon");
		} else {
			return true;	
		}

	}

	/// <summary>
	/// The version code here and the mobile-data toggle below are called on the activity object
	/// itself, not on the payment class.
	/// </summary>
	public int    getVersionCode()
	{
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
				using(AndroidJavaObject joUnityPlayer = jc.GetStatic<AndroidJavaObject>("currentActivity")){			
					return joUnityPlayer.Call<int>("getApkVersionCode");
				}
			}
		} else {
			return 1;	
		}
	}

	public int openInternet()
	{
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
				using(AndroidJavaObject joUnityPlayer = jc.GetStatic<AndroidJavaObject>("currentActivity")){			
					return joUnityPlayer.Call<int>("toggleMobileData");
				}
			}
		} else {
			return 1;	
		}
	}

	public void interstitialAd(){
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
				using(AndroidJavaObject joUnityPlayer = jc.GetStatic<AndroidJavaObject>("currentActivity")){			
					mJavaPayClass.CallStatic("interstitialAd");
				}
			}
		}
	}

	/// <summary>
	/// Registers the name of the receiving GameObject. JavaInterface passes its own name in Awake
	/// after PaymentSDKOnCreat, so the class exists by then.
	/// </summary>
	public void setHandleName(string name){
		if (UnityEngine.Application.platform == RuntimePlatform.Android) {
			mJavaPayClass.CallStatic ("setHandleName", name);
		}
	}

	/// <summary>
	/// Determines whether this instance is special user.
	/// </summary>
	/// <returns><c>true</c> if this instance is special user; otherwise, <c>false</c>.</returns>
	public bool IsSpecialUser ()
	{
		// Checks mJavaPayClass rather than the platform, so it returns true whenever no setup call
		// has created the class, including every run off Android.
		if(mJavaPayClass != null){
			return mJavaPayClass.CallStatic<bool>("getBwc");
		}else{
			return true;	
		}
	}
}
