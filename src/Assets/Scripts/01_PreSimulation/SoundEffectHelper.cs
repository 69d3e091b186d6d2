using UnityEngine;
 

///<summary>
/// Plays Sound with given object.
/// </summary>
public class SoundEffectHelper : MonoBehaviour
{
	
	/// <summary>
	/// Static instance of SoundEffectsHelper which allows it to be accessed by any other script.
	/// </summary>
	public static SoundEffectHelper Instance;
	/// <summary>
	/// The stage completion sound.
	/// </summary>
	public AudioClip StageCompletion;
	/// <summary>
	/// The tool completion sound.
	/// </summary>
	public AudioClip ToolSound;
	/// <summary>
	/// The tool pick sound.
	/// </summary>
	public AudioClip ToolPickSound;

	public AudioClip ScrewSound;
	public AudioClip TraySound;

	public AudioClip XrayAnimSound;

	/// <summary>
	/// Registers the first instance only. Any later one logs an error, and Instance keeps pointing
	/// at the first.
	/// </summary>
	void Awake ()
	{
		// Register the singleton
		if (Instance != null)
		{
			Debug.LogError("Multiple instances of SoundEffectsHelper!");
		}
		else
		{
			Instance = this;
		}
	}

	/// <summary>
	/// Plays the tool sound.
	/// </summary>
	public void ToolCompletionSound()
	{
		MakeSound(ToolSound);
	}
	/// <summary>
	/// Plays the stage completion sound.
	/// </summary>
	public void StageCompletionSound()
	{
		MakeSound(StageCompletion);
	}

	/// <summary>
	/// tool picker sound.
	/// </summary>
	public void ToolPickerSound()
	{
		MakeSound(ToolPickSound);
	}


	/// <summary>
	/// Screw placing sound.
	/// </summary>
	public void ScrewPlacingSound()
	{
		MakeSound(ScrewSound);
	}

	/// <summary>
	/// Plays the tray sound.
	/// </summary>
	public void PlayTraySound()
	{
		MakeSound(TraySound);
	}

	public void PlayXraySound()
	{
		MakeSound(XrayAnimSound);
	}

	/// <summary>
	/// play the sound clip.
	/// </summary>
	/// <param name="originalClip">Original clip.</param>
	private void MakeSound(AudioClip originalClip)
	{
		// All sounds share this object's AudioSource, so each call replaces the clip and cuts off
		// whatever was still playing.
		gameObject.GetComponent<AudioSource>().clip=originalClip;
		gameObject.GetComponent<AudioSource>().Play ();
	}
}
