using UnityEngine;

namespace ZP.JYYBF
{
	public static class AudioSourceExtension
	{
		/// <summary>
		/// Plays the clip once on this source, over whatever it is playing.
		/// </summary>
		public static void PlayEffect(this AudioSource source, AudioClip clip)
		{
			source.PlayOneShot(clip);
		}
	}
}
