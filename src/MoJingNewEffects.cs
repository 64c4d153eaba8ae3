/*
 * Two identical components forward OnEvent to OnChangeNotify, which must be assigned first because
 * it is invoked without a null check.
 */
using Destiny;
using Destiny.Game;
using System;
using UnityEngine;

public class MoJingNewBorderEffect : MonoBehaviour {
    public Action OnChangeNotify;

    // 绑定给新墨晶的边框：表现效果完成后再同步到UI数据，重绘
    public void OnEvent() {
        OnChangeNotify();
    }
}

public class MoJingNewIconEffect : MonoBehaviour {
    public Action OnChangeNotify;

    // 绑定给新墨晶的Icon：表现效果完成后再同步到UI数据，重绘
    public void OnEvent() {
        OnChangeNotify();
    }
}
