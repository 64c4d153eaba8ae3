/*
 * Splash screen: fades Img in, holds it, then loads NextScene, skipping the fade-out when
 * NextScene is "FirstLoad".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 游戏进入时闪屏
/// </summary>
public class Splash : MonoBehaviour
{
    /// <summary>
    /// 图片
    /// </summary>
    public GameObject Img;

    /// <summary>
    /// And “FirstLoad”
    /// 下一个场景
    /// </summary>
    public string NextScene;

    private void Start() {
        StartCoroutine(StartGame());
    }

    IEnumerator StartGame() {
        // Alpha snaps to 0, then tweens to 1 over 0.5 s; together with the waits, the image is
        // shown for about 1.5 s before leaving.
        TweenAlpha.Begin(Img, 0f, 0f);
        TweenAlpha.Begin(Img, 0.5f, 1);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(1f);


        if (NextScene != "FirstLoad")
        {
            TweenAlpha.Begin(Img, 0.5f, 0);
            yield return new WaitForSeconds(0.5f);
        }
        SceneManager.LoadScene(NextScene);

    }
}
