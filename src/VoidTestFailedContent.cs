/*
 * Failure popup for the void trial. RenewData sets the kill tip and fills each buff icon slot from
 * the same position in oBuffList, hiding slots past the end of that list. DontDestroyOnLoad keeps
 * the popup across scene loads.
 */
using System.Collections.Generic;
using Destiny.Framework;

public class VoidTestFailedContent : EffectAnimator
{
    public UILabel txtTips = null;

    public ButtonBase btnConfirm = null;

    public UIGrid gridBuffOuter = null;

    public List<VoidBuffIcon> listBuffIcon = null;

    protected override void Awake()
    {
        base.Awake();

        DontDestroyOnLoad(this);
    }
    //// Use this for initialization
    void Start()
    {
        btnConfirm.Label.text = TranslationHelper.Translate("Msg_QD");//确定
    }

    public void RenewData(int oKillNum, int killNum, List<Destiny.Game.Ability> oBuffList, List<Destiny.Game.Ability> cBuffList)
    {
        txtTips.text = string.Format(TranslationHelper.Translate("Msg_XKHJZDSBTS"), killNum);//当前击杀敌人数量不足{0}，未解锁前进按钮\n请刷新敌人
        int count = listBuffIcon.Count;
        for (int i = 0; i < count; i++)
        {
            var buffIcon = listBuffIcon.Get(i);

            if (oBuffList.Count>i)
            {
                var buff = oBuffList.Get(i);
                // The entry in cBuffList with the same AbilityID, or null if there is none.
                var deBuff=cBuffList.Find(t => t.AbilityID == buff.AbilityID);
                UnityHelper.SetGOActive(buffIcon, true);
                // Buffs with Order 2 show progress against the kill count; other buffs show
                // alongside their matching cBuffList entry.
                if (buff.Order == 2)
                {
                    buffIcon.SetData(buff,killNum);
                    
                }
                else
                {
                    buffIcon.SetDeBuffData(buff,deBuff);
                }

            }
            else
            {
                UnityHelper.SetGOActive(buffIcon, false);
            }

        }

        // Lays out the grid again after slots were shown or hidden.
        gridBuffOuter.Reposition();
    }


}
