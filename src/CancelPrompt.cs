/*
 * Fills a prompt with a queued hero's fragment icon, name and the time remaining until the queue's
 * FinishTime; a null queue or null hero data leaves every field unchanged.
 */
using Destiny.Game;
using UnityEngine;

public class CancelPrompt : MonoBehaviour
{
    public ItemIcon HeroFragmentIcon;

    public UILabel TxtHeroName;

    public UILabel TxtRemainTime;

    public void RefreshData(AcademyQueueData queue)
    {
        if (queue != null && queue.HeroData != null)
        {
            HeroFragmentIcon.SetData(new Item
            {
                ItemID = queue.HeroData.FragmentItemID
            });
            TxtHeroName.text = queue.HeroData.Name;
            TxtRemainTime.text = TimeHelper.GetRemainTimeStr3((int)TimeHelper.GetRemainTime(queue.FinishTime));
        }
    }
}
