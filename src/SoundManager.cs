/*
 * Plays background music, voices, sound effects and ambient loops through CriAtomSource players
 * that are cloned from one template, and loads CRI cue sheets when they are first needed. A sound
 * ID is looked up in SourceCache<SoundSource>, cached in dicAudioClip by CacheSound(int), then
 * sent by PlaySoundReturnUniqueByID either to a shared player or to a player kept per caller-given
 * source name in dictNameToSource. Each cue it starts is recorded in dictCueNameToSource, and the
 * stop, pause, resume and check calls look sources up there by cue name. Update steps volume fades
 * every frame and, every 31 frames, unloads voice sheets whose removal was put off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Destiny;
using Destiny.Game;
using Destiny.Framework;

/// <summary>
/// ゲームの音周りのメソッドを管理します
/// </summary>
public class SoundManager : MonoBehaviour {

	/// <summary>
	/// Cached entry for one sound ID; IsVoice comes from AddSheet's choice of folder and sends
	/// playback to the voice branch.
	/// </summary>
	private class SoundData {
		public string CueSheet;
		public string CueName;
		public bool IsVoice;
	}

	const string cueSheetBGM = "BGM";
	const string cueSheetUI = "UI";
	/// <summary>
	/// Folder paths that AddSheet puts before a sheet name; the SheetInclude names below are the
	/// exact name or substrings that pick which folder is used.
	/// </summary>
	const string cueSheetBattle = "GF_work/SFX/Battle";
	const string cueSheetNPC = "GF_work/VOCAL/NPC/";
	const string cueSheetBOSS = "GF_work/VOCAL/teshuBOSS/";
	const string cueSheetGod = "GF_work/VOCAL/tianshen/";
	const string cueSheetHero = "GF_work/VOCAL/yingxiong/";
	const string SheetIncludeBattle = "Battle";
	const string SheetIncludeNPC = "C-N";
	const string SheetIncludeBOSS = "C-B";
	const string SheetIncludeGod = "C-G";
	const string SheetIncludeHero = "C-H";
	/// <summary>
	/// Prefix that turns a looping Battle cue name into the cue StopSoundByUnique plays to end it,
	/// e.g. "x_loop" becomes "Stop_x_loop".
	/// </summary>
	const string StopLoopPre = "Stop_";
	const string ACBFile = ".acb";
	const string AWBFile = ".awb";
	
	const float fadeOutSpeed = 2f;
	const float fadeInSpeed = 0.5f;
	
	/// <summary>
	/// Compared in PlayMusicUnique so that a request for the BGM cue already playing does not
	/// restart it.
	/// </summary>
	string CurrentBGMCueName;
	public int CurrentBGMID;
	
	/// <summary>
	/// Singleton set once by CreateSoundPool and exposed through Instance.
	/// </summary>
	static SoundManager soundManager;
	
	/// <summary>
	/// Static, so the CRI library objects are created once even if the pool is rebuilt.
	/// </summary>
	static GameObject criWare;
	static GameObject criWareErrorHandler;
	static GameObject criWareLibraryInitializer;

	public static SoundManager Instance {
		get {
			return soundManager;
		}
	}

	/// <summary>
	/// Returns at once when a pool already exists; otherwise it instantiates the "SoundPool"
	/// prefab, takes its SoundManager, then creates each CRI object that is still missing.
	/// </summary>
	public static void CreateSoundPool() {
		if (soundManager != null)
			return;

		GameObject pool = AssetBundleLoader.getInstance().CreateGameObject("SoundPool", 0f, 0f, 0f);
		soundManager = pool.GetComponent<SoundManager>();

		if (criWareErrorHandler == null) {
			criWareErrorHandler = AssetBundleLoader.getInstance().CreateGameObject("CRI/CriWareErrorHandler", 0f, 0f, 0f);
		}
		if (criWareLibraryInitializer == null) {
			criWareLibraryInitializer = AssetBundleLoader.getInstance().CreateGameObject("CRI/CriWareLibraryInitializer", 0f, 0f, 0f);
		}
		if (criWare == null) {
			criWare = AssetBundleLoader.getInstance().CreateGameObject("CRI/CRIWARE", 0f, 0f, 0f);
		}
	}
	
	/// <summary>
	/// Template loaded in Awake; every player below is an Instantiate copy of it, parented to this
	/// object.
	/// </summary>
	CriAtomSource criAtomSource;
	/// <summary>
	/// Shared players created on first use: music for BGM, voice for voices without a source name,
	/// audio for other one-shots, and loop for looping sounds on the BGM sheet.
	/// </summary>
	CriAtomSource musicPlayer;
	CriAtomSource voicePlayer;
	CriAtomSource audioPlayer;
	CriAtomSource audioLoopPlayer;
	
	/// <summary>
	/// Voice sheets loaded by AddSheet; RemoveVoiceSheet unloads from this list.
	/// </summary>
	List<string> listSheetNames;
	
	/// <summary>
	/// Voice sheets that voicePlayer was still playing when RemoveVoiceSheet ran; RemoveSheetByList
	/// retries them later.
	/// </summary>
	List<string> listRemoveSheet;
	
	/// <summary>
	/// Sound ID to cue data, holding only IDs whose cue was found in its loaded sheet.
	/// </summary>
	Dictionary<int, SoundData> dicAudioClip;
	
	/// <summary>
	/// Maps "Type_Param" keys to sound IDs; it stays null until Init or CacheSound() builds it.
	/// </summary>
	Dictionary<string, int> dictTriggerParaToID;

	
	/// <summary>
	/// Sheet name to the IDs cached from it, so unloading a sheet can also forget those IDs.
	/// </summary>
	Dictionary<string, List<int>> dictSheetToSoundID;
	
	/// <summary>
	/// Keys are "Voice_", "AMB_" or "Audio_" plus a caller's source name; each entry is a dedicated
	/// player that later calls with the same name reuse.
	/// </summary>
	Dictionary<string, CriAtomSource> dictNameToSource;

	//ゲームがポーズ中かどうか
	bool pause = false;

	/// <summary>
	/// 音量調整(マスター)
	/// </summary>
	float masterVolume = 1f;
	/// <summary>
	/// Current music fade factor, stepped toward masterFadeDestVolume by DoFadeMusic; music volume
	/// is always masterVolume times this factor.
	/// </summary>
	float masterFadeVolume = 1f;
	float masterFadeDestVolume = 1f;

	/// <summary>
	/// Sound counterparts of the music values; DoFadeUnique fades only audioLoopPlayer with them.
	/// </summary>
	float soundVolume = 1f;
	float soundFadeVolume = 1f;
	float soundFadeDestVolume = 1f;

	// 音量調整メソッド
	public void SetSoundVolume(float volume) {
		if (this.soundVolume == volume)
			return;
		this.soundVolume = volume;
		// Sets every recorded source, so a shared player listed under several cue names is set
		// more than once; entries whose object was destroyed compare equal to null in Unity and
		// are skipped.
		foreach (KeyValuePair<string, CriAtomSource> pair in dictCueNameToSource) {
			if(pair.Value==null)
				continue;
			pair.Value.volume = soundVolume * soundFadeVolume;
		}
	}
	// 音量調整メソッド
	public void SetMusicVolume(float volume) {
		// There is no equality shortcut here; the current fade factor is applied again, e.g.
		// volume 0.5 with fade 0.4 gives 0.2.
		masterVolume = volume;
		if (musicPlayer != null) {
			musicPlayer.volume = masterVolume * masterFadeVolume;
		}
	}
	public float MusicVolume{
		get{return masterVolume;}
	}

	Dictionary<string, CriAtomSource> dictCueNameToSource;
	
	float waitTime = 0f;

	Dictionary<string, string> dictGroupToCueName;

	void OnApplicationPause(bool isPause) {
		Logger.Log("OnApplicationPause " + isPause);
		// The pause flag makes later one-shot plays get dropped, and makes new music and ambient
		// loops pause right after they start.
		pause = isPause;
		if (isPause) {
			PauseMusicByUnique();
			PauseAllUniqueSound();
		} else {
			ResumeMusicByUnique();
			ResumeAllUniqueSound();
		}
	}

	void OnApplicationFocus(bool isFocus) {
		Logger.Log("OnApplicationFocus " + isFocus);
		// Losing focus is handled the same way as pausing.
		pause = !isFocus;
		if (isFocus) {
			ResumeMusicByUnique();
			ResumeAllUniqueSound();
		} else {
			PauseMusicByUnique();
			PauseAllUniqueSound();
		}
	}

    // Use this for initialization
    void Awake() {
        // Keeps the pool and its child players alive across scene loads.
        GameObject.DontDestroyOnLoad(this);
		listSheetNames = new List<string> ();
		listRemoveSheet = new List<string> ();
		dictCueNameToSource = new Dictionary<string, CriAtomSource> ();
		dictSheetToSoundID = new Dictionary<string, List<int>> ();
		dictGroupToCueName = new Dictionary<string, string>();
		
		dictNameToSource = new Dictionary<string, CriAtomSource>();
		
		// The template must load here, because every player is cloned from it.
		GameObject ret = AssetBundleLoader.getInstance().GetLoadGameObject("FirstLoad/Sound/CriAtomSource", null) as GameObject;

		criAtomSource = ret.GetComponent<CriAtomSource>();

		masterVolume = 1f;
		masterFadeVolume = 1f;
		masterFadeDestVolume = 1f;

        soundVolume = 1f;
        soundFadeVolume = 1f;
        soundFadeDestVolume = 1f;
			
		// Created last; PlayMusicUnique returns early while this is still null.
		dicAudioClip = new Dictionary<int, SoundData>();
	}

    void Init()
    {

        // Builds the map only once; a map that CacheSound() already built, even an empty one, is
        // kept as it is.
        if (dictTriggerParaToID != null)
            return;

        dictTriggerParaToID = new Dictionary<string, int>();
		
					// Config source 1 holds all trigger-to-sound entries.
					SoundConfigSource soundSource = SourceCache<SoundConfigSource>.GetSource (1);
		
			if (soundSource != null) {
                string _type = string.Empty;
				int _id = 0;
                for (int i = 0, max = soundSource.ConfigList.Count; i < max; i++)
                {

                    SoundConfig config = soundSource.ConfigList[i];
                    if(config.Param == null)
                    {
                        //中国独自：Paramがnullならば""が入るので入れておく
                        config.Param = string.Empty;
                    }
                    // The key must match GetTriggerID's triggerType + "_" + dynamicParam, e.g.
                    // Type X and Param null gives "X_" because of the empty-string line above.
                    _type = config.Type + "_" + config.Param;
                    _id = config.SoundID;
                    CollectionHelper.Add(dictTriggerParaToID, _type, _id);
                }
			}
    }

    /// <summary>
    /// キャッシュ音声
    /// </summary>
	public void CacheSound() {

		// Unlike Init this always rebuilds the map; if the config is missing, the map stays empty,
		// and Init will then not fill it, so every trigger lookup returns 0.
		dictTriggerParaToID = new Dictionary<string, int>();
		SoundConfigSource soundSource = SourceCache<SoundConfigSource>.GetSource(1);

		if (soundSource == null) {
			return; 
		}
        string _type = string.Empty;
        int _id = 0;
        if (soundSource.ConfigList != null)
        {
            for (int i = 0, max = soundSource.ConfigList.Count; i < max; i++)
            {

                SoundConfig config = soundSource.ConfigList[i];
                if(config == null)
                {
                    continue;
                }
                if (config.Param == null)
                {
                    //中国独自：Paramがnullならば""が入るので入れておく
                    config.Param = string.Empty;
                }
                _type = config.Type + "_" + config.Param;
                _id = config.SoundID;
                CollectionHelper.Add(dictTriggerParaToID, _type, _id);
            }
        }
    }

    /// <summary>
    /// キャッシュ音声をロードする
    /// </summary>
    /// <param name="soundSourceID">Sound source I.</param>
    public void CacheSound(int soundSourceID)
    {

        // Runs at most once per ID while its entry remains. It returns silently on a missing
        // source, an empty sheet or cue name, or a cue not found in the sheet, so callers test
        // dicAudioClip afterwards.
        if (dicAudioClip != null)
        {
            if (!dicAudioClip.ContainsKey(soundSourceID))
            {
                SoundSource soundSource = SourceCache<SoundSource>.GetSource(soundSourceID);

                if (soundSource == null)
                {
                    return;
                }

                if (string.IsNullOrEmpty(soundSource.CueSheet))
                {
                    return;
                }

                if (string.IsNullOrEmpty(soundSource.CueName))
                {
                    return;
                }

                bool isVoice = false;
                // Loads the sheet if CriAtom does not have it yet, and reports whether it counts
                // as voice.
                CriAtomCueSheet sheet = AddSheet(soundSource.CueSheet, soundSource.CueName, out isVoice);
                if (sheet != null && sheet.acb != null && sheet.acb.Exists(soundSource.CueName))
                {

                    SoundData soundData      = new SoundData();
                    soundData.CueSheet       = soundSource.CueSheet;
                    soundData.CueName        = soundSource.CueName;
                    soundData.IsVoice        = isVoice;
                    dicAudioClip.Add(soundSourceID, soundData);
                    // Records the ID under its sheet so RemoveCacheSoundID can drop it when that
                    // sheet is unloaded.
                    CollectionHelper.Add(dictSheetToSoundID, soundData.CueSheet, soundSourceID, false);
                }
            }
        }
    }

	/// <summary>
	/// Puts the music fade back to full at once and stops the shared one-shot and loop players;
	/// voice and named players are left alone.
	/// </summary>
	private void Reset() {
		masterFadeVolume = 1f;
		masterFadeDestVolume = 1f;

		if (musicPlayer != null) {
			musicPlayer.volume = masterVolume * masterFadeVolume;
		}		
		
		if (audioPlayer != null && audioPlayer.status == CriAtomSource.Status.Playing) {
			audioPlayer.Stop();
		}
		if (audioLoopPlayer != null) {
			audioLoopPlayer.Stop();
		}
	}
	
	public void RemoveVoiceSheet() {
		Reset();

		// Destroys every named player first, so none of them still holds a sheet that is about to
		// be unloaded.
		DisposeCriAtomSourceAll();
		
		// Nothing is lost by clearing, because put-off sheets stay in listSheetNames and are
		// checked again in the loop below.
		listRemoveSheet.Clear();
		
		// Goes backward so RemoveAt does not skip entries. A sheet that voicePlayer is playing now
		// is queued instead of unloaded.
		for (int i = listSheetNames.Count - 1; i >= 0; i--) {
			if(voicePlayer != null && voicePlayer.cueSheet == listSheetNames[i] && voicePlayer.status == CriAtomSource.Status.Playing){
				listRemoveSheet.Add(listSheetNames[i]);
			}else{
				RemoveCacheSoundID(listSheetNames[i]);
				CriAtom.RemoveCueSheet(listSheetNames[i]);
				listSheetNames.RemoveAt(i);
			}
		}
	}
	
	/// <summary>
	/// The Battle sheet is never in listSheetNames, since AddSheet marks it as not voice, so only
	/// its cached IDs and its CriAtom registration are removed.
	/// </summary>
	public void RemoveBattleSheet() {
		RemoveCacheSoundID(SheetIncludeBattle);

		CriAtom.RemoveCueSheet(SheetIncludeBattle);
	}
	
	public void RemoveVoiceSheetByName(string sourceName) {
		// Only the name entry is dropped, so the next voice with this source name gets a newly
		// cloned player.
		if (dictNameToSource.ContainsKey("Voice_" + sourceName)) {
			CriAtomSource child = dictNameToSource["Voice_" + sourceName];
			dictNameToSource.Remove("Voice_" + sourceName);
		}
	}
	
	/// <summary>
	/// dictCueNameToSource may still point at these players; once destroyed they compare equal to
	/// null and GetSourceByCueName skips or removes them.
	/// </summary>
	private void DisposeCriAtomSourceAll() {
		foreach (KeyValuePair<string, CriAtomSource> pair in dictNameToSource) {
			if (pair.Value != null) {
				UnityEngine.Object.Destroy(pair.Value.gameObject);
			}
		}
		dictNameToSource.Clear();
	}
	
	private void RemoveCacheSoundID(string sheetName) {
		if (dictSheetToSoundID.ContainsKey(sheetName)) {
			List<int> listIDs = dictSheetToSoundID[sheetName];
			// Empties the ID list going backward; the sheet key itself remains with an empty list.
			for (int i = listIDs.Count - 1; i >= 0; i--) {
				if (dicAudioClip.ContainsKey(listIDs[i])) {
					dicAudioClip.Remove(listIDs[i]);
				}
				listIDs.RemoveAt(i);
			}
		}
	}

    /// <summary>
    /// Public overload that throws away the voice flag.
    /// </summary>
    public CriAtomCueSheet AddSheet(string sheetName, string cueName = "") {
		bool isVoice = false; 
		return AddSheet(sheetName,cueName,out isVoice);
	}
	
	/// <summary>
	/// サウンドシートのAssetBundleを読み込みます
	/// </summary>
	/// <returns>サウンドシート.</returns>
	/// <param name="sheetName">Sheet name.</param>
	private CriAtomCueSheet AddSheet(string sheetName,string cueName, out bool isVoice) {
		// An existing sheet is reused and its path is ignored. Otherwise an exact "Battle" name
		// uses the battle path, and other names are tested for C-H, C-B, C-G, then C-N, and the
		// first match picks the folder. Hero sheets count as voice unless the cue name contains
		// "skill". E.g. sheet "a_C-H" with cue "b_skill" becomes path cueSheetHero + "a_C-H" and
		// is not voice. Names with no match, such as "UI", load from just the name plus ".acb".
		isVoice = false;
		CriAtomCueSheet sheet = CriAtom.GetCueSheet(sheetName);
		string cueSheetPath = string.Empty;
		string awbfile = string.Empty;
		if (sheetName == SheetIncludeBattle) {
			cueSheetPath = cueSheetBattle;
		} else if (sheetName.IndexOf(SheetIncludeHero) >= 0) {

			cueSheetPath = cueSheetHero + sheetName;
			if(cueName.IndexOf("skill") == -1 ){
				isVoice = true;
			}
		} else if (sheetName.IndexOf(SheetIncludeBOSS) >= 0) {
			cueSheetPath = cueSheetBOSS + sheetName;

			isVoice = true;

		} else if (sheetName.IndexOf(SheetIncludeGod) >= 0) {
			cueSheetPath = cueSheetGod + sheetName;

			isVoice = true;
		} else if (sheetName.IndexOf(SheetIncludeNPC) >= 0) {
			cueSheetPath = cueSheetNPC + sheetName;
			isVoice = true;
		}				

		if (sheet == null) {
			if (awbfile != string.Empty) {
				awbfile = awbfile + AWBFile;
			}
			sheet = CriAtom.AddCueSheet (sheetName, cueSheetPath + ACBFile, awbfile, null);
			// Only voice sheets, and only on first load, are listed for RemoveVoiceSheet.
			if (isVoice) {

				listSheetNames.Add (sheetName);
			}
		}
		return sheet;
	}
	
	
	#region API
	
	/// <summary>
	/// 音楽を一つだけ再生する
	/// </summary>
	/// <param name="soundSourceID">Sound source I.</param>
	/// <param name="isLooping">If set to <c>true</c> is looping.</param>
	public void PlayMusicUnique(int soundSourceID, bool isLooping = true, bool changeImmediatly = false) {
		if (this.dicAudioClip == null)
			return;
		if (criAtomSource == null)
			return;

		// If the ID cannot be cached, the current music is paused rather than left running.
		CacheSound (soundSourceID);

		if (!dicAudioClip.ContainsKey (soundSourceID)) {
			PauseMusicByUnique ();
			return;
		}

		SoundData soundData = dicAudioClip [soundSourceID];
		if (soundData == null) {
			return;
		}

		if (soundData.CueName == CurrentBGMCueName && musicPlayer != null && musicPlayer.status == CriAtomSource.Status.Playing) {
			//BGM再生中のものと再生するBGMが同じなら再度リクエストしない
			return;
		}

		// The player is created once with cueSheet "BGM", and later calls keep that sheet; only
		// name and cueName change per track.
		if (musicPlayer == null) {
			musicPlayer = UnityEngine.Object.Instantiate(criAtomSource) as CriAtomSource;
			if (musicPlayer == null)
				return;
			musicPlayer.cueSheet = cueSheetBGM;
			
			musicPlayer.transform.parent = this.transform;
			musicPlayer.volume = masterVolume * masterFadeVolume;
		} else {
			// Unpauses before stopping so a paused player restarts from a clean state.
			musicPlayer.Pause(false);
			musicPlayer.Stop();
		}
		musicPlayer.name = soundData.CueSheet + "#" + soundData.CueName;
		musicPlayer.cueName = soundData.CueName;
		musicPlayer.Play();
		CurrentBGMCueName = soundData.CueName;
		CurrentBGMID = soundSourceID;
		// Music requested while paused starts and then pauses at once, so a later resume picks it
		// up.
		if (pause) {
			PauseMusicByUnique();
		}
	}

	/// <summary>
	/// 指定した種類の音を一つだけ再生する
	/// </summary>
	/// <param name="triggerType">Trigger type.</param>
	/// <param name="isLooping">If set to <c>true</c> is looping.</param>
	/// <param name="dynamicParam">Dynamic parameter.</param>
	/// <param name="startVolume">Start volume.</param>
	/// <param name="fadeVolume">Fade volume.</param>
	public string PlaySoundReturnUniqueByType(SoundTriggerType triggerType, bool isLooping = false, string dynamicParam = "", float startVolume = 1f, float fadeVolume = -1f, string sourceName = "") {
		// An unknown trigger key gives ID 0, which PlaySoundReturnUniqueByID rejects with an empty
		// string.
		int soundSourceID = GetTriggerID(triggerType, isLooping, dynamicParam);
		return PlaySoundReturnUniqueByID(soundSourceID, isLooping, startVolume, fadeVolume, sourceName);
	}

    /// <summary>
    /// Only the ID is passed on; the delayed play runs with default arguments and no source name.
    /// </summary>
    IEnumerator WaitToPlay(float time, int soundSourceID)
    {
        yield return new  WaitForSeconds( time);
        this.PlaySoundReturnUniqueByID(soundSourceID);
    }
	
	/// <summary>
	/// ユニークIDで音を再生する
	/// </summary>
	/// <param name="soundSourceID">Sound source I.</param>
	/// <param name="isLooping">If set to <c>true</c> is looping.</param>
	/// <param name="startVolume">Start volume.</param>
	/// <param name="fadeVolume">Fade volume.</param>
	public string PlaySoundReturnUniqueByID(int soundSourceID, bool isLooping = false, float startVolume = 1f, float fadeVolume = -1f, string sourceName = "", float delayTime = 0f) {

        if (delayTime > 0)
        {
            // The cue name is not known yet, so a delayed call returns empty.
            StartCoroutine(WaitToPlay(delayTime, soundSourceID));
            return string.Empty;
        }

        if (soundSourceID <= 0)
        {
            return string.Empty;
        }

        SoundSource soundSource = SourceCache<SoundSource>.GetSource(soundSourceID);
        if (soundSource == null)
        {
            return string.Empty;
        }

        // While paused, one-shots are dropped but looping sounds still start.
        if (pause && !isLooping)
        {
            return string.Empty;
        }
        

        CacheSound (soundSourceID);

		if (!dicAudioClip.ContainsKey (soundSourceID)) {
			return string.Empty;
		}

		SoundData soundData = dicAudioClip [soundSourceID];
		if (soundData == null) {
			return string.Empty;
		}

		// Voices, looping sounds on the BGM sheet, and everything else each use a player named by
		// source name when one is given, or else the matching shared player. The cue name returned
		// is the handle for stop, pause and check calls.
		if (soundData.IsVoice == true) {
			if (sourceName != string.Empty) {
				// This local shadows the template field, so the clone below names the field with
				// this.
				CriAtomSource criAtomSource = null;

				if (dictNameToSource.ContainsKey("Voice_" + sourceName)) {
					criAtomSource = dictNameToSource["Voice_" + sourceName];
				} 
				if (criAtomSource == null) {
					criAtomSource = UnityEngine.Object.Instantiate(this.criAtomSource) as CriAtomSource;
				} else {
					criAtomSource.Pause(false);
				}

				criAtomSource.transform.parent = this.transform;
				criAtomSource.volume = soundVolume;
				criAtomSource.cueSheet = soundData.CueSheet;
				criAtomSource.name = "Voice:" + sourceName;
				
				criAtomSource.cueName = soundData.CueName;
				criAtomSource.Play();
				
				CollectionHelper.Add(dictNameToSource, "Voice_" + sourceName, criAtomSource);
				CollectionHelper.Add(dictCueNameToSource, soundData.CueName, criAtomSource);
			} else {
				if (voicePlayer == null) {
					voicePlayer = UnityEngine.Object.Instantiate(criAtomSource) as CriAtomSource;
					
					voicePlayer.transform.parent = this.transform;
					voicePlayer.volume = soundVolume;
				} else {
					// The shared voice player is stopped first only when fadeVolume is exactly 0;
					// otherwise the new cue is played on it directly.
					if (fadeVolume == 0) {
						voicePlayer.Pause(false);
						voicePlayer.Stop();
					}
				}
				voicePlayer.cueSheet = soundData.CueSheet;
				voicePlayer.name = "Voice:" + soundData.CueSheet + "#" + soundData.CueName;
				voicePlayer.cueName = soundData.CueName;
				voicePlayer.Play();
				
				CollectionHelper.Add(dictCueNameToSource, soundData.CueName, voicePlayer);
			}
		} else if (isLooping == true && soundData.CueSheet == cueSheetBGM) {

			if (sourceName != string.Empty) {
				CriAtomSource criAtomSource = null;
				if (dictNameToSource.ContainsKey("AMB_" + sourceName)) {
					criAtomSource = dictNameToSource["AMB_" + sourceName];
				} 
				if (criAtomSource == null) {
					criAtomSource = UnityEngine.Object.Instantiate(this.criAtomSource) as CriAtomSource;
				} else {
					criAtomSource.Pause(false);
				}

				criAtomSource.transform.parent = this.transform;
				criAtomSource.volume = soundVolume * soundFadeVolume;
				criAtomSource.cueSheet = soundData.CueSheet;
				criAtomSource.name = "AMB:" + sourceName;
				criAtomSource.cueName = soundData.CueName;
				criAtomSource.Play();
				
				CollectionHelper.Add(dictNameToSource, "AMB_" + sourceName, criAtomSource);
				CollectionHelper.Add(dictCueNameToSource, soundData.CueName, criAtomSource);
				// Started and then paused while the game is paused, so resume covers it.
				if (pause) {
					criAtomSource.Pause(true);
				}
			} else {
				if (audioLoopPlayer == null) {
					audioLoopPlayer = UnityEngine.Object.Instantiate(criAtomSource) as CriAtomSource;
					// The sheet is set only at creation; this branch is reached only for the BGM
					// sheet.
					audioLoopPlayer.cueSheet = soundData.CueSheet;
					audioLoopPlayer.transform.parent = this.transform;
					audioLoopPlayer.volume = soundVolume * soundFadeVolume;
				} else {
					audioLoopPlayer.Pause(false);
					audioLoopPlayer.Stop();
				}
				audioLoopPlayer.name = "AMB:" + soundData.CueSheet + "#" + soundData.CueName;
				audioLoopPlayer.cueName = soundData.CueName;
				audioLoopPlayer.Play();
				
				CollectionHelper.Add(dictCueNameToSource, soundData.CueName, audioLoopPlayer);
				if (pause) {
					audioLoopPlayer.Pause(true);
				}
			}
		} else {

			if (sourceName != string.Empty) {
				CriAtomSource criAtomSource = null;
				if (dictNameToSource.ContainsKey("Audio_" + sourceName)) {
					criAtomSource = dictNameToSource["Audio_" + sourceName];
				} 
				if (criAtomSource == null) {
					criAtomSource = UnityEngine.Object.Instantiate(this.criAtomSource) as CriAtomSource;
				} else {
					criAtomSource.Pause(false);
				}

				criAtomSource.transform.parent = this.transform;
				criAtomSource.volume = soundVolume;
				criAtomSource.cueSheet = soundData.CueSheet;
				criAtomSource.name = "Audio:" + sourceName;
				criAtomSource.cueName = soundData.CueName;
				criAtomSource.Play();
				
				CollectionHelper.Add(dictNameToSource, "Audio_" + sourceName, criAtomSource);
				CollectionHelper.Add(dictCueNameToSource, soundData.CueName, criAtomSource);
			} else {
				if (audioPlayer == null) {
					audioPlayer = UnityEngine.Object.Instantiate(criAtomSource) as CriAtomSource;
					
					audioPlayer.transform.parent = this.transform;
					audioPlayer.volume = soundVolume;
				} else {
					// Unlike the loop player, the shared audio player is unpaused but not stopped
					// before the new cue plays.
					audioPlayer.Pause(false);
				}
				audioPlayer.cueSheet = soundData.CueSheet;
				audioPlayer.name = "Audio:" + soundData.CueSheet + "#" + soundData.CueName;
				audioPlayer.cueName = soundData.CueName;
				
				audioPlayer.Play();
				
				CollectionHelper.Add(dictCueNameToSource, soundData.CueName, audioPlayer);
			}
		}

		return soundData.CueName;
	}
	
	int GetTriggerID(SoundTriggerType triggerType, bool isLooping = false, string dynamicParam = "") {

		// Builds the trigger map on first use.
		Init();

		// The enum's name is used as text, e.g. QuestOpen with no param gives "QuestOpen_".
		string _type = triggerType + "_" + dynamicParam;
        int _id = 0;
        if (dictTriggerParaToID.ContainsKey(_type))
        {
            _id = dictTriggerParaToID[_type];
        }
        return _id;

	}
	
	/// <summary>
	/// BGMを一時停止する
	/// </summary>
	public void PauseMusicByUnique() {
		if (musicPlayer != null) {
			musicPlayer.Pause(true);
		}
	}
	
	/// <summary>
	/// BGMの一時停止を再開する
	/// </summary>
	public void ResumeMusicByUnique() {
		if (musicPlayer != null) {
			musicPlayer.Pause(false);
		}
	}
	
	/// <summary>
	/// BGMを停止する
	/// </summary>
	public void StopMusicByUnique() {
		if (musicPlayer != null) {
			musicPlayer.Stop();
		}
	}
	
	/// <summary>
	/// 効果音を停止する
	/// </summary>
	/// <param name="cueName">Cue name.</param>
	/// <param name="remove">Remove.</param>
	public void StopSoundByUnique(string cueName, bool remove = true) {
		// GetSourceByCueName finds a source only while it is still playing this cue, so stopping a
		// finished cue does nothing. Battle cues whose name contains "_loop" are ended by playing
		// the matching "Stop_" cue on the same source.
		CriAtomSource criAtomSource = GetSourceByCueName(cueName, remove);
		if (criAtomSource != null) {
			if (criAtomSource.cueSheet == SheetIncludeBattle) {
				if (cueName.IndexOf("_loop") >= 0) {
					criAtomSource.Play(StopLoopPre + cueName);
				} else {
					criAtomSource.Stop();
				}
			} else {
				criAtomSource.Stop();
			}
		}
	}
	
	/// <summary>
	/// まだ再生中のSEを停止する
	/// </summary>
	public void StopUniqueSoundAll() {
		foreach (KeyValuePair<string, CriAtomSource> pair in dictCueNameToSource) {
			// Passes remove=false because removing from the dictionary during foreach would throw
			// InvalidOperationException.
			StopSoundByUnique(pair.Key, false);
		}
	}
	
	/// <summary>
	/// BGMのボリュームをフェードさせる
	/// </summary>
	/// <param name="volume">Volume.</param>
	public void FadeForUniqueMusic(float volume = 1f) {
			// Only sets the target; DoFadeMusic moves toward it, e.g. going from 1 to 0 takes 16
			// frames at 0.06666 per frame.
			masterFadeDestVolume = volume;
	}
	
	/// <summary>
	/// SEのボリュームをフェードさせる
	/// </summary>
	/// <param name="cueName">Cue name.</param>
	/// <param name="volume">Volume.</param>
	public void FadeForUniqueSound(string cuename, float volume) {
		CriAtomSource criAtomSource = GetSourceByCueName(cuename);
		if (criAtomSource == null) {
			return;
		}
		// Only a Battle-sheet source still playing this cue is affected, and it is stopped.
		if (criAtomSource.cueSheet == SheetIncludeBattle) {
			criAtomSource.Stop();
		}
	}
	
	public void FadeForUniqueSoundAll(float volume = 1f) {
		// Only a target of 0 does anything: it stops every recorded sound.
		if (volume == 0) {
			StopUniqueSoundAll();
		}
	}
	
	/// <summary>
	/// 環境音のボリュームをフェードさせる
	/// </summary>
	/// <param name="volume">Volume.</param>
	public void FadeForEnvironmentalSound(float volume) {
		if (audioLoopPlayer == null) {
			return;
		}
		
			// The target is taken only while the loop player exists, which is the one player
			// DoFadeUnique fades.
			soundFadeDestVolume = volume;
	}
	
	/// <summary>
	/// 特定のUniqueSenundを一時停止する
	/// </summary>
	/// <param name="cueName">Cue name.</param>
	/// <param name="remove">Remove.</param>
	public void PauseForUniqueSound(string cueName, bool remove = true) {
		CriAtomSource criAtomSource = GetSourceByCueName(cueName, remove);
		if (criAtomSource == null) {
			return;
		}
		criAtomSource.Pause(true);
	}

	/// <summary>
	/// 特定のUniqueSenundの一時停止を再開する
	/// </summary>
	/// <param name="cueName">Cue name.</param>
	/// <param name="remove">Remove.</param>
	public void ResumeForUniqueSound(string cueName, bool remove = true) {
		CriAtomSource criAtomSource = GetSourceByCueName(cueName, remove);
		if (criAtomSource == null) {
			return;
		}
		criAtomSource.Pause(false);
	}
	
	/// <summary>
	/// SEを再生する、キューを更新する
	/// </summary>
	/// <returns>The unique voice in group.	/// <param name="soundSourceID">Sound source I.</param>.</returns>
	/// <param name="groupName">Group name.</param>
	public string PlayUniqueVoiceInGroupStopPre(string groupName, int soundSourceID, string sourceName = "") {

        if (soundSourceID <= 0)
        {
            return string.Empty;
        }

		// Stops the cue this group last started, then plays the new one and records it; an empty
		// result from a failed play is recorded too.
		if (dictGroupToCueName.ContainsKey(groupName)) {
			StopSoundByUnique(dictGroupToCueName[groupName]);
		}
        string cueName = this.PlaySoundReturnUniqueByID(soundSourceID, false, 1f, -1f, sourceName);
        CollectionHelper.Add(dictGroupToCueName,groupName, cueName);
		return cueName;
	}

    /// <summary>
    /// SEを再生する、キューを更新しない
    /// </summary>
    /// <returns>The unique voice in group.	/// <param name="soundSourceID">Sound source I.</param>.</returns>
    /// <param name="groupName">Group name.</param>
    public string PlayUniqueVoiceInGroupStopSelf(string groupName, int soundSourceID, string sourceName = "", bool noAddToGroup = false) {

        if (soundSourceID <= 0)
        {
            return string.Empty;
        }

        bool shouldPlay = false;
		if (dictGroupToCueName.ContainsKey(groupName)) {
			string cueName = dictGroupToCueName[groupName];
			// Refuses to play while the group's last cue is still playing on its source.
			if (CheckUnique(cueName)) {
				return string.Empty;
			}
            shouldPlay = true;
		} else {
            shouldPlay = true;

        }
        if (shouldPlay)
        {
            string cueName = this.PlaySoundReturnUniqueByID(soundSourceID, false, 1f, -1f, sourceName);
            // With noAddToGroup, the group keeps its previous cue, so later checks still test that
            // older cue.
            if (!noAddToGroup)
            {
                CollectionHelper.Add(dictGroupToCueName, groupName, cueName);

            }
            return cueName;
        }
        return string.Empty;
    }

    /// <summary>
    /// ポーズ時：実行中のSEを全部ポーズする
    /// </summary>
    public void PauseAllUniqueSound() {
		foreach (KeyValuePair<string, CriAtomSource> pair in dictCueNameToSource) {
			// remove=false keeps the dictionary unchanged while it is being enumerated.
			PauseForUniqueSound(pair.Key,false);
		}
	}

    /// <summary>
    /// ポーズ時：実行中のSEをポーズを解除する
    /// </summary>
    public void ResumeAllUniqueSound() {
		foreach (KeyValuePair<string, CriAtomSource> pair in dictCueNameToSource) {
			ResumeForUniqueSound(pair.Key,false);
		}
	}

	/// <summary>
	/// 既に再生中のSEかどうか確認する(falseならno)
	/// </summary>
	/// <returns><c>true</c>, if unique was checked , <c>false</c> otherwise.</returns>
	/// <param name="cueName">Cue name.</param>
	public bool CheckUnique(string cueName) {
		CriAtomSource criAtomSource = GetSourceByCueName(cueName);
		if (criAtomSource == null) {
			return false;
		} else {
			return true;
		}
	}
	
	#endregion API
	
	#region Main process
	// Update is called once per frame
	void  Update () {		
		// Uses a fixed step instead of elapsed time: 30 steps reach 0.9999, so the put-off sheet
		// cleanup runs every 31 frames at any frame rate.
		waitTime += 0.03333f;
		if (waitTime >= 1.0f) {
			waitTime = 0;
			RemoveSheetByList();
		}
		
		DoFadeUnique();
		DoFadeMusic();
	}
	
	/// <summary>
	/// BGMのフェード進行
	/// </summary>
	private void DoFadeMusic() {
		// Moves the fade factor 0.06666 per frame toward the target and snaps to the target when
		// it would overshoot, e.g. 0.5 to 1 takes 8 frames, since the 8th step reaches 1.03328.
		if (musicPlayer == null)
			return;
		
		if (masterFadeDestVolume != masterFadeVolume) {
			bool isSetVolume = false;
			
			if (masterFadeVolume > masterFadeDestVolume) {
				masterFadeVolume -= 0.06666f;
				musicPlayer.volume = masterFadeVolume * masterVolume;
				
				if (masterFadeVolume <= masterFadeDestVolume) {
					isSetVolume = true;
				}
			} else if (masterFadeVolume < masterFadeDestVolume) {
				masterFadeVolume += 0.06666f;
				musicPlayer.volume = masterFadeVolume * masterVolume;
				
				if (masterFadeVolume >= masterFadeDestVolume) {
					isSetVolume = true;
				}
			} else {
				isSetVolume = true;
			}
			
			if (isSetVolume == true) {
				masterFadeVolume = masterFadeDestVolume;
				musicPlayer.volume = masterFadeVolume * masterVolume;
			}
		}
	}
	
	/// <summary>
	/// UniqueSoundのフェード進行
	/// </summary>
	private void DoFadeUnique() {
		// Same stepping as DoFadeMusic, but for audioLoopPlayer only; named ambient players do not
		// follow this fade.
		if (audioLoopPlayer == null)
			return;
		
		if (soundFadeDestVolume != soundFadeVolume) {
			bool isSetVolume = false;
			
			if (soundFadeVolume > soundFadeDestVolume) {
				soundFadeVolume -= 0.06666f;
				audioLoopPlayer.volume = soundFadeVolume * soundVolume;
				
				if (soundFadeVolume <= soundFadeDestVolume) {
					isSetVolume = true;
				}
			} else if (soundFadeVolume < soundFadeDestVolume) {
				soundFadeVolume += 0.06666f;
				audioLoopPlayer.volume = soundFadeVolume * soundVolume;
				
				if (soundFadeVolume >= soundFadeDestVolume) {
					isSetVolume = true;
				}
			} else {
				isSetVolume = true;
			}
			
			if (isSetVolume == true) {
				soundFadeVolume = soundFadeDestVolume;
				audioLoopPlayer.volume = soundFadeVolume * soundVolume;
			}
		}
	}
	
	private void RemoveSheetByList() {
		for (int i = listRemoveSheet.Count - 1; i >= 0; i--) {
			// A queued sheet is unloaded only while voicePlayer still has that sheet assigned and
			// is no longer playing it.
			if (voicePlayer != null && voicePlayer.cueSheet == listRemoveSheet[i] && voicePlayer.status != CriAtomSource.Status.Playing) {
				RemoveCacheSoundID(listRemoveSheet[i]);
				CriAtom.RemoveCueSheet(listRemoveSheet[i]);
				listSheetNames.Remove(listRemoveSheet[i]);
				listRemoveSheet.RemoveAt(i);
			}
		}
	}
	
	
	/// <summary>
	/// CriAtomSourceを取得する
	/// </summary>
	/// <returns>CriAtomSource.</returns>
	/// <param name="cueName">Cue name.</param>
	/// <param name="remove">Remove.</param>
	private CriAtomSource GetSourceByCueName(string cueName, bool remove = true) {
		// Returns a source only if it still exists, is playing, and its current cue still equals
		// the key; shared players are given other cues, so old keys that point to them give null.
		// Destroyed entries are removed only when remove is true.
		if (dictCueNameToSource.ContainsKey(cueName)) {
			if (dictCueNameToSource[cueName] == null) {
				if (remove) {
					dictCueNameToSource.Remove(cueName);
				}
				return null;
			} else {
				if (dictCueNameToSource[cueName].status != CriAtomSource.Status.Playing) {
					return null;
				}
				if (dictCueNameToSource[cueName].cueName != cueName) {
					return null;
				}
				return dictCueNameToSource[cueName];
			}
		}
		return null;
	}
	#endregion Main process
    

    /// <summary>
    /// The sound of a quest mark appearing over an NPC's head.
    /// </summary>
    public const SoundTriggerType UI_NPCHeadTip = SoundTriggerType.QuestOpen;

    public void Play(SoundType type, SoundTriggerType triggerType)
    {
        // Plays the trigger with default arguments and drops the returned cue name.
        PlaySoundReturnUniqueByType(triggerType);
    }
}
