/*
 * Keeps one cache of audio clips loaded from Resources under Audio/ and plays them. Each music
 * track gets its own AudioSource on this object, kept by name, while effects play as one-shots on
 * the AudioSource of the object named Main Camera. Initialize must run before any Play call,
 * because both play methods read the clip cache by indexer. The track last passed to PlayBGM
 * becomes active_bgm, and Update then raises its volume toward BgmMaxVolume and lowers every other
 * source on this object step by step, giving a crossfade. BgmMaxVolume and SfxMaxVolume are caps
 * set from PlayerPrefs and from the SetBGMVolume and SetSFXVolume switches.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : evravo.com.Framework.Patterns.Singleton<AudioManager>
{
	// ▶▶▶▶▶ Audio Clip Defined ◀◀◀◀◀
	/* BGM */
	public const string PATH_AUDIO = "Audio/";
	public const string BGM_TITLE = "Title Themes";
	public const string BGM_MENU = "Menu Themes";
	public const string BGM_INGAME = "Bounce Brick InGame#all";
	public const string BGM_LOSE = "Lose Themes";
	public const string BGM_SCORE = "Socre BGM";
	
	/* SFX */
	// UI
	public const string SFX_UI_BUTTON001 = "08755_SFX_Button";
	public const string SFX_UI_BUTTON002 = "08780_SFX_Button";
	public const string SFX_UI_BUTTON003 = "08648_SFX_Bell";
	public const string SFX_UI_BUTTON004 = "08783_SFX_Button";
	public const string SFX_UI_BUTTON005 = "08761_SFX_Button";

	// In Game
	public const string SFX_UI_GAMEPLAY003 = "08842_SFX_Button";
	public const string SFX_UI_GAMEPLAY004 = "Combo Bricks";
	public const string SFX_UI_GAMEPLAY005 = "00800_SFX_BookCatalogPageTear";
	public const string SFX_UI_GAMEPLAY006 = "05375_SFX_EvilLaughMale";
	public const string SFX_UI_GAMEPLAY007 = "1-02 Gun, Cannon";
	public const string SFX_UI_GAMEPLAY008 = "00632_SFX_Explosion";
	public const string SFX_UI_GAMEPLAY009 = "Dimond03";
	public const string SFX_UI_GAMEPLAY010 = "09025_SFX_Click";

	private const float DefaultBgmVolume = 0.5f;
	private const float DefaultSfxVolume = 1.0f;

	// 當前撥放的 BGM
	private AudioSource active_bgm = null;

	// Audio 管理器
	private Dictionary<string, AudioClip> clip_list = new Dictionary<string, AudioClip>();
	private Dictionary<string, AudioSource> play_list = new Dictionary<string, AudioSource>();

	/// <summary>
	/// Unscaled seconds gathered since the last fade step in Update.
	/// </summary>
	float deltaTime = 0;

	/// <summary>
	/// Every 0.1 s Update moves each music volume by 0.2, so a track at 0.5 falls to 0.3, then 0.1,
	/// then below zero, which Unity clamps to 0.
	/// </summary>
	private float fadeinTime = 0.1f;
	private float fadeinVolume = 0.2f;

	private float BgmMaxVolume = DefaultBgmVolume;
	private float SfxMaxVolume = DefaultSfxVolume;

	protected AudioManager() {}

	void Awake()
	{
	}
		
	// Use this for initialization
	void Start () {
	
	}

	public void Initialize()
	{
		// ▶▶▶▶▶ Load Audio ◀◀◀◀◀
		// BGM
		LoadBGM(BGM_TITLE);
		LoadBGM(BGM_MENU);
		LoadBGM(BGM_INGAME);
		LoadBGM(BGM_LOSE);
		LoadBGM(BGM_SCORE);
		
		// SFX
		// UI
		LoadSFX(SFX_UI_BUTTON001);
		LoadSFX(SFX_UI_BUTTON002);
		LoadSFX(SFX_UI_BUTTON003);
		LoadSFX(SFX_UI_BUTTON004);
		LoadSFX(SFX_UI_BUTTON005);
		
		// In Game
		LoadSFX(SFX_UI_GAMEPLAY003);
		LoadSFX(SFX_UI_GAMEPLAY004);
		LoadSFX(SFX_UI_GAMEPLAY005);
		LoadSFX(SFX_UI_GAMEPLAY006);
		LoadSFX(SFX_UI_GAMEPLAY007);
		LoadSFX(SFX_UI_GAMEPLAY008);
		LoadSFX(SFX_UI_GAMEPLAY009);
		LoadSFX(SFX_UI_GAMEPLAY010);
	
		// 初始化設定
		if (PlayerPrefs.HasKey("Sound") && PlayerPrefs.GetInt("Sound") == 0) {
			SfxMaxVolume = 0;
		}
		if (PlayerPrefs.HasKey("Mouse") && PlayerPrefs.GetInt("Mouse") == 0) {
			BgmMaxVolume = 0;
		}
	}

	// 加入 Audio ( BGM )
	public void LoadBGM(string name) {
		AudioClip clip;
		
		// A clip that Resources cannot find is not added, so later play calls with that name throw
		// on the dictionary lookup.
		if(!clip_list.TryGetValue(name, out clip)){
			clip = (AudioClip)Resources.Load(PATH_AUDIO + name);
			if( clip != null ) {
				clip_list.Add(name, clip);
			}
		}
	}

	public void LoadSFX(string name) {
		AudioClip clip;
		
		if(!clip_list.TryGetValue(name, out clip)){
			clip = (AudioClip)Resources.Load(PATH_AUDIO + name);
			if( clip != null ) {
				clip_list.Add(name, clip);
			}
		}
	}

	// 撥放音效 ( BGM, 可循環 )
	public void PlayBGM(string name, bool loop = true) {
		AudioSource source;
		
		// check exist
		if (!play_list.TryGetValue(name, out source)) {
			source = gameObject.AddComponent<AudioSource>();
			source.clip = clip_list[name];  
			
			// With two or more tracks already cached, a new track starts at the fade-in level
			// (0.2, or the cap if that is lower) and Update raises it; the first two tracks start
			// at the full cap.
			if (play_list.Count > 1) {
				if (fadeinVolume > BgmMaxVolume) {
					source.volume = BgmMaxVolume;
				} else {
					source.volume = fadeinVolume;
				}
			} else {
				source.volume = BgmMaxVolume;
			}
			
			source.loop = loop;  	
			source.playOnAwake = false;
			source.Play();	
			
			// Making this the active track is what lets Update fade the previous one out.
			active_bgm = source;
			play_list.Add(name, source);
		} else {
			// A cached track restarts at 0.2 for Update to fade in, and it always loops whatever
			// loop was passed.
			source.volume = fadeinVolume;
			source.loop = true;
			
			if (!source.isPlaying) {
				source.Play();
			}
			
			active_bgm = source;
		}
	}

	// 停止 BGM
	public void StopBGM() {
		// Stop, Resume and Pause act only on the track last passed to PlayBGM; faded-out tracks
		// keep playing silently.
		if (active_bgm != null) {
			active_bgm.Stop();
		}
	}

	// 恢復 BGM
	public void ResumeBGM() {
		if (active_bgm != null) {
			active_bgm.Play();
		}
	}

	// 暫停 BGM
	public void PauseBGM() {
		if (active_bgm != null) {
			active_bgm.Pause();
		}
	}

	// 撥放音效 ( SFX, 效果音效只會撥放一次, 不能循環 )
	public void PlaySFX(string name, float volume = DefaultSfxVolume) {
		// 只找一組 Main Camera 播放 SFX ; 可避免重複產生太多組音效源
		GameObject fxSource = GameObject.Find("Main Camera");
		
		// Throws if no object named Main Camera exists; otherwise one AudioSource is added on
		// first use and reused for every effect.
		AudioSource source = fxSource.GetComponent<AudioSource>();
		if( source != null ) {	// 關掉原本音效後重開會沒有 AudioSource
			// The requested volume is capped at SfxMaxVolume, so with effects muted every effect
			// plays at 0.
			if (volume > SfxMaxVolume) {
				volume = SfxMaxVolume;
			}
		
			source.volume = volume;
			source.PlayOneShot(clip_list[name]);
		} else {
			source = fxSource.AddComponent<AudioSource>();
			
			if (volume > SfxMaxVolume) {
				volume = SfxMaxVolume;
			}
			
			source.volume = volume;
			source.PlayOneShot(clip_list[name]);
		}
	}

	// 編輯器 BGM 設定改變
	public void SetBGMVolume(bool on) {
		// The new cap reaches the active track at once rather than waiting for a fade step.
		if (on) {
			BgmMaxVolume = DefaultBgmVolume;
		} else {
			BgmMaxVolume = 0;
		}

		if (active_bgm != null) {
			active_bgm.volume = BgmMaxVolume;
		}
	}

	// 編輯器 SFX 設定改變
	public void SetSFXVolume(bool on) {
		// Only later PlaySFX calls see the new cap.
		if (on) {
			SfxMaxVolume = DefaultSfxVolume;
		} else {
			SfxMaxVolume = 0;
		}
	}

	// 音效時間切換管理
	public void Update() {
		// Unscaled time keeps fades running while Time.timeScale is 0.
		deltaTime += Time.unscaledDeltaTime;
		
		if (deltaTime >= fadeinTime) {
			AudioSource[] sources = gameObject.GetComponents<AudioSource>();
			
			foreach (AudioSource source in sources) {
				// Every AudioSource on this object other than the active track is stepped down, so
				// only one track stays audible once the fade ends.
				if (source != active_bgm) {
					if (source.volume > 0) {
						source.volume -= fadeinVolume;
					}
				} else if (source.volume < BgmMaxVolume) {
					source.volume += fadeinVolume;
				}
			}
			
			deltaTime = 0;
		}
	}
}
