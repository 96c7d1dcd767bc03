/*
 * Lazily creates a single SoundManager GameObject and plays clips loaded from Resources/10_Sound,
 * caching one AudioSource per clip name. Names containing _View, and "bg", play at the environment
 * volume with Play. Other names play as one-shots at the effect volume. Both volumes are 0 or 1:
 * Awake reads them from PlayerPrefs, and the TurnOn/TurnOff methods change them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {
	
	private static SoundManager sManager;
	
	private static float s_Effect_Volume = 0;
	private static float s_Enviroment_SoundVolume;
	
	public Dictionary<string, AudioSource> mDicAudio = new Dictionary<string, AudioSource>();
	
	private AudioSource mPreBgSound;
	
	private float mSellItemTime;
	
	public static bool IsOnceMute_SellItem;
	
	private static SoundManager Instance
	{
		get {
			if ( sManager == null )
			{
				sManager = new GameObject("SoundManager").AddComponent<SoundManager>();
			}
			
			return sManager;
		}
	}
	
	void Update()
	{
		if (0f < mSellItemTime)
			mSellItemTime -= Time.deltaTime;
	}
	
	void Awake ()
	{
		// A stored 0 means on and maps to volume 1; any other value maps to 0.
		s_Effect_Volume 		=  PlayerPrefs.GetInt(PageOption.SOUND_EFFECT_KEY)==0? 1:0;
		s_Enviroment_SoundVolume=  PlayerPrefs.GetInt(PageOption.SOUND_ENVIR_KEY)==0? 1:0;
		AudioListener.volume = 1;
	}
	

	public static void Play ( string clipname, float wait_time = 0 )
	{
		Instance.play(clipname, wait_time);
	}
	
	public static void SoundPlay_ByName(string clipname)
	{
		Instance.play(clipname);
	}

	public void play ( string clipname )
	{
		bool one_play = false;
		
		AudioSource audio = null;
		
		mDicAudio.TryGetValue(clipname, out audio);
		
		if ( audio == null )
		{
			// Loaded before the volume checks below, so the source is cached even when playback is
			// then skipped.
			audio = LoadFromFile(clipname);
		}
		
		if(clipname.Contains("_View")) {
			if (0f == s_Enviroment_SoundVolume)
				return;
			
			one_play = false;
		}
		else if (clipname.Equals("bg")) {
			one_play = false;
		}
		else {
			if ( 0f == s_Effect_Volume )
				return;
			
			// Throttles sell_Item. IsOnceMute_SellItem swallows exactly one request. After a play,
			// further requests are ignored for 1.358 seconds, counted down in Update.
			if (clipname.Equals("sell_Item")) {
				if (IsOnceMute_SellItem) {
					IsOnceMute_SellItem = false;
					return;
				}
				
				if (0f < mSellItemTime)
					return;

				mSellItemTime = 1.358f;
			}
			
			one_play = true;
		}
		
		if ( audio != null )
		{
			if(one_play)
			{
				audio.volume = s_Effect_Volume;
				audio.PlayOneShot(audio.clip);
			}
			else
			{
				// A new environment clip stops the last stored one. bg is never stored, so later
				// _View clips do not stop it, while bg itself stops a stored _View clip.
				if (mPreBgSound != null)
				{
					mPreBgSound.Stop ();
				}	
				audio.volume = s_Enviroment_SoundVolume;
				audio.Play();
				if( !clipname.Equals("bg") )
				{
					mPreBgSound = audio;
				}
			}
		}
	}
	
	public AudioSource LoadFromFile ( string clipname )
	{
		AudioSource audio = null;
		AudioClip clip = Resources.Load("10_Sound/"+clipname) as AudioClip;
		
		if ( clip != null )
		{
			// Every clip gets its own AudioSource on the manager object. A failed load returns
			// null and caches nothing, so the load is tried again on the next request.
			audio = gameObject.AddComponent("AudioSource") as AudioSource;
			audio.clip = clip;
			audio.playOnAwake = false;
			audio.rolloffMode = AudioRolloffMode.Linear;
			
			// bg loop
			if ( clipname.Equals("bg") )
				audio.loop = true;

			mDicAudio.Add(clipname, audio);	
		}
		
		return audio;
	}
	
	/// <summary>
	/// Delays playback through a coroutine on the manager. A wait_time of 0 still defers the play
	/// until the coroutine resumes.
	/// </summary>
	public void play ( string clipname, float wait_time )
	{
		StartCoroutine(playWait(clipname, wait_time));
	}
	
	IEnumerator playWait ( string clipname, float wait_time )
	{
		yield return new WaitForSeconds(wait_time);
		play(clipname);
	}

	public static void TurnOff_EffectSound()
	{
		s_Effect_Volume = 0f;
	}
	
	public static void TurnOn_EffectSound()
	{
		s_Effect_Volume = 1f;
	}

	/// <summary>
	/// Stops only the last stored _View clip; a playing bg source keeps running.
	/// </summary>
	public static void Turnoff_EnviromentSound()
	{
		if(Instance.mPreBgSound != null)
		{
			Instance.mPreBgSound.Stop();
		}
		
		s_Enviroment_SoundVolume = 0f;
	}
	
	public static void TurnOn_EnviromentSound()
	{
		s_Enviroment_SoundVolume = 1f;
	}
	
	public static void Stop(string clipname)
	{
		Instance.stop(clipname);
	}

	public void stop ( string clipname )
	{
		AudioSource audio = null;
		mDicAudio.TryGetValue(clipname, out audio);
		if ( audio != null )
		{
			audio.Stop();
		}
	}
	
	/// <summary>
	/// Does nothing once bg has been loaded. Otherwise it plays bg when the environment setting is
	/// 0 and stops it when the setting is 1.
	/// </summary>
	public static void Bgm()
	{
		if ( Instance.mDicAudio.ContainsKey("bg") )
		{
			return;
		}
		
		if( PlayerPrefs.GetInt(PageOption.SOUND_ENVIR_KEY)==0)
		{
			SoundManager.SoundPlay_ByName("bg");
		}
		else if(PlayerPrefs.GetInt(PageOption.SOUND_ENVIR_KEY)==1)
		{
			SoundManager.Stop("bg");
		}
	}
}
