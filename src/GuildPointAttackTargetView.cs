/*
 * Shows the defending heroes returned for a stronghold attack. SetData fills a fixed set of
 * serialized item slots from the defender list and hides any slot beyond the list's length. Each
 * filled slot shows level, head icon and name. Its attack button first runs the callback passed in
 * by SetData, which hides this whole view, and then opens the formation window for a stronghold
 * battle against that defender's GamerID.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class GuildPointAttackTargetView : MonoBehaviour
{
    public UILabel txtRemainTime;
    /// <summary>
    /// Slots laid out in the scene; their count, not the data length, bounds the loop in SetData.
    /// </summary>
    public List<GuildPointDefenderItem> defenders;

    private List<GuildPointDefenderDisplay> defenderDataList;

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="defenderList"></param>
    public void SetData(List<GuildPointDefenderDisplay> defenderList)
    {
        this.defenderDataList = defenderList;
        // Example: with three slots and two defenders, slots 0 and 1 are activated and filled, and
        // slot 2 is hidden.
        for (int i = 0; i < defenders.Count; i++)
        {
            GuildPointDefenderItem item = defenders.Get(i);
            if (i < defenderDataList.Count)
            {
                item.goSelf.SetActive(true);
                item.Init(defenderDataList.Get(i),() =>
                {
                    this.gameObject.SetActive(false);
                });
            }
            else
            {
                item.goSelf.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 战团宣战据点防卫英雄Item
    /// </summary>
    [System.Serializable]
    public class GuildPointDefenderItem
    {
        public GameObject goSelf;
        public UILabel txtLevel;
        public UISprite spHeadIcon;
        public UILabel txtName;
        public ButtonBase btnAttack;

        private System.Action attackCallback;
        private GuildPointDefenderDisplay data;

        public void Init(GuildPointDefenderDisplay data,System.Action attackCallback)
        {
            // A null entry hides the slot again, even though SetData has just activated it.
            if (data == null)
            {
                this.goSelf.SetActive(false);
                return;
            }
            this.data = data;
            this.attackCallback = attackCallback;
            this.txtLevel.text = "Lv." + data.Level;
            this.spHeadIcon.spriteName = "tx_" + data.Avatar;
            this.txtName.text = data.Name;
            UIEventListener listener = UIEventListener.Get(btnAttack.gameObject);
            // Assigning onClick replaces any earlier handler, so filling a slot again does not
            // stack click handlers.
            listener.onClick = OnAttackClick;
            btnAttack.SetButtonEnable(true, false, false);
        }

        private void OnAttackClick(UnityEngine.GameObject go)
        {
            if (attackCallback != null)
            {
                attackCallback();
            }
            // The view is already hidden by the callback at this point; data is the defender
            // stored by the last Init.
            WindowManager.OpenWindow(WindowType.Formation, false, new object[] { Destiny.Game.FormationType.GuildPointBattle, 0, data.GamerID });
        }
    }
}
