using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows its tutorial marker, pointing at target, when the player enters the trigger.
/// </summary>
public class TutorialTrigger : MonoBehaviour
{
	private static List<TutorialItem> shownItems = new List<TutorialItem>();

	public TutorialItem item;
	public Transform target;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == Layer.playerIndex)
		{
			item.SetTarget(target);
			item.gameObject.SetActive(true);
			shownItems.Add(item);
		}
	}

	/// <summary>Closes every marker that triggers have shown and that still exists.</summary>
	public static void RemoveAll()
	{
		foreach (TutorialItem shown in shownItems)
		{
			if (shown != null)
			{
				shown.Close();
			}
		}
		shownItems.Clear();
	}
}
