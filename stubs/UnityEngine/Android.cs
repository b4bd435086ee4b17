// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass) and the two Java classes the game
// reaches through it: the Unity activity and the billing SDK. Java class names resolve to small C# classes
// below, whose members are found by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

		static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>
		{
			{ "com.unity3d.player.UnityPlayer", typeof(UnityPlayer) },
			{ "com.dorteza.PaymentSdkV2.PaymentJoy", typeof(PaymentJoy) },
		};

		readonly Type type;
		readonly object instance;

		/// <summary>A new Java object of that class; a class itself (AndroidJavaClass) has no instance.</summary>
		public AndroidJavaObject(string className, params object[] args)
		{
			type = classes[className];
			if (!(this is AndroidJavaClass))
				instance = Activator.CreateInstance(type, args);
		}

		AndroidJavaObject(object instance)
		{
			this.instance = instance;
			type = instance.GetType();
		}

		object Invoke(string methodName, object[] args)
		{
			return type.GetMethod(methodName, All).Invoke(instance, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return (ReturnType)Invoke(methodName, args);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Invoke(methodName, args);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			return (ReturnType)Invoke(methodName, args);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return (FieldType)type.GetField(fieldName, All).GetValue(null);
		}

		public void Dispose()
		{
		}

		/// <summary>com.unity3d.player.UnityPlayer.</summary>
		class UnityPlayer
		{
			static readonly AndroidJavaObject currentActivity = new AndroidJavaObject(new Activity());
		}

		/// <summary>The game's activity.</summary>
		class Activity
		{
			string GetLogSwitch() { return "0"; }
			int getApkVersionCode() { return 1; }
			int toggleMobileData() { return 1; }
		}

		/// <summary>
		/// com.dorteza.PaymentSdkV2.PaymentJoy, the billing SDK, on a device with no operator SIM, no extra games and
		/// no special user. It never takes a payment: every charge is answered as failed.
		/// </summary>
		class PaymentJoy
		{
			static string handleName;

			static void Log(string call) { Debug.Log("PaymentJoy." + call); }

			static void setHandleName(string name) { handleName = name; }

			/// <summary>Answers "2" (failed) to handleResult on the handle object, as UnitySendMessage does.</summary>
			static void doCharge(int id)
			{
				Log("doCharge(" + id + "): not paid");
				if (handleName != null)
					GameObject.Find(handleName)?.SendMessage("handleResult", "2");
			}

			static int getResult(int id) { return 2; }
			static void onCreate(AndroidJavaObject activity) { Log("onCreate"); }
			static void initSdk(AndroidJavaObject activity) { Log("initSdk"); }
			static void pause(AndroidJavaObject activity) { Log("pause"); }
			static void exitGame(AndroidJavaObject activity) { Log("exitGame"); }
			static void startMoreGame(AndroidJavaObject activity) { Log("startMoreGame"); }
			static void interstitialAd() { Log("interstitialAd"); }
			static bool IsHaveInternet(AndroidJavaObject activity) { return true; }
			static bool isCT() { return false; }
			static bool isCMuser() { return false; }
			static bool haveMoreGame() { return false; }
			static string gethelpstr() { return string.Empty; }
			static string getaboutstr() { return string.Empty; }
			static bool isMusicon() { return true; }
			static bool getBwc() { return false; }
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
