/*
 * Fills the UILabel on the same object with one RMBBuyRMBRecord line (gamer name, reward and the
 * translated RMB name) using the Msg_ZCHDJL format.
 */
using UnityEngine;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;


    public class CatchMoneyRecoredLabel : MonoBehaviour,IDataFill
    {
        private UILabel txtLog;

        public void SetData(object obj)
        {
            // The label is looked up on the first SetData and cached for later calls.
            if (txtLog == null)
                txtLog = GetComponent<UILabel>();

            RMBBuyRMBRecord log = (RMBBuyRMBRecord)obj;
            txtLog.text = string.Format(TranslationHelper.Translate("Msg_ZCHDJL"), log.GamerName, log.Reward, TranslationHelper.Translate(GameValueType.RMB.EnumToString()));
        }
    }
