/*
 * Moves a scene object, found by path, to a position given as comma-separated text over a duration
 * given as text. It then destroys itself and raises a NoviceEvent notification. A UIScrollView
 * target is moved in steps through MoveRelative from FixedUpdate; any other target gets an NGUI
 * TweenPosition added that runs once.
 */
using UnityEngine;
using Destiny.Framework;

public class NoviceTweenPosition : MonoBehaviour {
    public void SetData(string unitPath, string pos, string time)
    {
        GameObject unit = GameObject.Find(unitPath);
        if (unit == null) Logger.Log(new object[] { "Novice Not Find Unit" + unitPath });
       // The duration is read before the null return, so a missing unit still lets this helper
       // expire and notify after that time.
       _CheckDelay = float.Parse(time);
        if (unit == null) return;
        targetTrans = unit.transform;
        string[] values = StringHelper.SplitTrim(pos, ",");
        // pos must hold at least three numbers, x, y and z; each part goes through float.Parse.
        Vector3 end = new Vector3(float.Parse(values[0]), float.Parse(values[1]), float.Parse(values[2]));
        if (unit.GetComponent<UIScrollView>() != null)
        {
            _IsScrollView = true;
            scroll = unit.GetComponent<UIScrollView>();
            this.end = end;
            // Offset per tick is the total distance divided by the duration, times the 0.033 s
            // tick. Example: 10 units over 2 s gives 10 / 2 * 0.033 = 0.165 per tick.
            delta = (end - targetTrans.localPosition) / _CheckDelay * 0.033f;
        }
        else
        {
            TweenPosition tween = unit.AddComponent<TweenPosition>();
            tween.from = targetTrans.localPosition;
            tween.to = end;
            tween.style = UITweener.Style.Once;
            tween.duration = _CheckDelay;
        }
    }
    private float _CheckDelay = 1.0f;
    private float _Time;
    private string _MapID;
    private Transform targetTrans;
    private TweenPosition tween;
    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }
     private bool _IsScrollView;
     private Vector3 end;
    private UIScrollView scroll;
     private Vector3 delta;

	// Update is called once per frame
	void FixedUpdate () {
          // Time advances by a fixed 0.033 per FixedUpdate, the same tick used to compute delta.
          _Time += 0.033f;
          if (_IsScrollView)
          {
              scroll.MoveRelative(delta);
          }
        if (_Time > _CheckDelay)
        {
            Destroy(this.gameObject);
			// 通知相关脚本
			GameEvent e = new GameEvent();
			ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, e);
        }
	}
}
