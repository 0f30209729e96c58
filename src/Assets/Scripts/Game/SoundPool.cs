/*
 * Plays sound effects and looping background music, loaded by name from the Sound resources
 * folder. getSource lazily creates one AudioSource for effects and one for music and keeps each in
 * a static field. A new BGM replaces the old one, while effects are layered as one-shots.
 */
using UnityEngine;

public static class SoundPool
{
	private const string SOUND_DIRECTORY = "Sound/";
	private static AudioSource mSESource;
	private static AudioSource mBGMSource;

	public static void PlaySE(string iID)
	{
		getSource(ref mSESource).PlayOneShot(Resources.Load(SOUND_DIRECTORY + iID) as AudioClip);
	}

	public static void PlayBGM(string iID)
	{
		AudioSource source = getSource(ref mBGMSource);
		source.clip = Resources.Load(SOUND_DIRECTORY + iID) as AudioClip;
		source.loop = true;
		source.Play();
	}

	public static string GetCurrentBGMID()
	{
		return (mBGMSource != null && mBGMSource.isPlaying) ? mBGMSource.clip.name : null;
	}

	private static AudioSource getSource(ref AudioSource iSource)
	{
		if (iSource == null)
		{
			iSource = new GameObject("SoundPool").AddComponent<AudioSource>();
		}
		return iSource;
	}
}
