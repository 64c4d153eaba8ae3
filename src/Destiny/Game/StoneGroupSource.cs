/*
 * Source definition of a stone group: an ID, a name and a list of RandomStone entries with chance
 * weights. ISource's SourceID reads and writes StoneGroupID, and Initialize does nothing.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
	[ProtoContract]
	public class StoneGroupSource : ISource
	{	
		public StoneGroupSource()
        {
            // Starting with an empty list keeps StoneList non-null before any data is loaded.
            StoneList = new List<RandomStone>();
		}

		///<summary>
		/// 资源版本
		///</summary>
		[SourceField(Title = "版本号")]
		[ProtoMember(1)]
		public int SourceVersion { get; set; }

		///<summary>
		/// 魔晶组编号
		///</summary>
		[SourceField(Title = "魔晶编号")]
		[ProtoMember(2)]
		public int StoneGroupID { get; set; }

		///<summary>
		/// 魔晶组名称
		///</summary>
		[SourceField(Title = "魔晶名称")]
		[ProtoMember(3)]
		public string Name { get; set; }

		///<summary>
		/// 魔晶组
		///</summary>
		[SourceField(Title = "魔晶组", Type = typeof(RandomStone), SerializeType = SerializeType.ISourceEntityList)]
		[ProtoMember(4)]
		public List<RandomStone> StoneList { get; set; }



		#region ISource 成员

		public int SourceID
		{
			get { return this.StoneGroupID; }
			set { this.StoneGroupID = value; }
		}

		public string SourceName
		{
			get { return this.Name; }
		}

		public void Initialize() 
		{

		}

		#endregion
	}
}
