/*
 * Plays music and sound effects through a fixed set of AudioSources, one per TotalAudioSource
 * value, all added to this object in Awake and indexed by the channel's int value. Every public
 * play method goes through Play. Play first applies the current mute setting from _LD.I, then
 * replaces whatever the channel was playing, so two sounds on one channel never overlap. Instance
 * returns the copy already in the scene, or makes a bare one whose clip fields are empty.
 */
using UnityEngine;

/// <summary>
/// Music and sound effects, one AudioSource per TotalAudioSource channel. Lives on the boot scene's
/// ResourceBGM prefab and is kept across scenes. Music channels are silent while the BGM option is
/// off, effect channels while the sound option is off.
/// </summary>
public class BgmManager : MonoBehaviour
{
	static BgmManager _instance;
	public static BgmManager Instance
	{
		get
		{
			// Unity's overloaded bool treats a destroyed object as missing, so the lookup runs
			// again once the cached copy is gone.
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(BgmManager)) as BgmManager;
				if (!_instance)
				{
					// AddComponent runs Awake at once, so this new object registers itself as
					// _instance and builds its sources before the assignment below completes.
					GameObject obj = new GameObject("BgmManager");
					_instance = obj.AddComponent(typeof(BgmManager)) as BgmManager;
				}
			}
			return _instance;
		}
	}

	// 배경 음악
	public AudioClip[] bgmClips;		// 0,1 게임 / 2 비행 / 3 피버
	public AudioClip[] introClips;
	public AudioClip[] seasonClips;
	public AudioClip gameoverClip;
	public AudioClip timeOffClip;

	// 효과음
	public AudioClip coinClip;
	public AudioClip startShieldClip;
	public AudioClip useShieldClip;
	public AudioClip gogoBombClip;
	public AudioClip charMotionClip;
	public AudioClip lostCharClip;
	public AudioClip[] addCharClips;	// 캐릭터별
	public AudioClip[] comboClips;
	public AudioClip[] feverReadyClips;
	public AudioClip[] skillClips;
	public AudioClip[] buttonClips;
	public AudioClip uiBtnClip;
	public AudioClip uiYahoClip;

	/// <summary>
	/// One source per channel, indexed by (int)channel and sized from TotalAudioSource.MAX in
	/// Awake; it stays null on a copy that Awake destroys.
	/// </summary>
	AudioSource[] sources;

	void Awake()
	{
		// A second copy of the prefab (the boot scene loaded again) gives way to the first.
		if (_instance && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);

		sources = new AudioSource[(int)TotalAudioSource.MAX];
		for (int i = 0; i < sources.Length; i++)
		{
			sources[i] = gameObject.AddComponent<AudioSource>();
		}
	}

	/// <summary>
	/// Out-of-range or missing entries give null instead of throwing: for example, index 4 into a
	/// four-clip array returns null, and that null clip is then handed to the source.
	/// </summary>
	AudioClip Clip(AudioClip[] clips, int index)
	{
		if (clips == null || index < 0 || index >= clips.Length)
			return null;
		return clips[index];
	}

	/// <summary>
	/// Mute is refreshed before every play, so a sound started after a settings change already
	/// follows the new setting. Assigning the clip and calling Play restarts the channel, which
	/// cuts off what it was playing.
	/// </summary>
	void Play(TotalAudioSource channel, AudioClip clip, bool loop, float volume)
	{
		AudioSource source = sources[(int)channel];
		Mute(channel);
		source.clip = clip;
		source.loop = loop;
		source.volume = volume;
		source.Play();
	}

	void Mute(TotalAudioSource channel)
	{
		// Only these three channels follow the BGM option; every other channel follows the sound
		// option.
		bool isMusic = (channel == TotalAudioSource.BGM || channel == TotalAudioSource.TIMEOFF || channel == TotalAudioSource.SEASON_BGM);
		sources[(int)channel].mute = isMusic ? !_LD.I.GetBool_BGMSetting() : !_LD.I.GetBool_SoundSetting();
	}

	// 설정이 바뀌면 지금 나는 소리도 따른다.
	public void Apply_Setting()
	{
		for (int i = 0; i < sources.Length; i++)
		{
			// Casting the loop index back to the enum relies on TotalAudioSource running from 0 to
			// MAX-1, in step with the source array.
			Mute((TotalAudioSource)i);
		}
	}

	void Stop(TotalAudioSource channel)
	{
		sources[(int)channel].Stop();
	}

	public void IntroPlay(int index)
	{
		// The time-off loop is stopped first, so the intro never plays alongside a leftover
		// warning loop.
		Stop(TotalAudioSource.TIMEOFF);
		Play(TotalAudioSource.BGM, Clip(introClips, index), false, 1f);
	}

	public void BgmPlay(int index, float volume)
	{
		Play(TotalAudioSource.BGM, Clip(bgmClips, index), true, volume);
	}

	public void SeasonBgmPlay(int index, bool play)
	{
		if (play)
			Play(TotalAudioSource.SEASON_BGM, Clip(seasonClips, index), true, 1f);
		else
			Stop(TotalAudioSource.SEASON_BGM);
	}

	// 시간이 거의 다 되면 배경 음악 대신 재생.
	public void TimeOffSound(bool on)
	{
		if (on)
		{
			// Pause rather than Stop keeps the track's position, so UnPause on the off branch
			// resumes it where it left off.
			sources[(int)TotalAudioSource.BGM].Pause();
			Play(TotalAudioSource.TIMEOFF, timeOffClip, true, 1f);
		}
		else
		{
			Stop(TotalAudioSource.TIMEOFF);
			sources[(int)TotalAudioSource.BGM].UnPause();
		}
	}

	public void GameoverPlay()
	{
		Stop(TotalAudioSource.TIMEOFF);
		Stop(TotalAudioSource.SEASON_BGM);
		// Game over takes the BGM channel itself, replacing the playing or paused music, and plays
		// once without looping.
		Play(TotalAudioSource.BGM, gameoverClip, false, 1f);
	}

	/// <summary>
	/// Effects share channels: the coin, both shield sounds and the bomb all use INGAME, so each
	/// one cuts off the one before. The same holds on CHAR, COMBO and UI_BTN below.
	/// </summary>
	public void CoinPlay()			{	Play(TotalAudioSource.INGAME, coinClip, false, 1f);	}
	public void StartShield()		{	Play(TotalAudioSource.INGAME, startShieldClip, false, 1f);	}
	public void UseShield()			{	Play(TotalAudioSource.INGAME, useShieldClip, false, 1f);	}
	public void GogoBomb()			{	Play(TotalAudioSource.INGAME, gogoBombClip, false, 1f);	}
	public void CharMotion()		{	Play(TotalAudioSource.CHAR, charMotionClip, false, 1f);	}
	public void LostChar()			{	Play(TotalAudioSource.CHAR, lostCharClip, false, 1f);	}
	/// <summary>
	/// The character number picks the clip; a number past the end of the array plays the null clip
	/// that Clip returns.
	/// </summary>
	public void AddChar(int character)		{	Play(TotalAudioSource.CHAR, Clip(addCharClips, character), false, 1f);	}
	public void Combo(int character)		{	Play(TotalAudioSource.COMBO, Clip(comboClips, character), false, 1f);	}
	public void FeverReady(int character)	{	Play(TotalAudioSource.COMBO, Clip(feverReadyClips, character), false, 1f);	}
	public void SkillPlay(int character)	{	Play(TotalAudioSource.SKILL, Clip(skillClips, character), false, 1f);	}
	public void ButtonPlay(int character)	{	Play(TotalAudioSource.UI_BTN, Clip(buttonClips, character), false, 1f);	}
	public void UI_Btn()			{	Play(TotalAudioSource.UI_BTN, uiBtnClip, false, 1f);	}
	public void UI_Yaho()			{	Play(TotalAudioSource.UI_EFFECT, uiYahoClip, false, 1f);	}
}
