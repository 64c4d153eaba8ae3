/*
 * Drives the card-picking panel shown after a mijing run. SetData fills the card slots from a
 * member's card list and shows the score left to spend. RenewCard later refreshes one card slot
 * and the score from the cached mijing data. Both paths end by recomputing the reward icon for the
 * remaining score, hiding the share button and re-evaluating the redraw button. Card clicks go to
 * the controller's PickCard, with a cost confirmation for RMB cards; OK leaves the mijing, and
 * redraw sends a server request priced from the member's redraw count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using Destiny;
using Destiny.Game;
using Destiny.Framework;
using System.Linq;
namespace Destiny.Mijing
{
    public class MijingPickCardContent : MonoBehaviour
    {
        public UILabel ScoreLabel;
        public List<MijingCardItem> CardList;
        public ItemIcon MoneyIcon;
        public GameObject BtnOK;
        public MiJingType mjType;
        public GameObject RemainItem;
        public UIGrid gridBtnOuter;
        public ButtonBase btnShare;

        public ButtonBase btnRedrop;

        /// <summary>
        /// Member and mijing captured by SetData; checkRedropCard and onReDropClick do nothing
        /// until both are set.
        /// </summary>
        MiJingGamer mMember;
        MiJing mMijing;

        public MijingController _controller;
        /// <summary>
        /// Last fade-in tween on RemainItem, kept so the next SetRemainReward can reset it before
        /// starting another.
        /// </summary>
        TweenAlpha ta;

        void Start()
        {
            // Every card item reports clicks through the same handler, which receives the clicked
            // card's data.
            UIEventListener.Get(BtnOK).onClick = onOKClick;
            for (int i = 0, imax = CardList.Count; i < imax; i++)
            {
                CardList[i].OnCardClick = onCardClick;
            }
            MoneyIcon.ShowTip = true;
            btnShare.Label.text = TranslationHelper.Translate("Msg_FX");
            UIEventListener.Get(btnShare.gameObject).onClick = onShareClick;

            UIEventListener.Get(btnRedrop.gameObject).onClick = onReDropClick;
            // Redraw starts enabled; checkRedropCard sets the real state whenever data is set or
            // renewed.
            btnRedrop.SetButtonEnable(true, false, false);
        }

        public void SetController(MijingController controller) { _controller = controller; }

        public void SetData(MiJingGamer member, MiJing mj)
        {
            mMijing = mj;
            mMember = member;
            mjType = mj.Data.Type;
            for (int i = 0, imax = CardList.Count; i < imax; i++)
            {
                MijingCardItem item = CardList[i];
                // Slot i takes the member's card at the same position, so slots and cards line up
                // by index.
                MiJingCard card = CollectionHelper.Get(member.CardList, i);
                item.SetData(card, false, false);
            }
            // Spendable score is the higher of the stored best record and the current score, minus
            // what was already used: record 300, current 250 and used 100 give 200.
            MiJingMemberScoreRecord record = MijingHelper.GetBestRecord(member);
            int bestScore = Math.Max(record.Score, member.Score);
            int remainScore = bestScore - member.UseScore;
            ScoreLabel.text = remainScore.ToString();

            SetRemainReward(mjType, remainScore, mMijing.ScoreRatio, mj.MiJingID);

            UnityHelper.SetGOActive(btnShare, false);
            gridBtnOuter.Reposition();
            checkRedropCard();
        }

        ///刷新道具
        public void RenewCard(MiJingCard card, bool costRenew)
        {
            var mjInfo = MijingCache.Instance.MijingInfo;
            var myMember = MijingHelper.GetMember(mjInfo, LocalCache.Gamer.GamerID);
            // Keeps the stored member's redraw count in step with the cache, because onReDropClick
            // prices the next redraw from mMember.RedropCardTimes. The ids are compared as
            // strings.
            if (mMember != null && mMember.GamerID.ToString() == myMember.GamerID.ToString())
            {
                mMember.RedropCardTimes = myMember.RedropCardTimes;
            }
            // Score is recomputed the same way as in SetData, but from the cached member rather
            // than mMember.
            MiJingMemberScoreRecord record = MijingHelper.GetBestRecord(myMember);
            int bestScore = Math.Max(record.Score, myMember.Score);
            int remainScore = bestScore - myMember.UseScore;

            ScoreLabel.text = remainScore.ToString();

            for (int i = 0, imax = CardList.Count; i < imax; i++)
            {
                MijingCardItem item = CardList[i];
                // Only the slot whose card has the same Index is refreshed; empty slots are
                // skipped.
                if (item.data == null || item.data.Index != card.Index)
                    continue;
                item.SetData(card, true, costRenew);
            }

            SetRemainReward(mjType, remainScore, mjInfo.ScoreRatio, mjInfo.MiJingID);

            UnityHelper.SetGOActive(btnShare, false);
            gridBtnOuter.Reposition();
            checkRedropCard();
        }

        /// <summary>
        /// Converts the remaining score into the reward shown in MoneyIcon, by mijing type. With
        /// remainScore 120 and ratio 1.5, Hero gives floor(18)=18 of item 1051, Money
        /// round(13500)=13500, Equip round(180)=180 and Ability floor(7.2)=7 of item 1690. Treasure
        /// ignores the ratio. Types not listed leave the icon unchanged.
        /// </summary>
        void SetRemainReward(MiJingType type, int remainScore, double scoreRatio, int mjID)
        {
            MoneyIcon.NeedNum = true;
            switch (type)
            {
                case MiJingType.Hero:
                    // Max(1, ...) keeps at least one unit even at zero score.
                    int heroRes = Math.Max(1, (int)Math.Floor(remainScore * scoreRatio / 10D));
                    MoneyIcon.SetData(new Item(1051, heroRes));
                    break;
                case MiJingType.Money:	//铜钱
                    int money = (int)Math.Round(remainScore * scoreRatio * 75D);
                    MoneyIcon.SetGameValue(new GameValue(GameValueType.Money, money));
                    break;
                case MiJingType.Equip:	//锻造币
                    int forgecoin = (int)Math.Round(remainScore * scoreRatio);
                    MoneyIcon.SetGameValue(new GameValue(GameValueType.ForgeCoin, forgecoin));
                    break;
                case MiJingType.Ability:
                    int jiuyingyan = Math.Max(1, (int)Math.Floor(remainScore * scoreRatio / 25D));
                    MoneyIcon.SetData(new Item(1690, jiuyingyan));//极银燕
                    break;
                case MiJingType.Treasure://珍宝
                    // Mijing 38 pays SmithyCoin at one per 5 points, the others RMB at one per 20.
                    // 120 points give 24 or 6, and 10 points give floor(0.5)=0, which is raised to
                    // 1.
                    if (mjID == 38)
                    {
                        int sax = Math.Max(1, (int)Math.Floor(remainScore / 5D));
                        MoneyIcon.SetGameValue(new GameValue(GameValueType.SmithyCoin, sax));
                    }
                    else
                    {
                        int rmb = Math.Max(1, (int)Math.Floor(remainScore / 20D));
                        MoneyIcon.SetGameValue(new GameValue(GameValueType.RMB, rmb));
                    }
                    break;
            }
            // Resets the previous tween, then fades RemainItem in from alpha 0 to 1 over one
            // second so each new reward value is visibly shown again.
            if (ta != null)
                ta.ResetToBeginning();
            ta = TweenAlpha.Begin(RemainItem, 1, 1);
            ta.from = 0f;
        }

        void checkRedropCard()
        {
            bool flag = false;//是否可重刷卡片
            // Redraw is allowed only when at least one of the member's cards carries an Item;
            // before SetData the button is disabled here.
            if (mMijing != null && mMember != null)
            {
                var hasCard = mMember.CardList.Where(c => c.Item != null).ToList();//没卡片无法重刷 
                flag = !(hasCard.Count == 0);
            }
            btnRedrop.SetButtonEnable(flag,false,false);
        }

        void onOKClick(GameObject go)
        {
            var mjInfo = MijingCache.Instance.MijingInfo;//秘境数据
            if (mjInfo == null)
                return;
            var member = MijingHelper.GetMember(mjInfo, LocalCache.Gamer.GamerID);//自己秘境成员
            if (member == null)
                return;
            if (member.HasPickedRMBCard)//如果已挑过rmb
            {
                //直接离开秘境
                _controller.LeaveMiJing();
                return;
            }
            else
            {
                //弹窗
                Confirm.Show(TranslationHelper.Translate("Msg_MJJS"), TranslationHelper.Translate("Msg_LKMJBLQJLM") + "?", () =>
                {
                    _controller.LeaveMiJing();
                }, null);
            }

        }

        /// <summary>
        /// RMB-cost cards need a confirmation showing the cost before PickCard is called; any other
        /// cost type picks at once. Null cards or a missing controller are ignored.
        /// </summary>
        void onCardClick(MiJingCard card)
        {
            if (card == null || _controller == null)
                return;
            if (card.CostType == GameValueType.RMB)
            {
                string msg = string.Format(TranslationHelper.Translate("Msg_ConfirmCostToPickCard"), TranslationHelper.Translate(UnityHelper.EnumToString(card.CostType)));
                Confirm.Show(TranslationHelper.Translate("Msg_GMQR"), msg, card.CostType, card.CostValue, () =>
                {
                    _controller.PickCard(card.Index);
                }, null);
            }
            else
            {
                _controller.PickCard(card.Index);
            }
        }

        void onShareClick(GameObject go)
        {
            if (mMember != null)
            {
                // Shares the same best score used for the remaining-score calculation, without
                // subtracting UseScore.
                MiJingMemberScoreRecord record = MijingHelper.GetBestRecord(mMember);
                int bestScore = Math.Max(record.Score, mMember.Score);
                ShareManager.Instance.Share(ShareType.PassMiJing, mMijing.MiJingID, bestScore);
            }
        }
        //重新刷副卡
        void onReDropClick(GameObject go)
        {
            btnRedrop.mSetDuration(3);//3秒内点击无效

            if (mMijing != null && mMember != null)
            {
                var hasCard = mMember.CardList.Where(c => c.Item != null).ToList();//没卡片无法重刷
                if (hasCard.Count == 0)
                {
                    UIManager.ShowTransMessage(this, "GameExceptionType_MiJingNoCardNeedRedrop");
                    return;
                }

                // Cost depends on how many redraws the member already made and on the difficulty;
                // RenewCard keeps that count current.
                int redropCost = FormulaHelper.GetMiJingRedropCardCost(mMember.RedropCardTimes, mMijing.Difficulty);


                string msg = TranslationHelper.Translate("Msg_SXJLTS");
                Confirm.Show(TranslationHelper.Translate("Msg_SXJL"), msg, GameValueType.RMB, redropCost, () =>
                {

                    // Nothing changes locally here; the request carries the mijing's UniqueID as a
                    // string.
                    ClientHelper.SendRequest(this, GameRequestType.MiJingRedropCard, mMijing.UniqueID.ToString());

                }, null);
            }
        }

    }
}
