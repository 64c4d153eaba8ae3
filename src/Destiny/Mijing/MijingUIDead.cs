/*
 * Runs the defeat prompt. On Awake it asks whether to wait for a friend or leave. Leaving sends
 * MiJingLeave with the cached dungeon's id and destroys this object. Waiting while the local
 * player is the only gamer shows a notice and leaves after three seconds; otherwise the prompt
 * simply closes.
 */
using UnityEngine;
using System.Collections;
using Destiny.Game;

namespace Destiny.Mijing
{
    public class MijingUIDead : MonoBehaviour
    {
        void Awake()
        {
            Confirm.Show(
                   "" + TranslationHelper.Translate("Msg_TSSB") + "",
                   "" + TranslationHelper.Translate("Msg_DWZSYYXDWFZDL") + "",
                   WaitFirend,
                   Leave
                   );
        }

        void Leave()
        {
            ClientHelper.SendRequest(this, GameRequestType.MiJingLeave, new object[] { MijingCache.Instance.MijingInfo.UniqueID });
            Destroy(this.gameObject);
        }
      
        void WaitFirend()
        {
            // A gamer list of one means nobody else is in the dungeon, so waiting turns into a
            // timed leave.
            if (MijingCache.Instance.MijingInfo.GamerList.Count == 1)
            {
          		UIManager.ShowTransMessage(this,"Msg_NoBodySaveYouLeaveIn3M");
                StartCoroutine(WaitToLeave());
            }
            else
            {
                Destroy(this.gameObject);
            }
        }

        IEnumerator WaitToLeave()
        {
            // The coroutine runs on this component, so the leave request and Destroy happen only
            // if the object still exists after three seconds.
            yield return new WaitForSeconds(3f);
			ClientHelper.SendRequest(this, GameRequestType.MiJingLeave, new object[] { MijingCache.Instance.MijingInfo.UniqueID });
            Destroy(this.gameObject);
        }
    }
}
