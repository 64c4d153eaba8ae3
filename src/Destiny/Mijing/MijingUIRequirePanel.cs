/*
 * Shows the requirement checklist for a door, gear or sequence-summon event. SetData reads the
 * event's description from the config and the local gamer from MijingCache. It then adds one row
 * per requirement, with a yes or no icon showing whether the gamer meets it, lays out the grid and
 * plays "In". Closing plays "Out", and the OnCloseFinished animation event runs OnCloseCallback
 * unless OnCloseNoTrigger was used, then destroys the panel.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

namespace Destiny.Mijing
{
    public class MijingUIRequirePanel : MonoBehaviour
    {
        public UIGrid Grid;
        public UILabel LblDesc;
        private Animator animator;

        private IMiJingEvent mijingEvent;

        /// <summary>
        /// Tags already shown during this SetData; RequireEvent uses it so a tag required more than
        /// once appears as one row.
        /// </summary>
        private List<string> listTag;

        public delegate void DelegateClosePanel();
        public DelegateClosePanel OnCloseCallback;

        /// <summary>
        /// True when the panel is closed with OnCloseNoTrigger, which suppresses OnCloseCallback.
        /// </summary>
        private bool justClose = false;
        private void Awake()
        {
            animator = this.GetComponent<Animator>();
        }

        public void SetData(IMiJingEvent pEvent)
        {
            mijingEvent = pEvent;
            listTag = new List<string>();
            // Both lookups use the dictionary indexer, so an unknown event tag or a local gamer
            // missing from the cache throws KeyNotFoundException.
            MiJingEventConfig conf = MijingCache.Instance.DictTagToEventConfig[mijingEvent.Tag];
            LblDesc.text = conf.Text;

            MiJingGamer selfGamer = MijingCache.Instance.DictGamerIDToData[LocalCache.Gamer.GamerID];

            // Other event types add no rows, so only the description is shown.
            switch (mijingEvent.Type)
            {
                case MiJingEventType.Door:
                    {
                        // The as-cast relies on Type matching the runtime class; a mismatch yields
                        // null.
                        MiJingDoor mjDoor = mijingEvent as MiJingDoor;
                        RequireFeature(mjDoor.RequireFeatureList, selfGamer);
                        RequireEvent(mjDoor.RequireEventTagList, selfGamer);
                        RequireItem(mjDoor.RequireItemList, selfGamer);
                        RequireRole(mjDoor.RequireRoleList, selfGamer);
                        break;
                    }
                case MiJingEventType.Gear:
                    {
                        MiJingGear mjGear = mijingEvent as MiJingGear;
                        RequireEvent(mjGear.RequireEventTagList, selfGamer);
                        RequireItem(mjGear.RequireItemList, selfGamer);
                        break;
                    }
                case MiJingEventType.SequanceSummon:
                    {
                        MiJingSequanceSummon mjSummon = mijingEvent as MiJingSequanceSummon;
                        RequireSequance(mjSummon.SummonList, selfGamer);
                        break;
                    }
            }
            this.Grid.Reposition();
            this.animator.Play("In");
        }

        private void RequireFeature(List<int> requireFeature, MiJingGamer gamer)
        {
            int count = requireFeature.Count;
            for (int i = 0; i < count; i++)
            {
                bool isok = MijingUnitHelper.HasFeature(requireFeature[i], gamer.HeroDisplayList);
                FeatureSource source = SourceCache<FeatureSource>.GetSource(requireFeature[i]);
                string content = string.Format(//"需要拥有指定特性: {0} 个 {1}"
                    TextLocation.GetText("T0013"),
                    1, source.Name);
                CreateItem(isok, content);
            }
        }

        private void RequireRole(List<MiJingRoleRequire> requireList, MiJingGamer gamer)
        {
            int count = requireList.Count;
            for (int i = 0; i < count; i++)
            {
                MiJingRoleRequire require = requireList[i];
                BasicRoleSource source = SourceCache<BasicRoleSource>.GetSource(require.BasicRoleID);
                bool isok = true;
                string content = string.Empty;
                // A positive Number is a minimum. For example, Number 2 with roles [5, 5, 7] and
                // role ID 5 counts 2, which passes. A Number of zero or less forbids the role, so
                // any hero with it fails.
                if (require.Number > 0)
                {
                    isok = gamer.RoleList.Count((r) => r == require.BasicRoleID) >= require.Number;
                    content = string.Format(//"需要拥有指定职业：{0} 人 {1}"
                        TextLocation.GetText("T0007"),
                        require.Number, source.Name);
                }
                else
                {
                    isok = gamer.RoleList.Count((r) => r == require.BasicRoleID) <= 0;
                    content = string.Format(//"禁止使用职业：{0}"
                        TextLocation.GetText("T0020"),
                        source.Name);
                }
                CreateItem(isok, content);
            }
        }

        private void RequireEvent(List<string> requireEvent, MiJingGamer gamer)
        {
            int count = requireEvent.Count;
            for (int i = 0; i < count; i++)
            {
                // Skips tags already listed, including tags shared between summon sequences.
                if (listTag.Contains(requireEvent[i]))
                    continue;
                listTag.Add(requireEvent[i]);
                bool isok = false;
                if (gamer.EventHistoryList.Contains(requireEvent[i]))
                    isok = true;
                // The row text is the required event's configured name, and the row is ticked when
                // the gamer's event history contains the tag.
                string content = MijingCache.Instance.DictTagToEventConfig[requireEvent[i]].Name;
                CreateItem(isok, content);
            }
        }

        private void RequireItem(List<Destiny.Game.Item> requireItem, MiJingGamer gamer)
        {
            int count = requireItem.Count;
            for (int i = 0; i < count; i++)
            {
                Destiny.Game.Item item = requireItem[i];
                bool isok = false;
                // One reward entry must match both the item id and at least the required number;
                // entries are not summed, so two stacks of 1 do not satisfy a requirement of 2.
                for (int index = 0; index < gamer.RewardItemList.Count; index++)
                {
                    Destiny.Game.Item giot = gamer.RewardItemList[index];
                    if (giot.ItemID == item.ItemID && giot.Number >= item.Number)
                    {
                        isok = true;
                        break;
                    }
                }
                string content = string.Format(//"需要道具：{0}"
                    TextLocation.GetText("T0008"),
                    requireItem[i].Data.Name);

                CreateItem(isok, content);
            }
        }

        private void RequireSequance(List<SequanceSummon> requireSequance, MiJingGamer gamer)
        {
            int count = requireSequance.Count;
            for (int i = 0; i < count; i++)
            {
                SequanceSummon summon = requireSequance[i];
                // Each summon's sequence tags are listed as event requirements.
                RequireEvent(summon.Sequace, gamer);
            }
        }

        private void CreateItem(bool isOK, string content)
        {
            // Each call instantiates a new row under Grid, using the icon_yes or icon_no sprite.
            Transform trans = MijingUIFactory.CreateNGUI("UI/Components/SecretLand/SecretLandRequireItem",
                                                            MijingUIFactory.DefaultPos,
                                                            Grid.transform);
            UISprite sprite = trans.GetComponent<UISprite>();
            UILabel label = trans.GetComponentInChildren<UILabel>();
            if (isOK)
            {
                sprite.spriteName = "icon_yes";
            }
            else
            {
                sprite.spriteName = "icon_no";
            }
            label.text = content;
        }

        public void OnClose()
        {
            // A normal close leaves justClose false, so OnCloseCallback runs when the animation
            // ends.
            justClose = false;
            animator.Play("Out");
        }

        public void OnCloseNoTrigger()
        {
            justClose = true;
            animator.Play("Out");
            // Touch input is given back to MijingOperationController at once, not when the
            // animation ends.
            ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
        }

        //动画触发事件
        private void OnOpenFinished()
        {

        }

        /// <summary>
        /// Called as an animation event at the end of "Out". The panel destroys itself here, so
        /// each instance is used for only one requirement display.
        /// </summary>
        private void OnCloseFinished()
        {
            if (!justClose && OnCloseCallback != null)
                OnCloseCallback();
            GameObject.Destroy(this.gameObject);
        }
    }
}
