using UnityEngine;

/// <summary>
/// The background-music object: its AudioSource loops the menu or level music, which musicManager
/// stops for the boss warning and starts again after the boss. Not the same class as musicManager.
/// </summary>
public class MusicManager : MonoBehaviour
{
	public static MusicManager self;

	void Awake()
	{
		self = this;
	}

	void Start()
	{
		AudioSource bg = GetComponent<AudioSource>();
		bg.loop = true;
		bg.volume = GameRecordUtil.MusicVolumn;
		if (bg.volume > 0)
		{
			bg.Play();
		}
	}
}
