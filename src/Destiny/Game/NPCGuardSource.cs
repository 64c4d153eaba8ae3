using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// NPC guard table: escorts along a path of battle nodes.
    /// </summary>
    [ProtoContract]
    public class NPCGuardSource : ISource, ILanguage
    {
        public NPCGuardSource()
        {
            TextList = new List<TagText>();
            PathNodeList = new List<NPCGuardNode>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int NPCGuardID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public int NPCID { get; set; }

        [ProtoMember(5)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(6)]
        public NPCGuardType Type { get; set; }

        [ProtoMember(7)]
        public List<NPCGuardNode> PathNodeList { get; set; }

        [ProtoMember(8)]
        public int Fighting { get; set; }

        public int SourceID { get { return NPCGuardID; } set { NPCGuardID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }

        /// <summary>
        /// Translated text held in TextList under the tag "ST".
        /// </summary>
        public string StartTalk
        {
            get { return TranslateHelper.LoadText(this, "ST"); }
        }

        /// <summary>
        /// Translated text held in TextList under the tag "RFT".
        /// </summary>
        public string RefuseTalk
        {
            get { return TranslateHelper.LoadText(this, "RFT"); }
        }

        /// <summary>
        /// Translated text held in TextList under the tag "WT".
        /// </summary>
        public string WinTalk
        {
            get { return TranslateHelper.LoadText(this, "WT"); }
        }

        /// <summary>
        /// Translated text held in TextList under the tag "LT".
        /// </summary>
        public string LoseTalk
        {
            get { return TranslateHelper.LoadText(this, "LT"); }
        }

        /// <summary>
        /// Translated text held in TextList under the tag "HPT".
        /// </summary>
        public string HelpTalk
        {
            get { return TranslateHelper.LoadText(this, "HPT"); }
        }

        /// <summary>
        /// Translated text held in TextList under the tag "FBT".
        /// </summary>
        public string FinishBattleText
        {
            get { return TranslateHelper.LoadText(this, "FBT"); }
        }

        /// <summary>
        /// The path node after the one tagged tag, or null when that node is the last or absent.
        /// </summary>
        public NPCGuardNode GetNextNode(string tag)
        {
            int index = PathNodeList.FindIndex(n => n.Tag == tag);
            return index < 0 || index + 1 >= PathNodeList.Count ? null : PathNodeList[index + 1];
        }

        // The talk menu's lines to start the escort and to refuse it.
        public string StartMenuText
        {
            get { return TranslateHelper.LoadText(this, "SMT"); }
        }

        public string RefuseMenuText
        {
            get { return TranslateHelper.LoadText(this, "RMT"); }
        }
    }
}
