/*
 * Runs a story step that shows hidden units, but only in dynamic stories; static stories just
 * finish the step. A nonzero mob ID at index 0 selects the NPC controllers matching that ID and
 * the tag at index 4, and each one is given the whole step data before being shown. A mob ID of 0
 * sends the same data to every item-category controller instead. In that case a
 * ShowHideUnitControl is attached to any item that lacks one. Every path ends by calling
 * StepFinish with the current index.
 */
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// NPC出现表现
    /// </summary>
    class Mob_ShowNPC
    {
        public static void Do(StoryControl story)
        {
            if (story.DynamicStory == false)//静态剧情直接跳过
            {
                story.StepFinish(story.curIndex);
                return;
            }

            List<string> data = story.curStep.ListData;
            int mobid = LinqHelper.GetInt(data, 0, 0);
            // Only indexes 0 and 4 are read here; the full list is passed on, so the show
            // components interpret the rest.
            string tag = LinqHelper.GetString(data, 4, string.Empty);
            //显示隐藏的NPC,API动态剧情要用
            if (mobid != 0)
            {
                List<MobController> list = UnitContainer.Instance.GetControllerByMobIDTag(mobid, tag);
                int length = list.Count;
                NPCDialogueController npc;
                for (int i = 0; i < length; i++)
                {
                    if (list[i] != null)
                    {
                        npc = list[i] as NPCDialogueController;
                        // The step data is stored on the NPC before ShowNPC runs, so the show uses
                        // this step's settings.
                        npc.AddShowNPCData(data);
                        npc.ShowNPC(false);
                    }
                }
            }
            else
            {
                List<BaseController> listItem = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Item, false);
                var listc = listItem.Count;
                for (int i = 0; i < listc; i++)
                {
                    var itemc = listItem[i].GetComponent<ShowHideUnitControl>();
                    // Items without the component get one added here, so a later show or hide step
                    // finds the same component.
                    if (itemc == null)
                    {
                        //不用GetOrAddComp在好断点调试
                        itemc = listItem[i].gameObject.AddComponent<ShowHideUnitControl>();
                    }
                    itemc.AddShowData(data);
                    itemc.Show(false);
                }
            }
            // Finishing here lets the story continue without waiting for any show effect to end.
            story.StepFinish(story.curIndex);
        }

    }
}
