using UnityEngine;

/// <summary>
/// 关闭的动画显示在最上层
/// </summary>

public class LoadingCloud : MonoBehaviour {

    public Animator mAniamtor;



    public void PlayIn() {
		// This only activates the object and makes no explicit Play call.
		NGUITools.SetActive (this.gameObject, true);
    }

    public void PlayOut() {
        // The animator needs a state named "Out".
        mAniamtor.Play("Out");
    }

    /// <summary>
    /// 关闭动画播放完毕 开始执行加载
    /// </summary>
    public void OnPlayInEnd() {
        LoadManager.ExecuteLoading();
    }

    /// <summary>
    /// 打开动画播放完毕 销毁加载界面
    /// </summary>
    public void OnPlayOutEnd() {
        LoadManager.DestroyLoading();
    }
}
