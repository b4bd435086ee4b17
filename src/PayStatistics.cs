/*
 * Keeps lifetime and per-day spending in PlayerPrefs, and saveCost adds to both after each
 * successful payment.
 */
using UnityEngine;
using System;
using ZPStudio;

public class PayStatistics
{
	private static PayStatistics instance = null;

	public static PayStatistics Instance{
		get{
			if(instance == null){
				instance = new PayStatistics();
			}
			return instance;
		}
	}

	public bool checkLimit(){
		return TotalPrice >= PayConfig.limitPrice;

	}

	public void saveCost(ChargeID chargeId){

		PayCost cost = ConfigManager.Instance.GetPayConfig (chargeId);
		if (cost == null) {
			WDebug.WLogError ("Get Charge Config error. chargeId = {0}", (int)chargeId);
			return;		
		}

		int yuan = cost.GetYuan ();
		TotalPrice += yuan;

		// DailyPay_Total stores the day of month of the last purchase. On a different day,
		// DailyPay restarts at this purchase, so a 6-yuan buy following a 4-yuan buy the day
		// before leaves 6.
		int refreshDay = PlayerPrefs.GetInt ("DailyPay_Total", 0);
		if (refreshDay != DateTime.Now.Day){
			PlayerPrefs.SetInt("DailyPay_Total", DateTime.Now.Day);
			DailyPay = yuan;
		}else{
			DailyPay += yuan;
		}
	}

	public int TotalPrice{
		get{
			return PlayerPrefs.GetInt ("totalPay", 0);
		}
		set{			
			PlayerPrefs.SetInt ("totalPay", value);
		}
	}

	public int DailyPay{
		get{
			return PlayerPrefs.GetInt ("DailyPay", 0);
		}
		set{
			PlayerPrefs.SetInt ("DailyPay", value);
		}
	}
}
