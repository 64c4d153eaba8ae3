/*
 * Picks and plays voice lines and sound effects configured on a MobSource, and picks dialogue
 * sound IDs, all as extension methods. Each method scans the mob's entry list and keeps entries of
 * the requested trigger type. It then matches each entry's Param against parameters from the
 * caller, splits the entry's comma-separated SoundID and draws one ID from it. Playback goes
 * through SoundManager.Instance, either as a plain sound or inside a named group, and the unique
 * IDs it returns are collected for the caller. Threshold voices keep per-controller state in
 * MobController.DictVoiceTriggerPara. GetSound returns an ID instead of playing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Destiny.Framework;
using Destiny;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// Mob工具函数
    /// </summary>
    public static class MobHelper
    {
        /// <summary>
        /// Bundles a mob, a sound trigger type and an optional list of mob IDs to talk to; it is
        /// the element type of listMobSoundQueue.
        /// </summary>
        private class MobSoundQueue
        {
             public MobSource soundMob;
             public SoundTriggerType  soundType;
             public List<int> soundTalkToList;

             public MobSoundQueue(MobSource mob, SoundTriggerType type, List<int> talkToList = null)
             {
                 this.soundMob = mob;
                 this.soundType = type;
                 this.soundTalkToList = talkToList;
             }
        }
        private static List<MobSoundQueue> listMobSoundQueue = new List<MobSoundQueue>();
        /// <summary>
        /// Set back to false by PlaySoundFinished once its wait has elapsed.
        /// </summary>
        private static bool isPlaying = false;

        #region 语音表现相关
        /// <summary>
        /// 触发腔音 不一定播放 cueName需要带通道 并返回播放暗的id 
        /// </summary>
        /// <param name="mob"></param>
        /// <param name="type"></param>
        /// <param name="percent">触发几率特指（为随机设计） </param>
        /// <param name="param">触发参数特指（为固定触发设计）  参数可以为空表示随机触发 param可以是int类型的 和字符类型的角色id char类型会把角色id 找出来</param> 
        /// <returns>运行时生成的播音效的唯一id</returns>
        public static List<string> TriggerUniqueVoice(this MobSource mob, VoiceTriggerType type, float percent, string param = null,
            string skipWhenPlayGroupName = "",string stopPreGroupName = "",MobController control = null,bool noAddToGroup = false)
        {
            // Collects the unique IDs returned by SoundManager; it is returned empty when the
            // chance roll fails or no entry plays.
            List<string> tempList = new List<string>();

            #region 触发不带参数的播腔音
           // A percent of 100 or more always passes; otherwise a number from 1 to 100 is drawn and
           // any value above percent cancels the whole trigger, e.g. percent 30 with a draw of 72
           // returns the empty list.
           if (percent < 100)
           {
               float num = MathHelper.GetRandom(1f, 100f);
               if (num > percent)
               {
                   return tempList;
               }
           }
            #endregion

            List<MobVoice> list = mob.MobVoiceList;
            for (int i = 0; i < list.Count; i++)
            {
                #region 触发带参数的播腔音
                // Only entries of the requested type are considered, and several matching entries
                // can each play unless a group name ends the loop.
                if (list[i].Type != type)
                {
                    continue;
                }

                int curIndex = 0;
                int soundId = 0;
                
                // Entries with a Param, and every leisure or NPC idle entry, must be matched
                // against the caller's param, so a call without param skips them; other entries
                // with an empty Param match regardless of param.
                if (!string.IsNullOrEmpty(list[i].Param) || 
                    list[i].Type == VoiceTriggerType.Voice_Leisure ||
                    list[i].Type == VoiceTriggerType.Voice_NPC_Idle)
                {
                    if (string.IsNullOrEmpty(param))
                    {
                        continue;
                    }

                    switch (list[i].Type)
                    {
                        // Fires when the reported value is at or below the entry's threshold:
                        // param 30 against Param 50 plays, against Param 20 it is skipped. A
                        // controller is required because fired thresholds are kept in its
                        // DictVoiceTriggerPara under this trigger type, and a threshold already
                        // listed there is skipped.
                        case VoiceTriggerType.Voice_HpPercent:
                            {
                                if (control == null)
                                {
                                    continue;
                                }
                               if (control.DictVoiceTriggerPara.ContainsKey(type) &&
                control.DictVoiceTriggerPara[type].Contains(list[i].Param))
                               {
                                   continue;
                               }

                                float paramFloat = float.Parse(param);
                                float tempListeFloat = float.Parse(list[i].Param);
                            
                                if (paramFloat>tempListeFloat)
                                {
                                    continue;
                                }

                                // Stores this threshold under the trigger type, which is where the
                                // check above looks it up on later calls with the same controller.
                                CollectionHelper.Add<VoiceTriggerType, string>(control.
                                    DictVoiceTriggerPara, type, list[i].Param, false);
                            }
                            break;
                        // Same rule as the HP case with integer values: param 10 reaches a Param
                        // of 15 but not a Param of 5.
                        case VoiceTriggerType.Voice_RemainintTime:
                            {
                                if (control == null)
                                {
                                    continue;
                                }
                                if (control.DictVoiceTriggerPara.ContainsKey(type) &&
                                   control.DictVoiceTriggerPara[type].Contains(list[i].Param))
                                {
                                    continue;
                                }
                                int paramInt = int.Parse(param);
                                int tempListInt = int.Parse(list[i].Param);

                                if (paramInt>tempListInt)
                                {
                                    continue;
                                }

                                CollectionHelper.Add<VoiceTriggerType, string>(control.
                                    DictVoiceTriggerPara, type, list[i].Param, false);
                            }
                            break;
                        case VoiceTriggerType.Voice_Leisure:
                        case VoiceTriggerType.Voice_NPC_Idle:
                            {
                                // param "1" selects day; any other value, including "0", selects
                                // night.
                                bool day = param == "1" ? true : false;
                                List<int> voiceID = new List<int>();

                                // These two types build their own candidate list and make their
                                // random pick inside this case, so the shared pick after the
                                // switch is bypassed for them.
                                string[] soundIDList = list[i].SoundID.Split(',');
                                if (string.IsNullOrEmpty(list[i].Param))
                                {
                                    // Without a Param, each listed ID is resolved through
                                    // SourceCache<SoundSource>; the day suffix check, the night
                                    // suffix check and the fall-through all add that sound's
                                    // SoundID.
                                    for (int j = 0; j < soundIDList.Length;j++ )
                                    {
                                        SoundSource sound = SourceCache<SoundSource>.GetSource(int.Parse(soundIDList[j]));
                                        if (day&&sound.CueName.Substring(sound.CueName.Length - 2, 2) == "12")
                                        {
                                            voiceID.Add(sound.SoundID);
                                            continue;
                                        }
                                        if (!day&&sound.CueName.Substring(sound.CueName.Length - 2, 2) == "11")
                                        {
                                            voiceID.Add(sound.SoundID);
                                            continue;
                                        }
                                        voiceID.Add(sound.SoundID);
                                    }
                                }
                                else
                                {
                                    // Param holds day flags aligned with the SoundID list, "1" for
                                    // day and "0" for night; k stops advancing once the flags run
                                    // out, so the last flag covers any extra IDs. With SoundID
                                    // "5,6,7" and Param "1,0", day yields 5 and night yields 6 and
                                    // 7.
                                    string[] lists = list[i].Param.Split(',');
                                    int k = -1;
                                    for (int j = 0; j <  soundIDList.Length; j++)
                                    {
                                     
                                        if (j < lists.Length)
                                        {
                                            k++;
                                        }
                                        if (day&&lists[k]=="1")
                                        {
                                            voiceID.Add(int.Parse(soundIDList[j]));
                                            continue;
                                        }
                                        if (!day&&lists[k]=="0")
                                        {
                                            voiceID.Add(int.Parse(soundIDList[j]));
                                        }
                                    }
                                }
                                // Draws from the whole filtered list; an empty list skips this
                                // entry.
                                if (voiceID.Count == 0)
                                {
                                    continue;
                                }
                                curIndex = MathHelper.GetRandom(0, voiceID.Count - 1);
                                soundId = voiceID[curIndex];
                            }
                            break;
                        default:
                            // Other types need an exact string match between the entry's Param and
                            // param.
                            if (list[i].Param != param)
                            {
                                continue;
                            }
                            break;
                    }
                }
                    #endregion

                #region 取音效

                // Leisure and idle entries already chose soundId above; every other matching entry
                // picks one ID at random from its comma-separated list.
                if (list[i].Type != VoiceTriggerType.Voice_Leisure &&list[i].Type!=VoiceTriggerType.Voice_NPC_Idle)
                {
                    string[] soundIDList = list[i].SoundID.Split(',');
                    curIndex = MathHelper.GetRandom(0, soundIDList.Length - 1);
                    soundId = int.Parse(soundIDList[curIndex]);
                }
                #endregion

                #region 播放音效
                // While the game runs faster than normal speed nothing more is played, and the IDs
                // gathered from earlier entries are returned.
                if (Time.timeScale > 1)
                {
                    return tempList;
                }

                // The controller's name is passed to SoundManager with each play; it stays empty
                // without a controller.
                string tempControl = string.Empty;
                if (control != null)
                {
                    tempControl = control.name;
                }

                // With no group names every matching entry plays and the loop goes on; with a
                // group name the first entry played ends the loop, and stopPreGroupName takes
                // precedence over skipWhenPlayGroupName when both are set.
                if (stopPreGroupName == string.Empty&&skipWhenPlayGroupName==string.Empty)
                {
                    string s = SoundManager.Instance.PlaySoundReturnUniqueByID(soundId,false,1,-1,tempControl);
                    tempList.Add(s); 
                }
               else
                {
                    if (stopPreGroupName != string.Empty)
                    {
                        string s = SoundManager.Instance.PlayUniqueVoiceInGroupStopPre(stopPreGroupName,soundId,tempControl);
                        tempList.Add(s);
                        break;
                    }
                    else if (skipWhenPlayGroupName != string.Empty)
                    {
                        // noAddToGroup reaches SoundManager only on this path.
                        string s = SoundManager.Instance.PlayUniqueVoiceInGroupStopSelf(skipWhenPlayGroupName,soundId,tempControl,noAddToGroup);
                        tempList.Add(s);
                        break;
                    }
                }
             #endregion
            }
            return tempList;
        }


        /// <summary>
        /// 触发音效
        /// </summary>
        /// <param name="mob"></param>
        /// <param name="type"></param>
        /// <param name="dynamicParam">dynamicParam </param>
        /// <param name="param2">技能释放阶段</param>
        /// <returns></returns>
        public static List<string> TriggerUniqueSound(this MobSource mob, SoundTriggerType type, string dynamicParam = null,
            bool isLooping = false, int param2 = 0, float startVolume = 1, float fadeVolume = -1,string groupName = "",
            MobController control = null)
        {
            // Matching entries are played in list order; the list holds the unique ID of each
            // sound started, or is empty when nothing matched.
            List<string> returnList = new List<string>();

            List<MobSound> list = mob.MobSoundList;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Type != type)
                {
                    continue;
                }

                // Entries with no SoundID are skipped before any Param matching.
                if (string.IsNullOrEmpty(list[i].SoundID))
                {
                    continue;
                }

                switch (type)
                {
                    case SoundTriggerType.Skill:
                        {
                            // A Param of the form name_number must equal dynamicParam and param2
                            // in both parts, e.g. "1001_2" matches dynamicParam "1001" with param2
                            // 2; a Param without an underscore matches only when param2 is 1.
                            if (list[i].Param.IndexOf('_') >= 0)
                            {
                                string[] paramArry = list[i].Param.Split('_');
                                if (paramArry[0] != dynamicParam)
                                {
                                    continue;
                                }
                                if (int.Parse(paramArry[1]) != param2)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if (list[i].Param != dynamicParam || param2 != 1)
                                {
                                    continue;
                                }
                            }
                        }
                        break;
                    case SoundTriggerType.AnimateEvent:
                        {
                            if (list[i].Param != dynamicParam)
                            {
                                continue;
                            }
                        }
                        break;
                    case SoundTriggerType.SpecialSkill://特殊技能分类（由策划指定具体含义）
                        {
                            // An empty Param is rewritten to "0" on the MobSound entry itself, so
                            // this and later calls see "0" and a dynamicParam of "0" matches it.
                            if (string.IsNullOrEmpty(list[i].Param))
                            {
                                list[i].Param = "0";
                            }
                            if (list[i].Param != dynamicParam)
                            {
                                continue;
                            }
                        }
                        break;
                    case SoundTriggerType.TakeAttack://0为减HP，1为加HP
                        {
                            // Empty or "0" matches only dynamicParam "0", "1" matches only "1",
                            // and any other Param value matches every dynamicParam; trigger types
                            // not listed in this switch filter on type and SoundID alone.
                            if (string.IsNullOrEmpty(list[i].Param)||list[i].Param == "0") 
                            {
                                if (dynamicParam != "0")
                                {
                                    continue;
                                }
                            }
                            else if (list[i].Param == "1")
                            {
                                if (dynamicParam != "1")
                                {
                                    continue;
                                }
                            }
                           
                        }
                        break;
                }


                // One ID is drawn at random from the entry's comma-separated SoundID list.
                string[] soundIDList = list[i].SoundID.Split(',');
                int curIndex = MathHelper.GetRandom(0, soundIDList.Length - 1);
                int soundID = int.Parse(soundIDList[curIndex]);

                string tempControl = string.Empty;
                if (control != null)
                {
                    tempControl = control.name;
                }

                // Without a group name every matching entry plays with the caller's looping and
                // volume settings; with one, the first matching entry plays through
                // PlayUniqueVoiceInGroupStopPre and the loop ends.
                if (groupName == string.Empty)
                {
                    string unique = SoundManager.Instance.PlaySoundReturnUniqueByID(soundID, isLooping, startVolume, fadeVolume,tempControl);
                    returnList.Add(unique); 
                }
               else
                {
                    string unique = SoundManager.Instance.PlayUniqueVoiceInGroupStopPre(groupName, soundID,tempControl);
                    returnList.Add(unique);
                    break;
                }
            }
            return returnList;
        }
        /// <summary>
        /// Waits soundLength seconds of scaled game time, as WaitForSeconds measures it, and then
        /// clears isPlaying; it only runs when started as a coroutine.
        /// </summary>
        private static IEnumerator PlaySoundFinished(float soundLength)
        {
            yield return new WaitForSeconds(soundLength);
            isPlaying = false;
        }

        #endregion

        #region 对白相关
        /// <summary>
        /// 对白，要说的话的音效ID
        /// </summary>
        /// <param name="mob"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static int GetSound(this MobSource mob, SoundTriggerType type, List<int> talkToList = null)
        {
            // Stays 0 when no entry qualifies, so 0 tells the caller there is no line to say.
            int soundId = 0;
  
            //当前Mob类型中随机抽取一个满足条件的数据
            //为保证可以随机抽取,而不是每次都是第一条数据
            List<MobSound> list = mob.MobSoundList.Shuffle();
            int i = 0, j = list.Count;
            for (; i < j; i++)
            {
                if (list[i].Type != type)
                {
                    continue;
                }

                // Without a talk-to list the first entry of the type in shuffled order wins; with
                // one, only entries whose ToMobID is positive and contained in the list qualify,
                // so a ToMobID of 0 never matches.
                if(talkToList == null)//默认无对话对象时
                {                               
                    string[] soundIDList = list[i].SoundID.Split(',');
                    int curIndex = MathHelper.GetRandom(0, soundIDList.Length - 1);
                    soundId = int.Parse(soundIDList[curIndex]);
                    break;
                }
                else
                {
                    int toMobID = list[i].ToMobID;
                    if(toMobID > 0 && talkToList.Contains(toMobID))//有对话对象和ID 且符合对话对象对应的ID时进行对白播放
                    {
                        string[] soundIDList = list[i].SoundID.Split(',');
                        int curIndex = MathHelper.GetRandom(0, soundIDList.Length - 1);
                        soundId = int.Parse(soundIDList[curIndex]);
                        break;
                    }
                }
            }
            return soundId;
        }
        #endregion
    }
}
