/*
 * Keeps a single live loading-screen root. Awake registers the component as the shared instance
 * and keeps it across scene loads. IsInLoading reports whether such an instance exists, and the
 * static Destroy removes it at once. PlayIn, PlayInNoLoad, PlayOut and SetProgress each forward to
 * the first non-null context in that method's own fixed order, so when several contexts are wired,
 * only the earliest one is driven. OnDestroy clears the instance and LoadManager.WindowRoot, then
 * broadcasts LoadingFinished.
 */
using Destiny.Framework;
using UnityEngine;

// loading
public class LoadingRoot : MonoBehaviour {

    public LoadingCloud CloudCtx;
    public LoadingWindow WindowCtx;

    public LoadingPKWindow PKCtx;

    public LoadingSecreWindow MjCtx;

    public LoadingGuildPointWindow GPCtx;

    /// <summary>
    /// The value lives in CacheManager, so IsInLoading and Destroy read the same slot that Awake
    /// and OnDestroy write.
    /// </summary>
    private static LoadingRoot instance {
        get{ return CacheManager.LoadingRoot_instance;}
        set{ CacheManager.LoadingRoot_instance = value;}
    }

    /// <summary>
    /// 是否在loading中
    /// </summary>
    /// <value><c>true</c> if is in loading; otherwise, <c>false</c>.</value>
    public static bool IsInLoading {
        get{ return instance != null;}
    }

    /// <summary>
    /// destroy instantly
    /// </summary>
    public static void Destroy () {
        if (instance != null) {
            DestroyImmediate(instance.gameObject);
        }
        instance = null;
    }

    private void Awake() {
        instance = this;
        DontDestroyOnLoad(this);
    }
    private void OnDestroy () {
        instance = null;
        LoadManager.WindowRoot = null;
        // Fires on every destruction of this component, including the DestroyImmediate issued by
        // the static Destroy.
        ClientNotifier.GetInstance().NotifyAll(GameLogType.LoadingFinished, null);
    }

    public void PlayIn() {
        // Order is CloudCtx, WindowCtx, MjCtx, GPCtx; PKCtx is not part of this chain.
        if (CloudCtx != null) {
            CloudCtx.PlayIn();
        }
        else if (WindowCtx != null) {
            WindowCtx.PlayIn();
        }
        else if (MjCtx != null) {
            MjCtx.PlayIn();
        }
        else if (GPCtx != null) {
            GPCtx.PlayIn();
        }
    }

    public void PlayInNoLoad() {
        // Passing false makes the window classes activate without starting their deferred
        // LoadManager.ExecuteLoading call; CloudCtx is not part of this chain.
        if (PKCtx != null) {
            PKCtx.PlayIn(false);
        }
        else if (WindowCtx != null) {
            WindowCtx.PlayIn(false);
        }
        else if (MjCtx != null) {
            MjCtx.PlayIn(false);
        }
        else if (GPCtx != null) {
            GPCtx.PlayIn(false);
        }
    }

    public void PlayOut() {
        // The only chain covering all five contexts, with CloudCtx first and then PKCtx.
        if (CloudCtx != null) {
            CloudCtx.PlayOut();
        }
        else if (PKCtx != null) {
            PKCtx.PlayOut();
        }
        else if (WindowCtx != null) {
            WindowCtx.PlayOut();
        }
        else if (MjCtx != null) {
            MjCtx.PlayOut();
        }
        else if (GPCtx != null) {
            GPCtx.PlayOut();
        }
    }

    public void SetProgress(int progress) {
        // Only the three window contexts receive progress; a cloud or PK root ignores it.
        if (WindowCtx != null) {
            WindowCtx.SetProgress(progress);
        }
        else if (MjCtx != null) {
            MjCtx.SetProgress(progress);
        }
        else if (GPCtx != null) {
            GPCtx.SetProgress(progress);
        }
    }

}
