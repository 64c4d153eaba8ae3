// The hot-fix's and tools' requests: the developer login screen's GM login; the update's data files.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Destiny.Framework;

namespace GameServer
{
    public partial class Server
    {
        partial void HandleHotFixAndTools(Session session, RequestData request, List<Message> replies)
        {
            switch (request.Type)
            {
                case (int)GameRequestType.GM_LOGIN_INFO:
                    // The developer screen logs in as the account it names (after the empty gamer id), as Login would.
                    Account account = State.Find(Var(request, 1));
                    if (account == null || account.GamerID == string.Empty)
                    {
                        replies.Add(Fail(GameExceptionType.InvalidPassport));
                        break;
                    }
                    session.Account = account;
                    replies.Add(Settings());
                    replies.Add(GamerInfo(account));
                    // The screen's empty request came before the gamer: the server's time follows the gamer, as it
                    // follows a normal login's empty request.
                    replies.Add(ServerTime());
                    break;
            }
        }

        // The update's files, as UpdateManager.CheckUpdate downloads them from the patch address of this version: the
        // list of files (updatemd5.bytes), then each file LZMA-packed; null for any other path.
        byte[] PatchFile(string path)
        {
            string folder = "/patch/" + Version.Replace(".", "_") + "/";
            if (!path.StartsWith(folder))
                return null;
            string fileName = path.Substring(folder.Length);
            if (fileName == "updatemd5.bytes")
                return SerializationHelper.Serialize(State.UpdateFiles.Select(file => new UpdateFile { FileName = file.Key, BundlePath = file.Key,
                    MD5 = System.Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(file.Value))), Size = Encoding.UTF8.GetByteCount(file.Value) }).ToList());
            if (!State.UpdateFiles.TryGetValue(fileName, out string text))
                return null;
            string plain = Path.GetTempFileName(), packed = Path.GetTempFileName();
            File.WriteAllText(plain, text);
            FileLZMAHelper.CompressFileLZMA(plain, packed);
            byte[] bytes = File.ReadAllBytes(packed);
            File.Delete(plain);
            File.Delete(packed);
            return bytes;
        }

        // An entry of updatemd5.bytes, in the fields UpdateManager's own UpdateFileInfo (internal to the client) reads.
        [ProtoBuf.ProtoContract]
        class UpdateFile
        {
            [ProtoBuf.ProtoMember(1)] public string FileName;
            [ProtoBuf.ProtoMember(2)] public string BundlePath;
            [ProtoBuf.ProtoMember(3)] public string MD5;
            [ProtoBuf.ProtoMember(4)] public long Size;
        }
    }
}
