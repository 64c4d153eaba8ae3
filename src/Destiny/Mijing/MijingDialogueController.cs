/*
 * Plays one dialogue event. SetData finds the event config by the dialogue's tag and removes
 * single-use events from the caches. After half a second it builds either head-image dialogue
 * steps or a talk bubble, then destroys its own GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

namespace Destiny.Mijing
{
    /// <summary>
    /// 迷境中的对话控制
    /// </summary>
    public class MijingDialogueController : MonoBehaviour
    {
        private MiJingEventConfig eventConfig;
        private MiJingDialog dialogue;
        public void SetData(MiJingDialog mijingDialog)
        {
            this.dialogue = mijingDialog;
            // The dictionary indexer throws if the tag has no config, so the tag must be
            // registered before SetData runs.
            this.eventConfig = MijingCache.Instance.DictTagToEventConfig[this.dialogue.Tag];
            this.CreateDialogueByTrigger();
        }
        private void CreateDialogueByTrigger()
        {
            int triggerTimes = this.eventConfig.ListData.GetInt(1, 0);//触发次数，0表示无限次数
            if (triggerTimes == 1)
            {
                // Removing both entries stops this tag from starting the dialogue again; any other
                // count leaves them in place.
                MijingCache.Instance.DictTagToEvent.Remove(this.dialogue.Tag);
                MijingCache.Instance.DictTagToEventConfig.Remove(this.dialogue.Tag);
            }
            StartCoroutine(this.CreateDialogue());
        }
        private IEnumerator CreateDialogue()
        {
            yield return new WaitForSeconds(0.5f);
            switch (this.dialogue.DialogType)
            {
                case MiJingDialogType.HeadImage:
                    MijingHelper.CreateDialogueSteps(this.eventConfig.Text);
                    break;
                case MiJingDialogType.Normal:
                    MijingHelper.CreateTalk(this.dialogue.Tag, this.eventConfig.Text);
                    break;
                default:
                    break;
            }
            // Dialog types other than these two create nothing but still end the object.
            Destroy(this.gameObject);
        }
    }
}
