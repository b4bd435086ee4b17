/*
 * Lazily created singleton whose InitSDK fetches the current Android activity from UnityPlayer,
 * calls its GetLogSwitch method and trims the returned string.
 */
using UnityEngine;
using System;


public class UnityActivity
{
	#region > --------单例调用---------
	private static UnityActivity mInstance = null;
	public static UnityActivity Instance
	{
		get
		{
			if (mInstance==null)
			{
				mInstance = new UnityActivity();
			}
			return mInstance;
		}
	}
	#endregion

	AndroidJavaObject   jo;

	public void InitSDK(){
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {			
			using (jo = jc.GetStatic<AndroidJavaObject> ("currentActivity") ) {		
				string switchStr = jo.Call<string>("GetLogSwitch").Trim();
			}
		}		
	}
}
