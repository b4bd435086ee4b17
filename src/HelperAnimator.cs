/*
 * DoThrow forwards to the HelperControl singleton, which spawns one projectile.
 */
using UnityEngine;


public class HelperAnimator : MonoBehaviour
{

	void OnInitOver()
	{

	}

	void DoThrow()
	{
		HelperControl.Instance.HelperOnAttack ();
	}

	void OnDeadOver()
	{

	}
}
