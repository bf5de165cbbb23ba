using UnityEngine;

/// <summary>
/// Sound effects. Nothing is played here: the last clip asked for is kept, unless the sound is muted.
/// </summary>
public class SoundManager : MonoBehaviour
{
	#region Public Singleton
	protected static SoundManager s_Instance = null;
	public static SoundManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an SoundManager object. \n You have to have exactly one SoundManager in the scene.");
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion
	
	public AudioClip lastClip;
	
	public void PlayAudioClip(AudioClip clip, Vector3 pos, float volume)
	{
		if (PlayerProfile.MuteSound)
			return;
		
		lastClip = clip;
	}
	
	/// <summary>
	/// The setting is kept in the profile.
	/// </summary>
	public void MuteSound(bool bMute)
	{
		PlayerProfile.MuteSound = bMute;
	}
}
