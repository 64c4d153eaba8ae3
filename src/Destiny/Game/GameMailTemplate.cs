namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// A mail's title, sender and body: sent by the server, or made from a fixed template of the
    /// tables whose texts take the mail's values.
    /// </summary>
    [ProtoContract]
    public class GameMailTemplate
    {
        [ProtoMember(1)]
        public Guid TemplateID;

        [ProtoMember(2)]
        public string Title;

        [ProtoMember(3)]
        public string SenderName;

        [ProtoMember(4)]
        public string Body;

        public GameMailTemplate()
        {
        }

        public GameMailTemplate(MailTemplateSource source, List<string> data)
        {
            object[] values = data == null ? new object[0] : data.Cast<object>().ToArray();
            Title = string.Format(GetText(source, "Title") ?? source.Name, values);
            SenderName = GetText(source, "Sender") ?? string.Empty;
            Body = string.Format(GetText(source, "Body") ?? string.Empty, values);
        }

        private static string GetText(MailTemplateSource source, string tag)
        {
            TagText text = source.TextList.Find(t => t.Tag == tag);
            return text == null ? null : text.Text;
        }
    }
}
