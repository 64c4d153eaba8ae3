/*
 * A MonoBehaviour whose Start and Update hooks are empty.
 */
using UnityEngine;

public class GuildActivityView : MonoBehaviour {
    #region 事件
    void Start()
    {

    }

    void Update()
    {

    }
    #endregion
}
