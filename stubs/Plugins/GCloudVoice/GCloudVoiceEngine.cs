// Stand-in for the GCloud voice SDK's engine (gcloud_voice.GCloudVoiceEngine): a plain voice service and
// microphone on this machine. Recording writes a silent WAV file as long as the recording; uploads are kept in
// a local folder under a new file id and downloads copied back from it; playback plays nothing; speech to text
// is not offered. Completion events are raised by the next Poll.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;

namespace gcloud_voice
{
    public class GCloudVoiceEngine : IGCloudVoice
    {
        const int SampleRate = 8000;
        // The answer to a call the service does not offer.
        const int NotOffered = 1;

        public override event ApplyMessageKeyCompleteHandler OnApplyMessageKeyComplete;
        public override event UploadReccordFileCompleteHandler OnUploadReccordFileComplete;
        public override event DownloadRecordFileCompleteHandler OnDownloadRecordFileComplete;
        public override event PlayRecordFilCompleteHandler OnPlayRecordFilComplete;

        readonly Queue<Action> completions = new Queue<Action>();
        readonly Stopwatch recordingClock = new Stopwatch();
        string recordingPath;
        bool paused;

        // The service's store of uploaded files, named by file id.
        static string StoreFolder
        {
            get { return Path.Combine(Application.persistentDataPath, "gcloud_voice_store"); }
        }

        public override int SetAppInfo(string appID, string appKey, string openID)
        {
            return 0;
        }

        public override int Init()
        {
            Directory.CreateDirectory(StoreFolder);
            return 0;
        }

        public override int SetMode(GCloudVoiceMode mode)
        {
            return 0;
        }

        public override int SetMaxMessageLength(int milliseconds)
        {
            return 0;
        }

        public override int ApplyMessageKey(int msTimeout)
        {
            completions.Enqueue(() => OnApplyMessageKeyComplete?.Invoke(GCloudVoiceCompleteCode.GV_ON_MESSAGE_KEY_APPLIED_SUCC));
            return 0;
        }

        public override int StartRecording(string filePath)
        {
            recordingPath = filePath;
            recordingClock.Restart();
            return 0;
        }

        public override int StopRecording()
        {
            if (recordingPath == null)
                return NotOffered;
            recordingClock.Stop();
            WriteSilence(recordingPath, (int)(recordingClock.Elapsed.TotalSeconds * SampleRate));
            recordingPath = null;
            return 0;
        }

        public override int UploadRecordedFile(string filePath, int msTimeout)
        {
            string fileID = Guid.NewGuid().ToString("N");
            bool stored = File.Exists(filePath);
            if (stored)
                File.Copy(filePath, Path.Combine(StoreFolder, fileID));
            completions.Enqueue(() => OnUploadReccordFileComplete?.Invoke(
                stored ? GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_DONE : GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_ERROR, filePath, fileID));
            return 0;
        }

        public override int DownloadRecordedFile(string fileID, string downloadFilePath, int msTimeout)
        {
            string storedPath = Path.Combine(StoreFolder, fileID);
            bool found = File.Exists(storedPath);
            if (found)
                File.Copy(storedPath, downloadFilePath, true);
            completions.Enqueue(() => OnDownloadRecordFileComplete?.Invoke(
                found ? GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_DONE : GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_ERROR, downloadFilePath, fileID));
            return 0;
        }

        public override int PlayRecordedFile(string downloadFilePath)
        {
            completions.Enqueue(() => OnPlayRecordFilComplete?.Invoke(GCloudVoiceCompleteCode.GV_ON_PLAYFILE_DONE, downloadFilePath));
            return 0;
        }

        public override int SpeechToText(string fileID, int language, int msTimeout)
        {
            return NotOffered;
        }

        /// <summary>Raises the completion events of the calls made since the last poll, unless paused.</summary>
        public override int Poll()
        {
            for (int count = paused ? 0 : completions.Count; count > 0; count--)
                completions.Dequeue()();
            return 0;
        }

        public override int Pause()
        {
            paused = true;
            return 0;
        }

        public override int Resume()
        {
            paused = false;
            return 0;
        }

        // 16-bit mono PCM of zeros.
        static void WriteSilence(string path, int samples)
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write("RIFF".ToCharArray());
                writer.Write(36 + samples * 2);
                writer.Write("WAVEfmt ".ToCharArray());
                writer.Write(16);
                writer.Write((short)1);
                writer.Write((short)1);
                writer.Write(SampleRate);
                writer.Write(SampleRate * 2);
                writer.Write((short)2);
                writer.Write((short)16);
                writer.Write("data".ToCharArray());
                writer.Write(samples * 2);
                writer.Write(new byte[samples * 2]);
            }
        }
    }
}
