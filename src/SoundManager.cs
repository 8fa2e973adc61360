/*
 * Plays background music, one-shot effects and looping effects through three AudioSources,
 * following the player's music, sound and vibration settings in PlayerDatas. Effects are looked up
 * in a dictionary built at Awake from the inspector's SoundList, keyed by parsing each entry's Key
 * as a Sounds value. Music is loaded by enum name from Resources under bgm/, and iTween fades it
 * out and back in, reporting the volume through OnBGMFade. The last requested track is remembered
 * so that turning music back on in settings replays it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class SoundPackage
{
	// Fields
	public string Key;
	public AudioClip Sound;
	public float Volume = 1;
}

[System.Serializable]
public class MusicPackage
{
	// Fields
	public string Key;
	public string Music;
	public float Volume = 1;
}

public class SoundManager : MonoBehaviour
{
	public GUIStyle Back;
	
	public AudioSource BGMPlayer;
	
	public AudioClip BGMClip;
	
	public AudioSource SEPlayer;
	
	public AudioSource LoopSEPlayer;
	
	public SoundPackage[] SoundList;
	
	public MusicPackage[] MusicList;
	
	public Dictionary<Sounds, SoundPackage> mSoundList;
	
	public Dictionary<Musics, MusicPackage> mMusicsList;
	
	public Musics LastMusic;
	
	public float mVibeTime;
	
	void Awake ()
	{
		mSoundList = new Dictionary<Sounds, SoundPackage>();
		foreach(var pack in SoundList){
			try{
				// An unparsable or duplicate key throws inside the try, so the key is logged and
				// that entry is skipped.
				mSoundList.Add((Sounds)System.Enum.Parse(typeof(Sounds),pack.Key) , pack);
			}catch{
				Debug.LogError(pack.Key);
			}
		}
		
		NotificationCenter.Instance.AddObserver (this, OnSettingChanged, "SETTING_UPDATED");
	}
	
	private void OnSettingChanged (object nothing)
	{
		if(PlayerDatas.Instance.isEnableMusic){
			PlayBGM(LastMusic);
		}else{
			StopBGM();
		}
	}
	
	
	void Start ()
	{
	
	}
	
	public void Vibrate ()
	{
		// Allows at most one vibration per 0.3 s: calls at 1.0 s and 1.2 s vibrate only once.
		if (PlayerDatas.Instance.IsEnableVibration && Time.time - mVibeTime > 0.3f) {
			Handheld.Vibrate ();
			mVibeTime = Time.time;
		}
	}
	
	public void PlayBGM (Musics clipIndex, bool loop, float fade)
	{
		// Asking for the track already playing doesn't restart it; one fading out or faded out by
		// StopBGM(fadeTime) plays on at full volume.
		if(BGMPlayer.isPlaying && BGMPlayer.clip.name == clipIndex.ToString () ){
			iTween.Stop(gameObject);
			BGMPlayer.volume = 1.0f;
			return;
		}
		
		// Stored even when music is off, so OnSettingChanged can start this track once music is
		// turned on.
		this.LastMusic = clipIndex;
		if(!PlayerDatas.Instance.IsEnableMusic){
			return;
		}
		StartCoroutine(PlayBGMCoroutine(clipIndex,loop,fade));
	}
	
	IEnumerator PlayBGMCoroutine (Musics clipIndex, bool loop, float fade)
	{
		BGMPlayer.volume = 1.0f;
		// The fade time is split into halves: a fade of 2 gives 1 s down to silence, then the
		// switch, then 1 s back up.
		if(fade != 0){
			iTween.ValueTo(gameObject, iTween.Hash("from", 1,"to", 0 , 
				"onupdate", "OnBGMFade",
				"easetype", iTween.EaseType.linear,
				"time", fade/2));
			yield return new WaitForSeconds(fade/2);
		}
		BGMPlayer.Stop();
		// The previous clip is unloaded before the next track is loaded from Resources.
		if(BGMClip != null){
			Resources.UnloadAsset(BGMClip);
		}
		BGMClip = (AudioClip)Resources.Load("bgm/" + clipIndex.ToString ());
		BGMPlayer.clip =  BGMClip;
		BGMPlayer.Play();
		if(fade != 0){
			iTween.ValueTo(gameObject, iTween.Hash("from", 0,"to", 1 , 
				"onupdate", "OnBGMFade",
				"easetype", iTween.EaseType.linear,
				"time", fade/2));	
		}
	}
	
	/// <summary>
	/// iTween calls this by name through onupdate, so renaming it breaks every music fade without
	/// an error.
	/// </summary>
	public void OnBGMFade (float v)
	{
		BGMPlayer.volume = v;
	}
	
	public void StopBGM (float fadeTime)
	{
		// Fades volume to 0 without stopping playback; the next PlayBGM sets volume back to 1, also
		// for the same track.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1,"to", 0 , 
			"onupdate", "OnBGMFade",
			"easetype", iTween.EaseType.linear,
			"time", fadeTime));
	}
	
	public void PlayBGM (Musics clipIndex)
	{
		PlayBGM (clipIndex, true, 0);
	}
	
	public void PlayBGM (string clipIndex, float fade)
	{
		// An unknown name makes Enum.Parse throw here, unlike PlaySE(string), which swallows the
		// error.
		PlayBGM((Musics)System.Enum.Parse(typeof(Musics), clipIndex) , true, fade);
	}
	
	public void PlayBGM (Musics clipIndex, float fade)
	{
		PlayBGM(clipIndex, true , fade);
	}
	
	public void StopBGM ()
	{
		this.BGMPlayer.Stop ();
	}
	
	public void StopSE ()
	{
		this.SEPlayer.Stop ();
	}
	
	public void PlaySE (string index)
	{
		PlaySE (index, 1.0f);
	}
	
	public void PlaySE (string index, float pitch)
	{
		// Null or empty names are ignored, and any exception from parsing or playing is swallowed
		// without a message.
		if (!string.IsNullOrEmpty (index)) {
			try {
				PlaySE ((Sounds)System.Enum.Parse (typeof(Sounds), index), pitch);
			} catch {
			}
		}
	}
	
	public void PlaySE (Sounds index)
	{
		PlaySE (index, 1.0f);
	}
	
	public void PlaySE (Sounds index, float pitch)
	{
		if (!PlayerDatas.Instance.IsEnableSound) {
			return;
		}
	
		SEPlayer.pitch = pitch;
	
		var pack = mSoundList [index];
		SEPlayer.volume = pack.Volume;
		SEPlayer.PlayOneShot (pack.Sound);
		
	}
	
	public void PlayLoopSE (Sounds index, int amount)
	{
		// Stops after whole repeats: a 0.5 s clip with amount 3 stops after 1.5 s.
		PlayLoopSE (index, mSoundList [index].Sound.length * amount);
	}
	
	public void PlayLoopSE (Sounds index)
	{
		// -1 means the sound loops until StopLoopSE is called.
		PlayLoopSE (index, -1f);
	}
	
	public void PlayLoopSE (Sounds index, float time)
	{
		if (!PlayerDatas.Instance.IsEnableSound) {
			return;
		}
		
		LoopSEPlayer.pitch = 1.0f;
		LoopSEPlayer.loop = true;
		LoopSEPlayer.clip = mSoundList [index].Sound;
		LoopSEPlayer.volume = mSoundList [index].Volume;
		LoopSEPlayer.Play ();
		if (time > -1) {
			StartCoroutine (StopLoopSECoroutine(time));
		}
	}
	
	IEnumerator StopLoopSECoroutine(float time){
		yield return new WaitForSeconds(time);
		this.LoopSEPlayer.Stop();
	}
	
	public void StopLoopSE ()
	{
		if(this.LoopSEPlayer != null){
			this.LoopSEPlayer.Stop ();	
		}
	}
	
	/// <summary>
	/// Fades from 1 whatever the current volume is, then OnLoopSEFadeCompleted stops the source.
	/// The volume stays at 0 until the next PlayLoopSE sets it again.
	/// </summary>
	public void StopLoopSE (float fadeTime)
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 1,"to", 0 , 
			"onupdate", "OnLoopSEFade",
			"easetype", iTween.EaseType.linear,
			"time", fadeTime ,"oncomplete" ,"OnLoopSEFadeCompleted"));
	}
	
	void OnLoopSEFade (float volume)
	{
		this.LoopSEPlayer.volume = volume;
	}
	
	void OnLoopSEFadeCompleted ()
	{
		this.LoopSEPlayer.Stop ();
	}
	
}
