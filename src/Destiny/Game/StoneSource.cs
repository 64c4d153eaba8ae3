/*
 * Source definition of a stone, carrying its display, combat, fragment-recycling and pet-link
 * settings. Localized text goes through TranslateHelper under keys on this object: "D" for
 * Description, "B" for Brief, and "TN_i" and "TT_i" for the name and text of trait i. Initialize,
 * reached through ISource, runs LoadTraitText, so each trait's strings are replaced with the
 * stored text; SaveTraitText writes them back under the same keys. PetData and FragItemData
 * resolve PetID and FragmentItemID through SourceCache on every read.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
	[ProtoContract]
	public class StoneSource : ILanguage, ISource
	{	
		public StoneSource()
        {
            // Both lists start empty so LoadTraitText and SaveTraitText can iterate TraitList
            // before any data is loaded.
            TextList = new List<TagText>();
            TraitList = new List<StoneTrait>();
		}

		///<summary>
		/// 资源版本
		///</summary>
		[SourceField(Title = "版本号")]
		[ProtoMember(1)]
		public int SourceVersion { get; set; }

		///<summary>
		/// 魔晶编号
		///</summary>
		[SourceField(Title = "魔晶编号")]
		[ProtoMember(2)]
		public int StoneID { get; set; }

		///<summary>
		/// 魔晶名称
		///</summary>
		[SourceField(Title = "魔晶名称")]
		[ProtoMember(3)]
		public string Name { get; set; }

		///<summary>
		/// 魔晶图标
		///</summary>
		[SourceField(Title = "图标")]
		[ProtoMember(4)]
		public string Icon { get; set; }

		///<summary>
		/// 魔晶类型
		///</summary>
		[ProtoMember(5)]
		[SourceField(Title = "魔晶类型")]
		public StoneType Type { get; set; }

		///<summary>
		/// 简介
		///</summary>
		[SourceField(Title = "文字列表", Type = typeof(TagText), SerializeType = SerializeType.ISourceEntityList)]
		[ProtoMember(6)]
		public List<TagText> TextList { get; set; }

		///<summary>
		/// 魔晶技能
		///</summary>
		[SourceField(Title = "魔晶技能")]
		[ProtoMember(7)]
		public int AbilityID { get; set; }

		///<summary>
		/// 魔晶品质
		///</summary>
		[SourceField(Title = "魔晶品质")]
		[ProtoMember(8)]
		public Rarity Rarity { get; set; }

		///<summary>
		/// 使用冷却
		///</summary>
		[SourceField(Title = "使用冷却", Note = "秒")]
		[ProtoMember(9)]
		public int Cooldown { get; set; }

		///<summary>
		/// 战斗力
		///</summary>
		[SourceField(Title = "战斗力")]
		[ProtoMember(10)]
		public int Fighting { get; set; }

		///<summary>
		/// 倾向效果类型
		///</summary>
		[SourceField(Title = "倾向")]
		[ProtoMember(11)]
		public StoneEffectType EffectType { get; set; }

		///<summary>
		/// 分解能量
		///</summary>
		[SourceField(Title = "分解获得")]
		[ProtoMember(12)]
		public int DecomposeCoin { get; set; }

		///<summary>
		/// 回收魔晶碎片物品ID
		///</summary>
		[SourceField(Title = "碎片物品ID")]
		[ProtoMember(13)]
		public int FragmentItemID { get; set; }

		///<summary>
		/// 回收魔晶碎片物品数量
		/// 消耗本碎片资源数
		///</summary>
		[SourceField(Title = "碎片物品数量")]
		[ProtoMember(14)]
		public int FragmentItemNumber { get; set; }

		///<summary>
		/// 内置CD
		/// 表示在使用后，几轮内不会再出现
		///</summary>
		[SourceField(Title = "内置CD:表示在使用后，几轮内不会再出现")]
		[ProtoMember(15)]
		public int InnerCD { get; set; }

		///<summary>
		/// 随机指标
		/// 越大出现概率越高
		///</summary>
		[SourceField(Title = "随机指标，越大出现概率越高")]
		[ProtoMember(16)]
		public int Chance { get; set; }

		///<summary>
		/// 特性列表
		///</summary>
		[SourceField(Title = "文字列表", Type = typeof(StoneTrait), SerializeType = SerializeType.ISourceEntityList)]
		[ProtoMember(17)]
		public List<StoneTrait> TraitList { get; set; }

		///<summary>
		/// 档位
		///</summary>
		[SourceField(Title = "所属档位")]
		[ProtoMember(18)]
		public StoneGearType GearType { get; set; }

		///<summary>
		/// 所属天神
		///</summary>
		[SourceField(Title = "所属天神ID")]
		[ProtoMember(19)]
		public int PetID { get; set; }

		///<summary>
		/// 释放获得能量
		///</summary>
		[SourceField(Title = "释放获得能量")]
		[ProtoMember(20)]
		public int GainEnergy { get; set; }

		///<summary>
		/// 声音编号
		///</summary>
		[SourceField(Title = "声音编号")]
		[ProtoMember(21)]
		public int SoundID { get; set; }

		///<summary>
		/// 图鉴编号
		/// 放于魔晶所属天神的技能之后
		///</summary>
		[SourceField(Title = "图鉴编号")]
		[ProtoMember(22)]
		public int Order { get; set; }

		///<summary>
		/// 技能等级系数
		///</summary>
		[SourceField(Title = "技能等级系数")]
		[ProtoMember(23)]
		public int AbilityLevelRatio { get; set; }

		///<summary>
		/// 首次升级等级
		///</summary>
		[SourceField(Title = "首次升级等级")]
		[ProtoMember(24)]
		public int FirstUpgradeLevel { get; set; }

		///<summary>
		/// 是否包含这条被动效果
		///</summary>
		[SourceField(Title = "是否有被动效果")]
		[ProtoMember(25)]
		public bool HasPassive { get; set; }

		///<summary>
		/// 天命临时类型
		///</summary>
		[SourceField(Title = "临时天命类型")]
		[ProtoMember(26)]
		public StoneTempType TempType { get; set; }

		///<summary>
		/// 根天命编号
		///</summary>
		[SourceField(Title = "根天命ID")]
		[ProtoMember(27)]
		public int RootID { get; set; }

		#region ISource 成员

		public int SourceID
		{
			// ISource identity is StoneID; setting SourceID overwrites it.
			get { return this.StoneID; }
			set { this.StoneID = value; }
		}

		public string SourceName
		{
			get { return this.Name; }
		}

		public void Initialize() 
		{
		    LoadTraitText();
		}

		#endregion

        /// <summary>
        /// 描述文字
        /// </summary>
        public string Description
        {
            // The text lives in TranslateHelper's store keyed on this object, so setting
            // Description changes no field of this class.
            get { return TranslateHelper.LoadText(this, "D"); }
            set { TranslateHelper.SaveText(this, "D", value); }
        }

        /// <summary>
        /// 简介文字
        /// </summary>
        public string Brief
        {
            get
            {
                var str = TranslateHelper.LoadText(this, "B");
                // Null or empty text is returned unchanged; otherwise it is wrapped in curly
                // quotes, so abc becomes “abc”.
                return string.IsNullOrEmpty(str) ? str : string.Format("“{0}”", TranslateHelper.LoadText(this, "B"));
            }
            // The setter stores the raw value; the quotes are added only on read.
            set { TranslateHelper.SaveText(this, "B", value); }
        }

        /// <summary>
        /// 读取特性文本
        /// </summary>
        public void LoadTraitText()
        {
            // Keys are positional, so the third trait reads TN_2 and TT_2, and reordering or
            // inserting into TraitList changes which stored text each trait receives.
            for (int i = 0; i < TraitList.Count; i++)
            {
                TraitList[i].TraitName = TranslateHelper.LoadText(this, "TN_" + i);
                TraitList[i].TraitText = TranslateHelper.LoadText(this, "TT_" + i);
            }
        }

        /// <summary>
        /// 存储特性文本
        /// </summary>
        public void SaveTraitText()
        {
            for (int i = 0; i < TraitList.Count; i++)
            {
                // Uses the same positional keys that LoadTraitText reads.
                TranslateHelper.SaveText(this, "TN_" + i, TraitList[i].TraitName);
                TranslateHelper.SaveText(this, "TT_" + i, TraitList[i].TraitText);
            }
        }

        public PetSource PetData
        {
            get { return SourceCache<PetSource>.GetSource(this.PetID); }
        }

        public ItemSource FragItemData
        {
            get { return SourceCache<ItemSource>.GetSource(this.FragmentItemID); }
        }
	}
}
