// Stand-in for the GCloud voice SDK's engine interface (gcloud_voice.IGCloudVoice) with the enums and
// completion events src/ChatVoiceHelper.cs uses. Calls answer 0 on success.
namespace gcloud_voice
{
    public abstract class IGCloudVoice
    {
        /// <summary>
        /// Messages is the only mode here and gets the value 0. The GCloud voice SDK's mode enum
        /// also lists real-time and other modes, so casting a mode to int need not match the SDK.
        /// </summary>
        public enum GCloudVoiceMode
        {
            Messages,
        }

        public enum GCloudVoiceCompleteCode
        {
            GV_ON_MESSAGE_KEY_APPLIED_SUCC,
            GV_ON_UPLOAD_RECORD_DONE,
            GV_ON_UPLOAD_RECORD_ERROR,
            GV_ON_DOWNLOAD_RECORD_DONE,
            GV_ON_DOWNLOAD_RECORD_ERROR,
            GV_ON_PLAYFILE_DONE,
            GV_ON_STT_SUCC,
        }

        public delegate void ApplyMessageKeyCompleteHandler(GCloudVoiceCompleteCode code);
        public delegate void UploadReccordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid);
        public delegate void DownloadRecordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid);
        public delegate void PlayRecordFilCompleteHandler(GCloudVoiceCompleteCode code, string filepath);

        // Raised from Poll, as the SDK does.
        public abstract event ApplyMessageKeyCompleteHandler OnApplyMessageKeyComplete;
        public abstract event UploadReccordFileCompleteHandler OnUploadReccordFileComplete;
        public abstract event DownloadRecordFileCompleteHandler OnDownloadRecordFileComplete;
        public abstract event PlayRecordFilCompleteHandler OnPlayRecordFilComplete;

        public abstract int SetAppInfo(string appID, string appKey, string openID);
        public abstract int Init();
        public abstract int SetMode(GCloudVoiceMode mode);
        public abstract int SetMaxMessageLength(int milliseconds);
        public abstract int ApplyMessageKey(int msTimeout);
        public abstract int StartRecording(string filePath);
        public abstract int StopRecording();
        public abstract int UploadRecordedFile(string filePath, int msTimeout);
        public abstract int DownloadRecordedFile(string fileID, string downloadFilePath, int msTimeout);
        public abstract int PlayRecordedFile(string downloadFilePath);
        public abstract int SpeechToText(string fileID, int language, int msTimeout);
        public abstract int Poll();
        public abstract int Pause();
        public abstract int Resume();
    }
}
