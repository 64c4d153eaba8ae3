/*
 * Plays a sound by table ID through SoundManager and, for a looping sound, records the returned
 * path on the action's status.
 */
using System.Collections.Generic;
using Destiny.Framework;
namespace Destiny.Game
{
    /// <summary>
    /// 播放技能音效
    /// </summary>
    class PlaySound
    {
        public PlaySound()
        {
        }
        /// <summary>
        /// 播放技能音效
        /// </summary>
        /// <param name="methodValues">[音频ID, 是否循环音效('true')]</param>
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int soundTableID = LinqHelper.GetInt(methodValues, 0, 0);
            bool isLoop = LinqHelper.GetBool(methodValues, 1, false);
            string uniqueID = string.Empty;
            if (isLoop)
            {
                // A looping sound gets the unique ID "Loop" followed by the table ID, while a
                // non-looping sound passes an empty ID.
                uniqueID = "Loop" + soundTableID;
            }
            string path = SoundManager.Instance.PlaySoundReturnUniqueByID(soundTableID, isLoop, 1f, -1f, uniqueID);
            // Only loops started by a status are stored in its ListSound; a loop with no status is
            // not recorded here.
            if (isLoop && null != instance.Status)
            {
                instance.Status.ListSound.Add(path);
            }
            return new BattleEffectResult();
        }        
    }
}
