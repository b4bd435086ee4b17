/*
 * On every enable, disables the main camera and turns off the vignet and bloom behaviours, which
 * must be assigned in the Inspector.
 */
using ZP.DB;
using DG.Tweening;
using UnityEngine;
using ZPStudio;


public class WinCamera : MonoBehaviour
{
	public static WinCamera self;
	public MonoBehaviour vignet;
	public MonoBehaviour bloom;
	void Awake()
	{
	    // Each instance's Awake overwrites self.
	    self = this;
    }

	private void OnEnable()
	{
        Camera.main.enabled = false;
        HandleCameraAction();
	}

	private void OnDisable()
	{ }

	private void HandleCameraAction()
	{
		vignet.enabled = false;
		bloom.enabled = false;
	}
}
