using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;

public class AudioToText : MonoBehaviour {

#if UNITY_IOS
	[DllImport("__Internal")]
	private static extern void unity_record (byte[] path);
	
	[DllImport("__Internal")]
	private static extern void unity_stop ();
	
	[DllImport("__Internal")]
	private static extern void unity_cancel ();
#endif

    public delegate void DelegateGetText(string strText);
    public DelegateGetText OnGetTextCallback;

    public delegate void DelegateGetTextAndData(string strText,byte[] data,int samplingRate);
    public DelegateGetTextAndData OnGetTextDataCallback;

    /// <summary>
    /// 采样率
    /// </summary>
    const int voiceSamplingRage = 8000;

    /// <summary>
    /// 录制时间
    /// </summary>
    const int recordTime = 15;

    string currentText;
    string voicePath;
    string dirPath;
    AudioClip clip;
    float musicVolume = 0;
    bool musicLowered = false;

#if UNITY_ANDROID
    AndroidJavaClass jc;
    AndroidJavaObject jo;
#endif

	// Use this for initialization
	void Start () {
        dirPath = Application.persistentDataPath + "/";
        voicePath = dirPath + "iat.wav";
		#if UNITY_ANDROID
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		#endif
    }

	public void StartSoundToTextVoice() {
#if UNITY_EDITOR
		Debug.Log("We need android or ios platform");
#elif UNITY_ANDROID
        jo.Call("ClickVoice", voicePath);
#elif UNITY_IOS
		byte[] _path = Encoding.UTF8.GetBytes(voicePath);
		unity_record(_path);
#else
		Debug.Log("We need android or ios platform");
#endif
    }
	
	public void StopSoundToTextVoice() {
#if UNITY_ANDROID
		jo.Call("StopVoice");
#elif UNITY_IOS
		unity_stop();
#endif
    }

	public void CancelSoundToTextVoice() {
#if UNITY_IOS
		unity_cancel();
#endif
    }

    /// <summary>
    /// sdk调用结果
    /// </summary>
    /// <param name="str"></param>
    public void GetResult(string str)
    {
        if (!str.Trim().Equals(string.Empty))
        {
            if (str.IndexOf('{')==-1)
            {
                if (OnGetTextCallback != null)
                {
                    OnGetTextCallback(str);
                }

                if (OnGetTextDataCallback != null)
                {
                    currentText = str;
                    StartCoroutine(ReadWav());
                }
            }
        }
    }

    /// <summary>
    /// 写wav文件
    /// </summary>
    void WriteWavFile()
    {
        string pcmPath = dirPath + "iat.pcm";
        try
        {
            List<byte> byteInfo = new List<byte>();

            byte[] pcmBytes = File.ReadAllBytes(pcmPath);
            int totalLen = pcmBytes.Length;

            byte[] bytePiece = Encoding.Default.GetBytes("RIFF");
            ToList(byteInfo, bytePiece);

            int fileLength = totalLen + 36;
            bytePiece = System.BitConverter.GetBytes(fileLength);
            ToList(byteInfo, bytePiece);

            bytePiece = Encoding.Default.GetBytes("WAVE");
            ToList(byteInfo, bytePiece);

            bytePiece = Encoding.Default.GetBytes("fmt ");
            ToList(byteInfo, bytePiece);

            bytePiece = System.BitConverter.GetBytes(16);
            ToList(byteInfo, bytePiece);

            bytePiece = System.BitConverter.GetBytes((short)1);
            ToList(byteInfo, bytePiece);

            bytePiece = System.BitConverter.GetBytes((short)1);
            ToList(byteInfo, bytePiece);

            bytePiece = System.BitConverter.GetBytes(16000);//sampleRate
            ToList(byteInfo, bytePiece);

            bytePiece = System.BitConverter.GetBytes(16000 * 1 * 16 / 8);
            ToList(byteInfo, bytePiece);

            bytePiece = System.BitConverter.GetBytes((short)(1 * 16 / 8));
            ToList(byteInfo, bytePiece);

            bytePiece = System.BitConverter.GetBytes((short)16);
            ToList(byteInfo, bytePiece);

            bytePiece = Encoding.Default.GetBytes("data");
            ToList(byteInfo, bytePiece);

            bytePiece = System.BitConverter.GetBytes(totalLen);
            ToList(byteInfo, bytePiece);

            ToList(byteInfo, pcmBytes);

            byte[] bytes = byteInfo.ToArray();
            File.WriteAllBytes(voicePath, bytes);
        }
        catch
        {

        }
        StartCoroutine(ReadWav());
    }

    void ToList(List<byte> list,byte[] bytes){
        int length = bytes.Length;
        for (int i = 0; i < length; i++)
        {
            list.Add(bytes[i]);
        }
    }

    /// <summary>
    /// 读wav文件
    /// </summary>
    /// <returns></returns>
    IEnumerator ReadWav()
    {
#if UNITY_EDITOR
        Debug.Log("We need android or ios platform");
        yield break;
#else
        using (WWW www = new WWW("file://" + voicePath))
        {
            while (!www.isDone)
            {
                if (www.error != null)
                {
                    break;
                }
                yield return new WaitForSeconds(0.1f);
            }

            if (www.error != null)
            {
                OnGetTextDataCallback(currentText, null, voiceSamplingRage);
                yield return false;
            }else{
                clip = www.audioClip;
                int samplingRate=(int)(clip.samples*clip.channels/clip.length);
                float[] samples=new float[clip.samples*clip.channels];
                clip.GetData(samples,0);
                int length=samples.Length;
                if(length>0){
                    byte[] soundData= VoiceHelper.Compress(samples,(int)(clip.length*samplingRate));
#if UNITY_IPHONE
                    //暂时屏蔽玩家语音
                    OnGetTextDataCallback(currentText, null, samplingRate);
#else
                    OnGetTextDataCallback(currentText, soundData, samplingRate);
#endif
                }
            }
        }
#endif
    }
    
    /// <summary>
    /// 根据字节生成clip
    /// </summary>
    /// <param name="soundData"></param>
    /// <param name="samplingRage"></param>
    /// <returns></returns>
    public AudioClip GetDataToClip(byte[] soundData, int samplingRage)
    {
        Logger.Log(new object[] { string.Format("GetDataToClip, {0}, {1}", soundData!=null?soundData.Length:0, samplingRage) });
        try
        {
            if(soundData==null){
                return null;
            }
            float[] samples = VoiceHelper.UnCompress(soundData);
            if(samples==null){
                return null;
            }
            
            AudioClip clip = AudioClip.Create("clipname", samples.Length, 1, samplingRage, false);
            clip.SetData(samples, 0);
            return clip;
        }
        catch (System.Exception e)
        {
            Logger.Log(new object[] { e.ToString() });
            return null;
        }
    }

    /// <summary>
    /// 开始录制
    /// </summary>
    public void StartRecordVoice()
    {
        Microphone.End(null);
        clip = Microphone.Start(null, false, recordTime, voiceSamplingRage);
    }

    /// <summary>
    /// 结束录制，并且获取字节
    /// </summary>
    /// <returns></returns>
    public byte[] StopRecordVoice()
    {
        int length;
        int position = Microphone.GetPosition(null);
        if (Microphone.IsRecording(null))
        {
            if (position < voiceSamplingRage)
            {
                Microphone.End(null);
                return null;
            }
            float tt = position / voiceSamplingRage;
            length = (int)tt;
            length += 1;
        }
        else
        {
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

        byte[] soundData = VoiceHelper.Compress(samples, length * voiceSamplingRage);
        return soundData;
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="sec"></param>
    /// <param name="audioClip"></param>
    /// <returns></returns>
    public IEnumerator PlayAudio(float sec, AudioClip audioClip)
    {
        AudioSource audioSource = GetComponent<AudioSource>();
        audioSource.clip = audioClip;
        audioSource.Play();

        if (!musicLowered)
        {
            musicVolume = SoundManager.Instance.MusicVolume;
            musicLowered = true;
        }
        SoundManager.Instance.SetMusicVolume(0.1f);
        yield return new WaitForSeconds(sec);
        SoundManager.Instance.SetMusicVolume(musicVolume);
        musicLowered = false;
    }

    void OnDestroy()
    {
        if(musicVolume>0f)
        {
            SoundManager.Instance.SetMusicVolume(musicVolume);
        }
    }
}
