/*
 * Plays one-shot sound effects through one AudioSource held in static fields, so any code can call
 * the static Play methods once an instance has run Start. Start caches the ManagerRes clips and
 * the AudioSource, then applies the saved "setting_sound" preference, which defaults to 1 (on).
 * AudioOnOffChange mutes through the global AudioListener volume, so it silences all audio, not
 * only these effects.
 */
using UnityEngine;

public class EffectAudio : MonoBehaviour {
	/// <summary>
	/// Each instance's Start overwrites these, so the last instance to start supplies the source.
	/// </summary>
	public static AudioSource m_audio;
	public static ManagerRes m_res;
	
	void Start () {
		m_res = ManagerRes.getManager();
		m_audio = GetComponent<AudioSource>();
		int value = PlayerPrefs.GetInt("setting_sound", 1);
		AudioOnOffChange(value > 0 ? true:false);
	}

	void  OnDestroy()
	{
	}
	
	public static void PlayClickAudio(){
		m_audio.PlayOneShot(m_res.clickClip);
	}
	
	/// <summary>
	/// Only kill counts 2, 3 and 5 have a clip; any other count plays nothing.
	/// </summary>
	public static void PlayKillAudio(int killNum){
		switch(killNum){
		case 2:m_audio.PlayOneShot(m_res.kill2Clip);break;
		case 3:m_audio.PlayOneShot(m_res.kill3Clip);break;
		case 5:m_audio.PlayOneShot(m_res.kill5Clip);break;
		}
	}
	
	public static void PlaySettlAudio(bool isVectory){
		if (isVectory) {
			m_audio.PlayOneShot(m_res.vectoryClip);
		}else{
			m_audio.PlayOneShot(m_res.faildClip);
		}
	}
	
	public static void PlayBornGoldAudio(){
		m_audio.PlayOneShot(m_res.bornGoldClip);
	}
	
	public static void PlayGetGoldAudio(){
		m_audio.PlayOneShot(m_res.getGoldClip);
	}
	
	public static void PlayCheckinAudio(){
		m_audio.PlayOneShot(m_res.checkinClip);
	}
	
	public static void PlayMatchAudio(){
		m_audio.PlayOneShot(m_res.matchClip);
	}
	
	public static void PlaySwitchHeroAudio(){
		m_audio.PlayOneShot(m_res.switchHeroClip);
	}
	public static void PlayTreasureAudio(){
		m_audio.PlayOneShot(m_res.treasureClip);
	}
	public static void PlayLogoAudio(){
		m_audio.PlayOneShot(m_res.logoClip);
	}
	
	public	static void AudioOnOffChange(bool value)
	{
		AudioListener.volume = value ? 1.0f : 0.0f;
	}
	
}
