/*
 * Shows speech on the map and handles what happens when it ends. Both handlers observe
 * MiJingTalkToSelf, and the first argument picks one. A value of 0 shows a click-to-close bubble
 * above a player unit or tagged object; 1 hands a dialogue step to the shared dialogue player.
 * Input is disabled while a bubble talks. talk_OnFinish restores it and either continues to the
 * next event or tells item controllers that the talk with triggerTag has finished.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;

namespace Destiny.Mijing
{
    public class MijingTalkControl : MonoBehaviour  
    {
        /// <summary>
        /// Set only by the bubble handler; talk_OnFinish sends it, so the dialogue path reports the
        /// tag last stored here.
        /// </summary>
        private string triggerTag;
        public string lastID;
        public Transform lastTrans;
        public Destiny.Game.BubbleDialogueControl lastBubble;

        void Awake()
        {
            ClientNotifier.GetInstance().Bind<MijingTalkControl>(this);
            lastID = "";
        }

        void OnDestroy()
        {
            ClientNotifier.GetInstance().Unbind<MijingTalkControl>(this);
        }
        [Observer(GameLogType.MiJingTalkToSelf)]
        public void OnMiJingTalkToSelf(GameEvent evt)
        {
            int talkType = evt.GetInt(0);
            if (talkType != 0)
            {
                return;
            }
            string id = evt.GetString(1);
            string talk = evt.GetString(2);
            bool sameNext = evt.GetBool(3);
            triggerTag = evt.GetString(4);
            bool isOK = false;
            // Same speaker with a live bubble: only the text and SameNext change, and the bubble
            // keeps the OnFinish handler it already has.
            if (lastID != "" && id == lastID && lastBubble != null && lastTrans != null)
            {
                lastBubble.SetData(lastTrans, talk, 30, 0);
                lastBubble.SameNext = sameNext;
                isOK = true;
            }
            lastID = id;

            ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingCannotTouch, null);
            if (!isOK)
            {
                lastTrans = null;
                if (lastBubble != null)
                {
                    lastBubble.ForceDestroy();
                }
                lastBubble = null;
                // A gamer id wins over an object tag, and the first unit in that gamer's list is
                // the anchor.
                if (MijingCache.Instance.DictGamerIDToListUnits.ContainsKey(id))
                {
                    List<MijingPlayerController> list = MijingCache.Instance.DictGamerIDToListUnits[id];
                    if (list[0] != null)
                    {
                        lastTrans = list[0].transform;
                    }
                }
                else if (MijingCache.Instance.DictTagToGameObject.ContainsKey(id))
                {
                    var obj = MijingCache.Instance.DictTagToGameObject[id];
                    if(obj != null)
                        lastTrans = obj.transform;
                    
                }
                else
                {
                    // No speaker found: the talk ends immediately, restoring input and moving on.
                    talk_OnFinish();
                    return;
                }
                if (lastTrans == null)
                {
                    talk_OnFinish();
                    return;
                }

                Transform tUI = MijingUIFactory.CreateNGUI("Battle/Common/UI/BubbleChangtai",MijingUIFactory.DefaultPos, MijingUIContainer.Instance.BubblePanel.transform);

                Destiny.Game.BubbleDialogueControl bubble = tUI.GetComponent<Destiny.Game.BubbleDialogueControl>();
                bubble.uiCamera = MijingCache.Instance.UICamera;
                bubble.SetData(lastTrans, talk, 30, 0);
                //手动消失
                bubble.SetNeedClick(true);
                bubble.SameNext = sameNext;
                // The bubble reports its end through talk_OnFinish, the only way input comes back
                // on this path.
                bubble.OnFinish += new BubbleDialogueControl.DelegateFinish(talk_OnFinish);
                lastBubble = bubble;
            }
        }
        private void talk_OnFinish()
        {
            ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
            // When no further event is started, item controllers receive MijingTalkFinish with the
            // stored tag.
            if (!MijingHelper.TriggerNextEvent())
            {
                GameEvent evt = new GameEvent();
                evt.addArgs(this.triggerTag);
                ClientNotifier.GetInstance().Notify<MijingItemController>(GameLogType.MijingTalkFinish, evt);
            }
        }

        [Observer(GameLogType.MiJingTalkToSelf)]
        public void OnMiJingDialogue(GameEvent evt)
        {
            int talkType = evt.GetInt(0);
            if (talkType != 1)
            {
                return;
            }

            string id = evt.GetString(1);
            string text = evt.GetString(2);
            string head = evt.GetString(3);
            string frame = evt.GetString(4);
            string tag = evt.GetString(5);
            bool sameNext = evt.GetBool(6);


            // Arguments 1 to 6 give the speaker id, text, head, frame, tag and SameNext.
            Destiny.Game.Step step = StoryManager.Instance.Make_Dialogue_ShowDialog(id, text, head, frame, tag);
            MijingCache.Instance.DialogueContinue.UseInMijing = true;
            // Ending the dialogue runs the same finish path as a bubble.
            MijingCache.Instance.DialogueContinue.OnFinish = talk_OnFinish;
            MijingCache.Instance.DialogueContinue.SetData(null, sameNext, step);
        }
    }
}
