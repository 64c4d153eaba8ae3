/*
 * Marks a scene object as a tutorial tap target and lets tutorial code simulate a tap or press on
 * it. Each instance adds itself to a shared list on Awake, takes a creation number from a static
 * counter, and removes itself from the list on destroy. Simulated input goes out through
 * SendMessage. The step is then completed by posting a NoviceEvent, either at once or after a
 * delay that runs as a coroutine on the tutorial controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NoviceClickTag : MonoBehaviour
{
    public string Tag;

    public int CreateIndex = 0;
    static int _Index = 0;

    public static List<NoviceClickTag> AllTagList
    {
        get { return CacheManager.NoviceClickTag_AllTagList; }
        set { CacheManager.NoviceClickTag_AllTagList = value; }
    }

    void Awake()
    {
        // The counter is static, so numbers rise across all instances: the first tag created gets
        // 0 and the next gets 1.
        CreateIndex = _Index++;
        AllTagList.Add(this);
    }

    void OnDestroy()
    {
        AllTagList.Remove(this);
    }

    public void TriggerTouch(float delay)
    { 
        gameObject.SendMessage("OnClick", gameObject, SendMessageOptions.DontRequireReceiver);
        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceClick, new GameEvent());
        // The coroutine runs on the controller, so the delayed NoviceEvent still fires if this
        // object is disabled meanwhile.
        NoviceManager.Controller.StartCoroutine(WaitSeconds(delay));
        
    }

    public void TriggerPress(float delay)
    {
        gameObject.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        // An inactive object cannot run the PressOut coroutine, so the step completes at once and
        // OnPress false is never sent.
        if (gameObject.activeSelf)
        {
            NoviceManager.Controller.StartCoroutine(PressOut(delay));
        }
        else
        {
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }

    IEnumerator PressOut(float delay)
    {
        yield return new WaitForSeconds(delay);
        gameObject.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }

    static IEnumerator WaitSeconds(float sec)
    {
        // A delay of zero or less posts the event as soon as the coroutine starts.
        if (sec > 0)
        {
            yield return new WaitForSeconds(sec);
        }
        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }
}
