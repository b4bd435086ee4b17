/*
 * Registers this GameObject's name with PaymentSDK on Awake and keeps the object across scene
 * loads. handleResult parses the string it receives and passes the integer code to PaymentManager.
 */
using UnityEngine;

public class JavaInterface : MonoBehaviour
{
	public delegate void OnPaymentResult();

	void Awake()
	{
		DontDestroyOnLoad(gameObject);

		PaymentSDK.getInstance().PaymentSDKOnCreat();
		PaymentSDK.getInstance().setHandleName(gameObject.name);
	}

	public void handleResult(string result){
		WDebug.WLogError ("JavaInterface___result = {0}", result);
		int id = int.Parse (result);
		ZPStudio.TSingleton<PaymentManager>.Instance.onPaymentResult (id);
	}
		
}
