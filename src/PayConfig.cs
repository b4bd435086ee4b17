/*
 * Holds the price threshold that checkLimit compares against; setFreeVersion sets it to zero.
 */
using UnityEngine;

public class PayConfig{

	public static int limitPrice = 30;

	public static void setFreeVersion(){
		limitPrice = 0;
	}

	public PayConfig ()
	{
	}
}
