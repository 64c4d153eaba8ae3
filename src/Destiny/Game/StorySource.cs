/*
 * Source definition of a dialogue story: its IDs, a name, a follow-up battle ID and an ordered
 * list of steps. The static StepTextIndexDic names, for each step type, which ListData positions
 * hold text, and three methods move that text between the steps and TranslateHelper under keys
 * "S{i}_{j}". Initialize, reached through ISource, runs LoadStepText_Translate, so after loading
 * each listed argument holds the stored text for its key. LoadStepText stores non-empty source
 * text and fills empty slots from the store, while SaveStepText writes every listed argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
    [ProtoContract]
    public class StorySource : ILanguage, ISource
    {
        //目前需要读取t值的指令
        private static Dictionary<StepType, List<int>> StepTextIndexDic = new Dictionary<StepType, List<int>>()
        {
            {StepType.Speak,new List<int>{1}},//谈话内容
            {StepType.Name,new List<int>{1}},//姓名，称谓
            {StepType.PlayCG,new List<int>{0,1}},//CG播放，参数，文本
            {StepType.Black,new List<int>{3}},//黑屏，[黑屏，出现文字，自动，时间]
            {StepType.Beat,new List<int>{1}},//震动
            {StepType.Delay,new List<int>{1}},//延时行动
            {StepType.Follow,new List<int>{1}},//跟随
            {StepType.WindowColor,new List<int>{1}},//变灰
            {StepType.Tip,new List<int>{1}},
            {StepType.Move,new List<int>{0}},//指定人物移动，[移动，参数]
            {StepType.Quality,new List<int>{0}},//画质
        };
        
        public StorySource()
        {
            // Both lists start empty so the step-text methods can iterate StepList before any data
            // is loaded.
            TextList = new List<TagText>();
            StepList = new List<Step>();
        }

        ///<summary>
        /// 资源版本
        ///</summary>
        [SourceField(Title = "版本号")]
        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        ///<summary>
        /// 剧情编号
        ///</summary>
        [SourceField(Title = "对话编号")]
        [ProtoMember(2)]
        public int StoryID { get; set; }

        ///<summary>
        /// 剧情编号
        ///</summary>
        [SourceField(Title = "故事编号")]
        [ProtoMember(3)]
        public int StoryExID { get; set; }

        ///<summary>
        /// 剧情名称
        ///</summary>
        [SourceField(Title = "名称")]
        [ProtoMember(4)]
        public string Name { get; set; }

        ///<summary>
        /// 简介
        ///</summary>
        [SourceField(Title = "文字列表", Type = typeof(TagText), SerializeType = SerializeType.ISourceEntityList)]
        [ProtoMember(5)]
        public List<TagText> TextList { get; set; }

        ///<summary>
        /// 战斗
        ///</summary>
        [SourceField(Title = "对话结束进入战斗编号")]
        [ProtoMember(6)]
        public int BattleID { get; set; }

        ///<summary>
        /// 对话列表
        ///</summary>
        [SourceField(Title = "对话列表", Type = typeof(Step), SerializeType = SerializeType.ISourceEntityList)]
        [ProtoMember(7)]
        public List<Step> StepList { get; set; }

        //记录战斗事件效果，用于当前关卡规则类调用
        public Dictionary<BattleTriggerType, BattleEffect> BattleEffectList { get; set; }

        #region IModifierEntity 成员

        public char ModifierPrefix
        {
            get { return 'B'; }
        }

        public int ModifierID
        {
            // Returns StoryExID, not the StoryID used as SourceID.
            get { return StoryExID; }
        }

        #endregion

        #region ISource 成员

        public int SourceID
        {
            // ISource identity is StoryID; setting SourceID overwrites it.
            get { return this.StoryID; }
            set { this.StoryID = value; }
        }

        public string SourceName
        {
            get { return this.Name; }
        }

        public void Initialize()
        {
            LoadStepText_Translate();
        }

        #endregion

        /// <summary>
        /// 读取中文step的t中的值
        /// </summary>
        public void LoadStepText()
        {
            // The key "S{i}_{j}" uses the step's position i and the position j within its index
            // list, not the ListData index: a PlayCG step at position 4 maps ListData[0] and
            // ListData[1] to S4_0 and S4_1, and a Black step at position 2 maps ListData[3] to
            // S2_0. Inserting or removing a step shifts every later key.
            for (int i = 0; i < StepList.Count; i++)
            {
                Step step = StepList[i];
                if (StepTextIndexDic.ContainsKey(step.Type))
                {
                    //这一步存在需要读取的文字数据
                    for (int j = 0; j < StepTextIndexDic[step.Type].Count; j++)
                    {
                        // An index beyond ListData's length is skipped, so a Black step with fewer
                        // than four arguments gets no text.
                        if (StepList[i].ListData != null && StepTextIndexDic[step.Type][j] < StepList[i].ListData.Count)
                        {
                            var translateStr = TranslateHelper.LoadText(this, "S" + i + "_" + j);//取翻译
                            var chineseStr = StepList[i].ListData[StepTextIndexDic[step.Type][j]];//中文

                            // Non-empty source text wins and is saved as the stored text; only an
                            // empty or null slot is replaced by the loaded value.
                            if (!string.IsNullOrEmpty(chineseStr))
                            {
                                TranslateHelper.SaveText(this, "S" + i + "_" + j, chineseStr);//保存中文
                            }
                            else
                            {
                                StepList[i].ListData[StepTextIndexDic[step.Type][j]] = translateStr;//使用翻译替换中文
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 读取其他国语step的t中的值
        /// </summary>
        public void LoadStepText_Translate()
        {
            for (int i = 0; i < StepList.Count; i++)
            {
                Step step = StepList[i];
                if (StepTextIndexDic.ContainsKey(step.Type))
                {
                    //这一步存在需要读取的文字数据
                    for (int j = 0; j < StepTextIndexDic[step.Type].Count; j++)
                    {
                        if (StepList[i].ListData != null && StepTextIndexDic[step.Type][j] < StepList[i].ListData.Count)
                        {
                            var translateStr = TranslateHelper.LoadText(this, "S" + i + "_" + j);//取翻译
                            var chineseStr = StepList[i].ListData[StepTextIndexDic[step.Type][j]];//中文
                            // Overwrites each listed argument with the stored text for its key,
                            // whatever the argument held before.
                            StepList[i].ListData[StepTextIndexDic[step.Type][j]] = translateStr;//使用翻译替换中文
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 保存step中需要的文字数据
        /// </summary>
        public void SaveStepText()
        {
            // Writes the current value of every listed argument, empty ones included, under the
            // same keys that the load methods read.
            for (int i = 0; i < StepList.Count; i++)
            {
                Step step = StepList[i];
                if (StepTextIndexDic.ContainsKey(step.Type))
                {
                    //这一步存在需要读取的文字数据
                    for (int j = 0; j < StepTextIndexDic[step.Type].Count; j++)
                    {
                        // Like the load methods, skips steps whose ListData is null or too short.
                        if (StepList[i].ListData != null && StepTextIndexDic[step.Type][j] < StepList[i].ListData.Count)
                            TranslateHelper.SaveText(this, "S" + i + "_" + j, StepList[i].ListData[StepTextIndexDic[step.Type][j]]);
                    }
                }
            }
        }
    }
}
