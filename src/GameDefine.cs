/*
 * Static global purchase settings: payment method and price for continuing after death and for
 * locking, plus flags for showing gifts and pay counts.
 */
using DG.Tweening;
using UnityEngine;
public static class GameDefine
{
	public static PayMethod DeadContinue;  //死亡后选择继续游戏的继续按钮购买方式
	public static PayMethod lockPan = PayMethod.Diamond;  //锁定道具的购买方式
	public static int DeadCost;  //死亡后选择继续游戏的继续按钮购买价格

	public static int LockCost = 10;  //锁定武器的购买价格

	public static bool isShowGift;
	public static ShowPayCountType isShowPayCount;
	public static int showBtnCount;

}
