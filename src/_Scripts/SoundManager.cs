/*
 * Awake gives each assigned clip its own AudioSource, and Start then begins the looping music.
 * Music plays unless the preference isBGMMute is 1, and each effect plays unless isSFXMute is 1.
 * Every effect has its own source, so different effects can overlap. Replaying the same effect
 * restarts its source and cuts off the play before.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioClip bgmClip;
	public AudioClip gameOverClip;
	public AudioClip handClip;
	public AudioClip handStabClip;
	public AudioClip woodClip;
	public AudioClip achievementClip;
	public AudioClip buttonClip;

	private AudioSource m_bgmSource;
	private AudioSource m_gameOverSource;
	private AudioSource m_handSource;
	private AudioSource m_handStabSource;
	private AudioSource m_woodSource;
	private AudioSource m_achievementSource;
	private AudioSource m_buttonSource;

	void Awake()
	{
		m_bgmSource = CreateSource(bgmClip);
		m_bgmSource.loop = true;
		m_gameOverSource = CreateSource(gameOverClip);
		m_handSource = CreateSource(handClip);
		m_handStabSource = CreateSource(handStabClip);
		m_woodSource = CreateSource(woodClip);
		m_achievementSource = CreateSource(achievementClip);
		m_buttonSource = CreateSource(buttonClip);
	}

	void Start()
	{
		// This runs in Start, after Awake has built the sources, so m_bgmSource is already set.
		PlayBGM();
	}

	private AudioSource CreateSource(AudioClip p_clip)
	{
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = p_clip;
		// A pan level of 0 makes the sound 2D, so its volume doesn't depend on where the listener
		// is.
		source.panLevel = 0.0F;
		// Off so that adding the component makes no sound, and sources play only through the
		// methods below.
		source.playOnAwake = false;
		return source;
	}

	public void PlayBGM()
	{
		// GetInt gives 0 for a missing key, so music plays until mute has been stored as 1.
		if (PlayerPrefs.GetInt("isBGMMute") != 1)
			m_bgmSource.Play();
	}

	public void PauseBGM()
	{
		m_bgmSource.Pause();
	}

	public void PlayGameOverSfx()
	{
		PlaySfx(m_gameOverSource);
	}

	public void PlayHandAudio()
	{
		PlaySfx(m_handSource);
	}

	public void PlayHandStabAudio()
	{
		PlaySfx(m_handStabSource);
	}

	public void PlayWoodAudio()
	{
		PlaySfx(m_woodSource);
	}

	public void PlayAchieveAudio()
	{
		PlaySfx(m_achievementSource);
	}

	public void PlayButtonAudio()
	{
		PlaySfx(m_buttonSource);
	}

	//Stops a hand sound still playing from the last game
	public void ResetHandSfx()
	{
		m_handSource.Stop();
		m_handStabSource.Stop();
	}

	private void PlaySfx(AudioSource p_source)
	{
		if (PlayerPrefs.GetInt("isSFXMute") != 1)
			p_source.Play();
	}
}
