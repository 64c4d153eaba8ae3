/*
 * Record captures up to ten seconds at 8000 Hz from the default microphone. EndRecord stops the
 * capture and compresses the samples through VoiceHelper. GetDataToClip turns those bytes back
 * into a mono clip at the same rate.
 */
using UnityEngine;

public class RecordVoice : MonoBehaviour {
	/// <summary>
	/// 录制时间
	/// </summary>
	const int recordTime=10;

	/// <summary>
	/// 采样频率
	/// </summary>
	int SamplingRate=8000;

	/// <summary>
	/// 音频数据
	/// </summary>
	AudioClip clip;

    public  void Record()
    {
        Microphone.End(null);
        clip = Microphone.Start(null, false, recordTime, SamplingRate);
    }

    public byte[] EndRecord()
    {
        int length;
        int position = Microphone.GetPosition(null);
        if (Microphone.IsRecording(null))
        {
            // A capture shorter than one second (fewer than 8000 samples) is dropped and returns
            // null.
            if (position < SamplingRate)
            {
                Microphone.End(null);
                return null;
            }
            // Integer division, then one extra second is added. For example, position 12000 gives
            // 12000/8000 = 1, so the length is 2 seconds.
            float tt = position / SamplingRate;
            length = (int)tt;
            length += 1;
        }
        else
        {
            // The clip stopped itself after filling, so all ten seconds are used.
            length = recordTime;
        }

        if (length > recordTime)
        {
            length = recordTime;
        }
        Microphone.End(null);

        if (length < 1)
        {
            return null;
        }

        float[] samples = new float[clip.samples * clip.channels];
        clip.GetData(samples, 0);

        byte[] soundData = VoiceHelper.Compress(samples, length * SamplingRate);
        return soundData;
    }

    public AudioClip GetDataToClip(byte[] soundData)
    {
        float[] samples = VoiceHelper.UnCompress(soundData);
        if (samples == null)
        {
            return null;
        }
        AudioClip clip = AudioClip.Create("clipname", samples.Length, 1, SamplingRate, false);
        clip.SetData(samples, 0);
        return clip;
    }
}
