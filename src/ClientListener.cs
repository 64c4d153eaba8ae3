/*
 * Sets up, once, a scene-surviving object that carries the client's long-lived components, plus a
 * second surviving object for chat voice audio. getInstance runs initialize on its first call,
 * marks both objects to outlive scene loads and returns the ClientListener component attached to
 * the first object. The static getters hand out the two objects, and MsgListener finds the notify
 * listener on the first one.
 */
using UnityEngine;
using Destiny;
using Destiny.Core;


public class ClientListener : MonoBehaviour
{

    private static bool hasCreated = false;
    private static GameObject clientListenerObj, audioToTextObj;
    private static ClientListener clientListener;

    public static ClientListener getInstance()
    {
        // Setup is guarded by the flag rather than a null check, so later calls only return the
        // stored reference and never run initialize again.
        if (!hasCreated)
        {
            initialize();


            DontDestroyOnLoad(clientListenerObj);
            DontDestroyOnLoad(audioToTextObj);

            hasCreated = true;
        }
        return clientListener;
    }


    public static GameObject GetListenerObj()
    {
        return clientListenerObj;
    }
    public static GameObject GetAudioToTextObj()
    {
        return audioToTextObj;
    }

    static void initialize()
    {
        SoundManager.CreateSoundPool();
        clientListenerObj = new GameObject("ClientListener");
        DontDestroyOnLoad(clientListenerObj);
        // The instance getInstance returns is this added component, because MonoBehaviours are
        // created through AddComponent, not constructed directly.
        clientListener = clientListenerObj.AddComponent<ClientListener>();
        ClientModule clientModule = clientListenerObj.AddComponent<ClientModule>();
        TimerControl timerControl = clientListenerObj.AddComponent<TimerControl>();
        ClientLogControl clientLogControl = clientListenerObj.AddComponent<ClientLogControl>();
        NotifyManager notifyManager = clientListenerObj.AddComponent<NotifyManager>();
        MSGNotifyListener mn = clientListenerObj.AddComponent<MSGNotifyListener>();
        // The notify listener's duration is set to half a second right after it is added.
        mn.duration = .5f;
        DataListener data = clientListenerObj.AddComponent<DataListener>();
        BubbleManager bm = clientListenerObj.AddComponent<BubbleManager>();
        ChatVoiceHelper vt = clientListenerObj.AddComponent<ChatVoiceHelper>();
        RedPointListener lk = clientListenerObj.AddComponent<RedPointListener>();
        NotificationMananger mananger = clientListenerObj.AddComponent <NotificationMananger>();
        ShareManager share = clientListenerObj.AddComponent<ShareManager>();
        ImageNoticeController imc = clientListenerObj.AddComponent<ImageNoticeController>();
        // Chat voice is recorded, decoded and played on an object of its own.
        audioToTextObj = new GameObject("AudioToText");
        // The AudioSource goes on the same object as AudioToText, apart from the listener object.
        audioToTextObj.AddComponent<AudioSource>();
        audioToTextObj.AddComponent<AudioToText>();
        BuglyAgent.ConfigDebugMode (true);
        BuglyAgent.InitWithAppId ("YOUR_BUGLY_APP_ID");
        // The SDK component is added last, after crash reporting has been configured.
        SDK sdk = clientListenerObj.AddComponent<SDK>();
    }

    public MSGNotifyListener MsgListener
    {
        get
        {
            // Before getInstance has run there is no object to search, so this returns null;
            // otherwise the component is looked up again on every access, not cached.
            if (clientListenerObj == null)
                return null;

            return clientListenerObj.GetComponent<MSGNotifyListener>();
        }
    }
}
