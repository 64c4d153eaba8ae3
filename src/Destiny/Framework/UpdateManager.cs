/*
 * Keeps data files in the persistent data path in step with a server manifest and serves their
 * bytes. CheckUpdate loads the local manifest, a protobuf list of UpdateFileInfo in
 * updatemd5.bytes, and fetches the server's list. It deletes files the server dropped, downloads
 * new or changed files and LZMA-decompresses each in place. It then saves the server list as the
 * new local manifest and records the data version. GetUpdateFileData reads a file from that folder
 * when the list from the last finished check names it, and otherwise loads the asset through the
 * bundle loader or Resources.
 */
using Destiny.Game;
using ProtoBuf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Destiny.Framework
{
    public static class UpdateManager
    {
        /// <summary>
        /// 已经更新的文件
        /// </summary>
        private static List<UpdateFileInfo> _UpdatedFileList;

        /// <summary>
        /// Cached by CheckUpdate; GetUpdateFileData builds file paths from it.
        /// </summary>
        private static string persistentDataPath;

        /// <summary>
        /// Set once the user accepts a large download over mobile data, so the restarted check
        /// skips the prompt for as long as the process runs.
        /// </summary>
        private static bool UpdateChecked;

        /// <summary>
        /// Falls back to a TextAsset, from AssetBundleLoader while playing or from Resources
        /// otherwise, when no check has finished, when the bundle path is not listed or when its
        /// listed file is missing. The fallback returns null if the loaded asset is not a
        /// TextAsset.
        /// </summary>
        public static byte[] GetUpdateFileData(string bundlePath)
        {
            if (_UpdatedFileList == null)
            {
                var textAsset = (Application.isPlaying ? AssetBundleLoader.getInstance().GetLoadGameObject(bundlePath) : Resources.Load(bundlePath)) as TextAsset;

                return textAsset == null ? null : textAsset.bytes;
            }

            UpdateFileInfo fileInfo = _UpdatedFileList.Find(a => a.BundlePath == bundlePath);

            if (fileInfo == null)
            {
                var textAsset = (Application.isPlaying ? AssetBundleLoader.getInstance().GetLoadGameObject(bundlePath) : Resources.Load(bundlePath)) as TextAsset;

                return textAsset == null ? null : textAsset.bytes;
            }

            string filePath = persistentDataPath + "/" + fileInfo.FileName;

            if (!File.Exists(filePath))
            {
                var textAsset = (Application.isPlaying ? AssetBundleLoader.getInstance().GetLoadGameObject(bundlePath) : Resources.Load(bundlePath)) as TextAsset;

                return textAsset == null ? null : textAsset.bytes;
            }

            Logger.Log("Read File", bundlePath, "From Update Files", filePath);

            return File.ReadAllBytes(filePath);
        }

        /// <summary>
        /// Runs as a coroutine on beh. An update is attempted only when a "data" entry exists in
        /// the version info and VersionHelper reports that one is needed; otherwise the local list
        /// is used as it is and updateSuccess runs. Every failure destroys the bar, logs the
        /// message and calls updateFail, ending the coroutine.
        /// </summary>
        public static IEnumerator CheckUpdate(MonoBehaviour beh, System.Action updateSuccess,System.Action updateFail)
        {
            persistentDataPath = Application.persistentDataPath;

            string cateName = "data";

            VersionData versionData = LocalCache.VersionData;

            KeyValueString ks = versionData.InfoList.Find(v => v.Key == cateName);

            if (ks != null)
            {
                Logger.Log("data version", ks.Value);
            }

            string configFilePath = Application.persistentDataPath + "/updatemd5.bytes";

            List<UpdateFileInfo> localFileData = null;

            if (File.Exists(configFilePath))
            {
                localFileData = SerializationHelper.Deserialize<List<UpdateFileInfo>>(File.ReadAllBytes(configFilePath));
            }

            if (localFileData == null)
            {
                localFileData = new List<UpdateFileInfo>();
            }

            if (ks != null && VersionHelper.NeedUpdate(versionData, cateName)!= VersionUpdateInfo.NoNeed)
            {
                UpdateProgressBar progress = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("FirstLoad/UI/Components/Login/NewUpdateProgressBar"))).GetComponent<UpdateProgressBar>();

                Notify.Show(progress, true);

                Action<string, string, int, int> updateTips = (progressText, stateText, current, max) =>
                {
                    progress.lblProgress.text = progressText;
                    progress.lblState.text = stateText;
                    // The slider shows current over max as a float, so 3 of 8 files gives 0.375.
                    progress.slider.value = (current * 1.0f) / max;
                };


                Action<string> updateFailedAct =  str => {
                    if (progress != null) GameObject.Destroy(progress.gameObject);
                    Logger.Log(str);

                    updateFail.Invoke();
                };

                updateTips(TranslationHelper.Translate("Msg_GXJCZ"), TranslationHelper.Translate("Msg_GXJCZ") + "...", 0, 1);

                // 清理一些不存在的信息
                List<UpdateFileInfo> tmpList = localFileData.ToList();
                // Iterates a copy so that entries can be removed safely during the loop; an entry
                // whose file is gone is dropped, so the diff below treats it as new and downloads
                // it again.
                for (int i = 0; i < tmpList.Count; i++)
                {
                    if (!File.Exists(persistentDataPath + "/" + tmpList[i].FileName))
                    {
                        localFileData.Remove(tmpList[i]);
                    }
                }

                // Dots in the version become underscores, so 1.2.3 gives the folder 1_2_3, and the
                // data version is appended as the t query value.
                string md5FileUrl = LocalCache.PatchUrl + LocalCache.Version.Replace(".","_")  + "/updatemd5.bytes" + "?t=" + ks.Value;

                WWW www = new WWW(md5FileUrl);

                Logger.Log(md5FileUrl);

                yield return www;

                if(www.error != null)
                {
                    updateFailedAct(www.error);

                    yield break;
                }

                List<UpdateFileInfo> infoList = SerializationHelper.Deserialize<List<UpdateFileInfo>>(www.bytes);

                if (infoList == null)
                {
                    updateFailedAct("cloudFile md5 read error!" + md5FileUrl);

                    yield break;
                }

                // The whole update is refused if any entry is null or if its file name resolves
                // outside the persistent data path.
                if (infoList.Exists(a => a == null || !IsInsideFolder(persistentDataPath, a.FileName)))
                {
                    updateFailedAct("cloudFile name error!" + md5FileUrl);

                    yield break;
                }

                List<string> updateFileList = new List<string>();
                List<string> deleteFileList = new List<string>();

                long downloadSize = 0;

                // Local entries absent from the server are queued for deletion; entries whose MD5
                // differs are queued for download and counted with the server's size.
                for (int i = 0; i < localFileData.Count; i++)
                {
                    UpdateFileInfo fileInfo = infoList.Find(a => a.FileName == localFileData[i].FileName);

                    if (fileInfo == null)
                    {
                        deleteFileList.Add(localFileData[i].FileName);

                        continue;
                    }

                    if (fileInfo.MD5 != localFileData[i].MD5)
                    {
                        updateFileList.Add(localFileData[i].FileName);

                        downloadSize += fileInfo.Size;
                    }
                }

                // Server entries not already queued are downloaded when they are new locally or
                // when their MD5 differs, and their sizes add to downloadSize.
                for (int i = 0; i < infoList.Count; i++)
                {
                    if (updateFileList.Contains(infoList[i].FileName))
                        continue;

                    UpdateFileInfo info = localFileData.Find(a => a.FileName == infoList[i].FileName);

                    if (info == null)
                    {
                        updateFileList.Add(infoList[i].FileName);

                        downloadSize += infoList[i].Size;

                        continue;
                    }

                    if (info.MD5 == infoList[i].MD5)
                        continue;

                    updateFileList.Add(infoList[i].FileName);

                    downloadSize += infoList[i].Size;
                }

                // Over mobile data, a download above 3 MiB (3,145,728 bytes) asks first unless it
                // was already accepted. The size shows in MB with one decimal: 5,300,000 bytes
                // times 10, integer-divided by 1024 twice, gives 50, shown as 5.0. Accepting
                // restarts the whole check and declining quits the game; either way this run ends
                // without calling either callback.
                if (!UpdateChecked && downloadSize > 1024 * 1024 * 3 && Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
                {
                    Confirm.Show(TranslationHelper.Translate("Msg_Alert"), TranslationHelper.Translate("Msg_FXXBBXYGXZY") + (Mathf.RoundToInt(downloadSize * 10 / 1024 / 1024) * 0.1f) + "M", () =>
                    {
                        UpdateChecked = true;
                        GameObject.Destroy(progress.gameObject);
                        beh.StartCoroutine(UpdateManager.CheckUpdate(beh,updateSuccess, updateFail));
                    }, () => { GameExit.QuitGame(); }, TranslationHelper.Translate("Msg_GX"), TranslationHelper.Translate("Msg_QX"));
                    yield break;
                }

                // 删除操作
                try
                {
                    for (int i = 0; i < deleteFileList.Count; i++)
                    {
                        if (!IsInsideFolder(Application.persistentDataPath, deleteFileList[i])) continue;

                        string path = Application.persistentDataPath + "/" + deleteFileList[i];

                        if (File.Exists(path)) File.Delete(path);
                    }
                }
                catch (Exception ex)
                {
                    updateFailedAct(ex.ToString());
                    yield break;
                }

                // downloadedByte grows only after a whole file has been written, by that file's
                // manifest size, so progress and speed count completed files.
                DateTime dt = DateTime.Now;
                long downloadedByte = 0;

                for (int i = 0; i < updateFileList.Count; i++)
                {
                    double costTime = (DateTime.Now - dt).TotalMilliseconds;

                    // Kilobytes done per millisecond, times 1000, gives KB/s truncated to a whole
                    // number: 2048 KB after 4000 ms shows 512 KB/s. It shows 0 before the first
                    // file completes.
                    float speed = (int)((costTime <= 0) ? 0 : (downloadedByte / 1024) / costTime * 1000) * 100 * 0.01f;

                    updateTips(string.Format(TranslationHelper.Translate("Msg_BCXZSD"), (downloadedByte / 1024) + "KB/" + (downloadSize / 1024) + "KB", speed + "KB/s"), string.Format(TranslationHelper.Translate("Msg_ZZXZDXGZYB"), (i + 1), updateFileList.Count), i, updateFileList.Count);

                    yield return new WaitForSeconds(0.1f);

                    // 下载操作
                    string dataUrl = LocalCache.PatchUrl + LocalCache.Version.Replace(".", "_") + "/" + updateFileList[i] + "?t=" + ks.Value;

                    Logger.Log(dataUrl);

                    WWW www1 = new WWW(dataUrl);

                    yield return www1;

                    if (www1.error != null)
                    {
                        updateFailedAct(www1.error);

                        yield break;
                    }

                    string writeFile = Application.persistentDataPath + "/" + updateFileList[i];

                    try
                    {

                        IOHelper.ValidatePath(writeFile);

                        File.WriteAllBytes(writeFile, www1.bytes);
                        www1.Dispose();
                    }
                    catch (Exception ex)
                    {
                        updateFailedAct(ex.ToString());
                        yield break;
                    }

                    // 等待一会 保证进度显示
                    yield return new WaitForSeconds(0.1f);

                    try
                    {
                        // The download is decompressed into a .lzma-named file beside it, which
                        // then replaces it, so the file under the manifest name holds the
                        // decompressed bytes.
                        if (File.Exists(writeFile + ".lzma")) File.Delete(writeFile + ".lzma");
                        FileLZMAHelper.DecompressFileLZMA(writeFile, writeFile + ".lzma");
                        if (File.Exists(writeFile)) File.Delete(writeFile);
                        File.Move(writeFile + ".lzma", writeFile);
                    }
                    catch (Exception ex)
                    {
                        updateFailedAct(ex.ToString());
                        yield break;
                    }

                    UpdateFileInfo info = infoList.Find(a => a.FileName == updateFileList[i]);

                    if (info != null)
                    {
                        downloadedByte += info.Size;
                    }

                }

                // The server list becomes the local manifest only after every file has succeeded.
                // After an earlier failure the old manifest stays, so files already replaced keep
                // their old MD5 there and are fetched again on the next check.
                try
                {
                    File.WriteAllBytes(configFilePath, SerializationHelper.Serialize<List<UpdateFileInfo>>(infoList));
                }
                catch (Exception ex)
                {
                    updateFailedAct(ex.ToString());
                    yield break;
                }

                if (progress != null) GameObject.Destroy(progress.gameObject);

                // From this point GetUpdateFileData serves the updated files.
                _UpdatedFileList = infoList;

                VersionHelper.UpdateVersion(cateName, ks.Value);
                updateSuccess.Invoke();

            }
            else
            {
                // 不需要更新
                _UpdatedFileList = localFileData;
                updateSuccess.Invoke();
            }
        }

        /// <summary>
        /// Resolves both paths and checks that the file's full path starts with the base folder
        /// plus a separator, compared ordinally. With base /d/files, the name ../x resolves to /d/x
        /// and is rejected, while a/b.bin passes. Null or empty names are rejected.
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) return false;

            string root = Path.GetFullPath(baseDir).TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(baseDir + "/" + fileName);

            return full.StartsWith(root, StringComparison.Ordinal);
        }
    }

    /// <summary>
    /// One manifest entry, serialized with protobuf; stored and downloaded manifests decode by
    /// these member numbers, so they must stay unchanged. FileName is relative to the persistent
    /// data path and BundlePath is the key GetUpdateFileData looks up. MD5 is compared as a string,
    /// and Size in bytes feeds the download totals.
    /// </summary>
    [ProtoContract]
    class UpdateFileInfo
    {
        [ProtoMember(1)]
        public string FileName;
        [ProtoMember(2)]
        public string BundlePath;
        [ProtoMember(3)]
        public string MD5;
        [ProtoMember(4)]
        public long Size;
    }
}
