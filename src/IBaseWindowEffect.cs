using UnityEngine;
/// <summary>
/// The default bodies do nothing. Overrides must call open or close themselves.
/// </summary>
public abstract class IBaseWindowEffect
{
    /// <summary>
    /// 关闭动画
    /// <para>必须调用close方法</para>
    /// </summary>
    public virtual void FadeOut()
    {
    }
    /// <summary>
    /// 打开动画
    /// <para> 必须调用open方法</para>
    /// </summary>
    public virtual void FadeIn()
    {
    }
}
