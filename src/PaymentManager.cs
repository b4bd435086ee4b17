/*
 * Runs one payment at a time. StartPayment pauses the game by zeroing Time.timeScale and records
 * the charge and callbacks. onPaymentResult restores the saved scale, and on success dispatches to
 * PaymentHandle, logging and PayStatistics. It then accepts a new payment.
 */
using UnityEngine;
using ZPStudio;
using UnityEngine.Events;

public class PaymentManager : TSingleton<PaymentManager>{

	public delegate void PaymentCallback (ChargeID id, bool isSuccess, object data);

	private ChargeID mCurChargeId = ChargeID.None;
	
	private bool isWaitingForResult = false;

	float timeScale;

	PaymentCallback mCallBack;

	object mData;

	UnityAction successCallBack;

	public void StartPayment(ChargeID chargeId, PaymentCallback call = null, object data = null, UnityAction successCall = null){
		// A request made while another is still waiting for its result is dropped without notice.
		if (isWaitingForResult)
			return;		
		isWaitingForResult =true;
		timeScale = Time.timeScale;
		Time.timeScale = 0;
		mCurChargeId = chargeId;
		mCallBack = call;
		mData = data;
		successCallBack = successCall;
		// In the Windows editor, the result is reported as a success at once, inside this call.
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			onPaymentResult (PaymentResultCode.PAYMENT_SUCCESS);
		} else {
			WDebug.WLog ("计费点购买");
			PaymentSDK.getInstance ().startPayment (chargeId);
		}
	}

	public void onPaymentResult(int result){
		WDebug.WLog ("Pay___onPaymentResult, result = {0}", result);		
		Time.timeScale = timeScale;

		if (result == PaymentResultCode.PAYMENT_SUCCESS) {
			WDebug.WLog ("计费成功");
			PaymentHandle.OnPaymentSuccess(mCurChargeId, successCallBack);
			LogSender.Instance.sendPaymentLog(mCurChargeId);
			PayStatistics.Instance.saveCost(mCurChargeId);
			// mCallBack is reached only on success, so the bool it receives is always true.
			if(mCallBack != null)
				mCallBack(mCurChargeId, PaymentResultCode.PAYMENT_SUCCESS == result, mData);			
		} else {
			WDebug.WLog ("计费失败");
			PaymentHandle.OnPaymentFailed(mCurChargeId);
		} 
		isWaitingForResult = false;
	}
}
