using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A guide of one type. Enter shows the guides of a type; the last one entered is in demo while its
/// guideObj stays shown.
/// </summary>
public class GuideControl : MonoBehaviour
{
	public enum GuideType
	{
		DoubleJump
	}

	private static List<GuideControl> guides = new List<GuideControl>();
	private static GuideControl inDemo;

	public GuideType guideType;
	public GameObject guideObj;

	void Awake()
	{
		guides.Add(this);
	}

	void OnDestroy()
	{
		guides.Remove(this);
	}

	public static void Enter(GuideType type)
	{
		foreach (GuideControl guide in guides)
		{
			if (guide.guideType == type)
			{
				guide.guideObj.SetActive(true);
				inDemo = guide;
			}
		}
	}

	public static GuideControl GetInDemoControl()
	{
		return inDemo != null && inDemo.guideObj.activeSelf ? inDemo : null;
	}
}
