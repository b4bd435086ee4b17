using UnityEngine;

/// <summary>
/// Shows a short tip on its label and hides it showTime seconds later, counted in real time so
/// that a paused game still clears it.
/// </summary>
public class UITipsShow : MonoBehaviour
{
	public static UITipsShow self;

	public UILabel label;
	public float showTime = 2;
	private float hideTime;

	void Awake()
	{
		self = this;
	}

	void Update()
	{
		if (Time.realtimeSinceStartup >= hideTime)
		{
			label.gameObject.SetActive(false);
		}
	}

	public void showAlertTip(string text)
	{
		label.text = text;
		label.gameObject.SetActive(true);
		hideTime = Time.realtimeSinceStartup + showTime;
	}
}
