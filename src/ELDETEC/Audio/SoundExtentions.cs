/*
 * SoundVolume stores mute, bgm and se settings that Reset returns to full volume, unmuted;
 * IsFinished treats an AudioSource as finished only when stopped at time zero.
 */
using UnityEngine;

namespace ELDETEC.Audio
{
	[System.Serializable]
	public class SoundVolume
	{
		public bool mute;
		public float bgm = 1.0f;
		public float se = 1.0f;

		public SoundVolume()
		{
		}

		public void Reset()
		{
			bgm = 1.0f;
			se = 1.0f;
			mute = false;
		}
	}

	public static class SoundExtentions
	{
		// 再生が完了しているか?
		public static bool IsFinished(this AudioSource audio) { return (audio.time == 0.0f && !audio.isPlaying); }
	}
}
