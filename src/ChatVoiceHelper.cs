/*
 * Records, uploads, downloads and plays short voice chat messages through the GCloud voice engine,
 * and posts each uploaded file id to the game server as a chat message. The instance stored by
 * Start runs the coroutines. Init runs lazily before the first message-key request: it subscribes
 * the engine's completion callbacks and rebuilds the voice folders under persistent data. Sending
 * goes StartRecord, StopRecord, UploadRecordedFile, then the upload callback sends the request.
 * Receiving goes DownloadAndPlay, the download callback, then _PlayFile. All shared state is
 * static: the key state, the record and download maps, and the current file name.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using gcloud_voice;
using UnityEngine;
using System.Collections;
using Destiny.Framework;
using System.Collections.Generic;
using static gcloud_voice.IGCloudVoice;
using Destiny.Game;

public class ChatVoiceHelper : MonoBehaviour
{
    private static string appid = "YOUR_APP_ID";
    private static string appkey = "YOUR_APP_KEY";
    /// <summary>
    /// Message length cap in milliseconds as StopRecord reads it: 10000 rejects clips over 10
    /// seconds. The engine itself is given 500 ms more.
    /// </summary>
    private static int maxMessageLength = 10000;

    /// <summary>
    /// Key state: -1 means never requested, 0 means a request is pending (or failed, with
    /// applyError set), and 1 means applied.
    /// </summary>
    public static int IsApply = -1;
    private static bool applyError = false;
    static IGCloudVoice voiceEngine = null;
    static string file_path = null;
    static string record_dir = null;
    static string download_dir = null;
    static string currentRecordFileName = null;
    /// <summary>
    /// Seconds since the last record start. Update adds to it every frame and __StartRecord resets
    /// it, so it is only meaningful between a start and a stop.
    /// </summary>
    static double recordTime = 0;

    /// <summary>
    /// Keyed by the full record path. The upload callback finds the channel and duration of an
    /// uploaded file here.
    /// </summary>
    static Dictionary<string, ChatRecord> fileName_record = new Dictionary<string, ChatRecord>();
    /// <summary>
    /// Maps a server file id to its local download name, so a replayed message is played from disk
    /// instead of being downloaded again.
    /// </summary>
    static Dictionary<string, string> fileId_guid = new Dictionary<string, string>();
    public static bool Recording = false;
    static string uploadSuccessFileId = null;
    static bool Playing = false;
    /// <summary>
    /// Set in Start. The static StartRecord and DownloadAndPlay start their coroutines on it, so
    /// they need Start to have run first.
    /// </summary>
    static ChatVoiceHelper voiceObject = null;

    void Start()
    {
        voiceObject = this;
    }

    void Init()
    {
        // Because the engine is stored statically, callback wiring and the directory wipe happen
        // only on the first call.
        if (voiceEngine != null)
            return;
        Debug.Log("record path is :" + file_path);
        voiceEngine = GCloudVoice.GetEngine();
        voiceEngine.OnApplyMessageKeyComplete += OnApplyMessageKeyComplete;
        voiceEngine.OnUploadReccordFileComplete += OnUploadReccordFileComplete;
        voiceEngine.OnDownloadRecordFileComplete += OnDownloadRecordFileComplete;
        voiceEngine.OnPlayRecordFilComplete += OnPlayRecordFileComplete;
        voiceEngine.SetAppInfo("YOUR_VOICE_APP_ID", "YOUR_VOICE_APP_KEY", LocalCache.Gamer.GamerID);
        // Mode and maximum length are set only when engine initialisation returns 0. The folders
        // below are set up either way.
        if (voiceEngine.Init() == 0)
        {
            voiceEngine.SetMaxMessageLength(maxMessageLength + 500);
            voiceEngine.SetMode(GCloudVoiceMode.Messages);
        }

        file_path = Application.persistentDataPath + "/voice/";
        record_dir = file_path + "record/";
        download_dir = file_path + "download/";
        // The whole voice tree, including earlier recordings and downloads, is removed. A deletion
        // error is swallowed so that the folders are still created.
        DirectoryInfo rootDir = new DirectoryInfo(file_path);
        try
        {
            deleteDirs(rootDir);
        }
        catch (Exception e)
        {
        }

        Directory.CreateDirectory(file_path);
        Directory.CreateDirectory(record_dir);
        Directory.CreateDirectory(download_dir);

    }

    public void OnApplyMessageKeyComplete(GCloudVoiceCompleteCode code)
    {
        // On failure IsApply stays at 0, and applyError ends the wait loop in WaitForVoiceApply.
        if (code != GCloudVoiceCompleteCode.GV_ON_MESSAGE_KEY_APPLIED_SUCC)
        {
            UIManager.ShowMessage(TranslationHelper.Translate("Msg_Voice_Init_Fail"),false);
            applyError = true;
        }
        else
        {
            Debug.Log("GCloudVoiceCompleteCode " + code);
            IsApply = 1;
        }
    }

    /// <summary>
    /// on Record file uploaded complete.
    /// </summary> 

    public void OnUploadReccordFileComplete(GCloudVoiceCompleteCode code, string filepath, string fileid)
    {
        LogHelper.Log("OnUploadReccordFileComplete : " + fileid+" code:"+code);

        // Cleared for every result code, so UploadRecordedFile does nothing until a new recording
        // starts.
        currentRecordFileName = null;
        if (code == GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_DONE)
        {
            uploadSuccessFileId = fileid;
            ChatRecord value = null;
            // The engine reports the same full path that __StartRecord registered, so the record
            // is found by that path.
            fileName_record.TryGetValue(filepath, out value);
            //send message
            UnityEngine.Debug.Log(fileid);
            UnityEngine.Debug.Log(filepath);
            UnityEngine.Debug.Log(value.time);
            ChatSoundMessage msg = new ChatSoundMessage
            {
                SoundUniqueID = fileid,
                Time = value.time,
                Mode = ChatMode.OnlySound
            };
            // The path holds the gamer id and the channel. The data list parallels it with the
            // serialized passport and message.
            List<string> path = new List<string>
            {
                LocalCache.Gamer.GamerID.ToString(),
                value.channel
            };
            List<byte[]> data = new List<byte[]>
            {
                SerializationHelper.Serialize<object>(LocalCache.Gamer.Passport),
                SerializationHelper.Serialize(msg)
            };
            ClientHelper.SendRequestData((int)GameRequestType.ChatSendSoundMessage, path, data);
        }
    }




    /// <summary>
    /// on file downloaded complete.
    /// </summary> 
    public void OnDownloadRecordFileComplete(GCloudVoiceCompleteCode code, string filepath, string fileid)
    {
        if (code == GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_DONE)
        {
            // Playback uses the local path that _DownloadAndPlay chose for this file id.
            _PlayFile(filepath);
            Debug.Log("Play : " + filepath);
        }
        else
        {
            // Dropping the mapping makes the next request for this id download again rather than
            // play a missing file.
            fileId_guid.Remove(fileid);
            UIManager.ShowMessage(TranslationHelper.Translate("Msg_Voice_Download_Fail"));
        }
    }

    public void OnPlayRecordFileComplete(GCloudVoiceCompleteCode code, string filepath)
    { 
        if (code == GCloudVoiceCompleteCode.GV_ON_PLAYFILE_DONE)
        {

        }
        // Runs for every result code, so failed playback also restores the music and ambient sound
        // that _PlayFile faded to 0.
        Playing = false;
        SoundManager.Instance.FadeForUniqueMusic(1);
        SoundManager.Instance.FadeForEnvironmentalSound(1);
        Debug.Log("Play Complete : " + filepath);
    }

    public void OnSpeechToText(GCloudVoiceCompleteCode code, string fileID, string result)
    {
        if (code == GCloudVoiceCompleteCode.GV_ON_STT_SUCC)
        {
            
        }
        else
        {
            UIManager.ShowMessage("音频文字翻译失败");
        }
    }

    void Pause()
    {
        if (voiceEngine == null)
            return;
        voiceEngine.Pause();
    }

    public static void Resume()
    {
        if (voiceEngine == null)
            return;
        voiceEngine.Resume();
    }

    // Update is called once per frame
    void Update()
    {
        if (voiceEngine == null)
            return;
        recordTime += Time.deltaTime;
        int ret = voiceEngine.Poll();
    }
    /// <summary>
    /// Initialises the engine if needed and requests a key, then yields once per frame until the
    /// key is applied or the failure flag is set. There is no other exit.
    /// </summary>
    public IEnumerator WaitForVoiceApply()
    {
        if (voiceEngine == null)
        {
            voiceObject.Init();
        }
        ApplyMessageKey();
        // The flags are reset after the request is issued. The completion callback then sets one
        // of them.
        applyError = false;
        IsApply = 0;
        while (true)
        {
            if (applyError)
                break;
            if (IsApply != 1)
            {
                yield return null;
            }
            else
            {
                break;
            }
        }

    }
    static public void StartRecord(string channel,string targetGamerId)
    {
        // Only the never-requested state goes through the coroutine. With IsApply at 0 (pending),
        // __StartRecord runs at once and records nothing, so the press is dropped.
        if (IsApply == -1)
        {
            voiceObject.StartCoroutine(voiceObject._StartRecord(channel,targetGamerId));
        }
        else
        {
            voiceObject.__StartRecord(channel, targetGamerId);
        }
    }

    /// <summary>
    /// When it waits, __StartRecord still rechecks the outcome, so a failed key request records
    /// nothing.
    /// </summary>
    IEnumerator _StartRecord(string channel, string targetGamerId)
    {
        if (IsApply != 1)
        {
            yield return WaitForVoiceApply();
        }
        __StartRecord(channel, targetGamerId);
    }

    void __StartRecord(string channel,string targetGamerId)
    {
        if (applyError)
            return;
        if (IsApply == 1)
        {
            Recording = true;
            LogHelper.Log("_StartRecord");
            // File name is whole Unix seconds plus a unique suffix, so two starts within the same
            // second produce different names.
            TimeSpan cha = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0));
            string fileName = Convert.ToInt64(cha.TotalSeconds).ToString() + "_" + Guid.NewGuid().ToString("N");
            currentRecordFileName = fileName;
            Debug.Log(currentRecordFileName);
            // A start whose name is already registered is dropped after Recording has already been
            // set to true.
            if (fileName_record.ContainsKey(record_dir + currentRecordFileName))
                return;
            LogHelper.Log(record_dir + currentRecordFileName);
            voiceEngine.StartRecording(record_dir + currentRecordFileName);
            ChatRecord r = new ChatRecord();
            r.channel = channel;
            r.target = targetGamerId;
            r.fileName = record_dir + currentRecordFileName;
            // Channel and target are stored now. The duration is filled in by StopRecord once the
            // clip is accepted.
            fileName_record.Add(record_dir + currentRecordFileName, r);
            recordTime = 0;
        }

    }

	public static void ApplyMessageKey()
	{
        if (voiceEngine == null)
            return;
		voiceEngine.ApplyMessageKey(5000);
	}

    /// <summary>
    /// Returns true only for a clip between 1.2 seconds and maxMessageLength/1000 seconds. For
    /// example, 0.8 s or 12 s is rejected and 5 s is stored as the record's time. The flag b only
    /// controls the too-short message.
    /// </summary>
    public static bool StopRecord(bool b)
    {
        if (voiceEngine == null)
            return false;
        if (!Recording)
            return false;
        if (IsApply != 1)
            return false;
        // Cleared before the length checks, so a rejected clip still stops the engine's recording.
        Recording = false;
		LogHelper.Log("StopRecord");
		voiceEngine.StopRecording();

        if (recordTime < 1.2f)
        {
            if (b)
                UIManager.ShowMessage(TranslationHelper.Translate("Msg_Voice_Too_Short"), false);
            return false;
        }else if (recordTime > maxMessageLength / 1000.0f)
        {
            UIManager.ShowMessage(TranslationHelper.Translate("Msg_Voice_Too_Long"), false);
            return false;
        }
        else
        {
            ChatRecord r=null;
            fileName_record.TryGetValue(record_dir + currentRecordFileName,out r);
            if(r != null)
            {
                r.time = recordTime;
            }
        }
        return true;
    }

	/// <summary>
	/// Uploads whichever file currentRecordFileName names. This is the most recent start, until an
	/// upload completion clears it.
	/// </summary>
	public static void UploadRecordedFile()
	{
        if (voiceEngine == null)
            return;
        if (currentRecordFileName != null)
		{
			LogHelper.Log("_uploadRecordFile");
			LogHelper.Log(record_dir + currentRecordFileName);
			LogHelper.Log(File.Exists(record_dir + currentRecordFileName));
			voiceEngine.UploadRecordedFile(record_dir + currentRecordFileName, 60000);
		}
	}
    public static void DownloadAndPlay(string fileId)
    {
        // The play is registered in ChatCache before any download or key wait.
        ChatCache.Instance.AddSoundPlay(fileId);
        voiceObject.StartCoroutine( voiceObject._DownloadAndPlay(fileId));
    }
    IEnumerator _DownloadAndPlay(string fileId)
    {
        if (IsApply != 1)
        {
            yield return WaitForVoiceApply();
        }
        if (applyError)
            yield break;
        if (IsApply == 1)
        {
            // A known id plays the already downloaded file. An unknown one gets a fresh GUID file
            // name, which is stored before the download starts.
            if (fileId_guid.ContainsKey(fileId))
            {
                string _guid = fileId_guid.Get(fileId);
                _PlayFile(download_dir + _guid);
            }
            else
            {
                string _guid = Guid.NewGuid().ToString();
                fileId_guid.Add(fileId, _guid);
                voiceEngine.DownloadRecordedFile(fileId, download_dir + _guid, 10000);
            }
        }
    }

    void _PlayFile(string filePath)
    {

        // Fading happens only when playback starts from idle. A second file played meanwhile does
        // not fade again, and Playing is reset only by the play-complete callback.
        if (!Playing)
        {
            Playing = true;
            SoundManager.Instance.FadeForUniqueMusic(0);
            SoundManager.Instance.FadeForEnvironmentalSound(0);
        }
        voiceEngine.PlayRecordedFile(filePath);
    }

	public static void voiceToText(string fileId)
	{
        if (voiceEngine == null)
            return ;
        voiceEngine.SpeechToText(fileId, 0, 6000);
	}

    /// <summary>
    /// Deletes depth first: subfolders, then files, then the folder itself, which must be empty by
    /// then. Exceptions propagate to the caller.
    /// </summary>
    static void deleteDirs(DirectoryInfo dirs)
    {
        if (dirs == null || dirs.Exists == false)
            return;

        DirectoryInfo[] subDirs = dirs.GetDirectories();
        if (subDirs != null)
        {
            for (int i = 0; i < subDirs.Length; i++)
            {
                if (subDirs[i] != null)
                {
                    deleteDirs(subDirs[i]);
                }
            }
            subDirs = null;
        }

        FileInfo[] files = dirs.GetFiles();

        if (files != null)
        {
            for (int i = 0; i < files.Length; i++)
            {
                if (files[i] != null)
                {
                    Debug.Log("删除文件:" + files[i].FullName + "__over");
                    files[i].Delete();
                    files[i] = null;
                }
            }
            files = null;
        }
        Debug.Log("删除文件夹:" + dirs.FullName + "__over");
        dirs.Delete();

    }

}

/// <summary>
/// Per-recording data: the full record path, the accepted duration in seconds, the chat channel and
/// the target gamer id.
/// </summary>
public class ChatRecord
{
    public string fileName;
    public double time;
    public string channel;
    public string target;
}
