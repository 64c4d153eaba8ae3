/*
 * Source definition of a lockable system: an ID, a name, a system type, an unlock condition with
 * its parameter string, an icon, a guide-prompt flag and an unlock order. SourceID reads and
 * writes SystemLockID, SourceName returns Name, and Initialize does nothing.
 */
using System;
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
	[ProtoContract]
	public class SystemLockSource : ISource
	{	
		public SystemLockSource()
        {
		}

		///<summary>
		/// 资源版本
		///</summary>
		[SourceField(Title = "版本号")]
		[ProtoMember(1)]
		public int SourceVersion { get; set; }

		///<summary>
		/// 系统编号
		///</summary>
		[SourceField(Title = "编号")]
		[ProtoMember(2)]
		public int SystemLockID { get; set; }

		///<summary>
		/// 系统名称
		///</summary>
		[SourceField(Title = "名称")]
		[ProtoMember(3)]
		public string Name { get; set; }

		///<summary>
		/// 系统类型
		///</summary>
		[SourceField(Title = "系统类型")]
		[ProtoMember(4)]
		public SystemType Type { get; set; }

		///<summary>
		/// 解锁条件
		///</summary>
		[SourceField(Title = "解锁条件")]
		[ProtoMember(5)]
		public SystemUnLockCondition ConditionType { get; set; }

		///<summary>
		/// 解锁条件参数
		///</summary>
		[SourceField(Title = "解锁条件参数")]
		[ProtoMember(6)]
		public string ConditionParam { get; set; }

		///<summary>
		/// 系统图标
		///</summary>
		[SourceField(Title = "系统图标")]
		[ProtoMember(7)]
		public string Icon { get; set; }

		///<summary>
		/// 系统开启的引导提示
		///</summary>
		[SourceField(Title = "系统开启的引导提示")]
		[ProtoMember(8)]
		public bool BtnGuide { get; set; }

		///<summary>
		/// 解锁顺序
		///</summary>
		[SourceField(Title = "解锁顺序")]
		[ProtoMember(9)]
		public int Order { get; set; }



		#region ISource 成员

		public int SourceID
		{
			// Setting SourceID through ISource changes SystemLockID itself.
			get { return this.SystemLockID; }
			set { this.SystemLockID = value; }
		}

		public string SourceName
		{
			get { return this.Name; }
		}

		/// <summary>
		/// No derived state is built after loading.
		/// </summary>
		public void Initialize() 
		{

		}

		#endregion
	}
}
