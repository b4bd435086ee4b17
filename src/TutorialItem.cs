/*
 * Keeps a tutorial marker over a world target in UI space every frame, so SetTarget must be called
 * before the first Update. With doPause set it freezes time on enable, and Close unfreezes time
 * and hides the marker.
 */
using UnityEngine;

public class TutorialItem : MonoBehaviour 
{
	private Transform target;
	public bool doPause;
	
	void OnEnable()
	{
		if(doPause == true)
		{
			Time.timeScale = 0;
		}
	}

	void Update () 
	{
		Vector3 p = Camera.main.WorldToScreenPoint(target.position);
		Vector3 v = UICamera.currentCamera.ScreenToWorldPoint(p);
		v.z = 0;
		transform.position = v;
	}
	
	public void SetTarget(Transform _t)
	{
		target = _t;
	}
	
	public void Close()
	{
		Time.timeScale = 1;
		
		gameObject.SetActive(false);
		
	}
}
