/*
 * Downloads asset bundles from a patch server and keeps copies of them in the persistent data
 * folder through BundleFileUtils. The server address depends on the version and platform. One
 * instance, got from getInstance and kept across scene loads, is configured with InitializePatch.
 * checkUpdate then runs a chain of coroutines: GetLoadList reads the bundle list, and checkMD5
 * fetches each bundle's manifest and version file. downLoadAssetList compares the server's file
 * list with the local one, and downloadAssetBundle fetches the changed files one by one or from
 * zipped chunks. GetAllLoadList instead loads only manifests saved on disk. The coroutines share
 * state through fields and report back through the CheckUpdateResult and UpdatePrograss callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Destiny.Framework;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Destiny.Framework
{
    /**
     * 
     * manage the assetbundle download and load, should be attached on the gameobject that will not be destryoyed
     * it contains BundleList.xml which describle the data, script, test asset and scene used in game. For the fist load, first load the BundleList.xml.
     * 
     */
    public class AssetBundleManager : MonoBehaviour
    {
        /// <summary>
        /// Relative paths below are appended to URL and a bundle folder name, and every server
        /// request also carries a ?t= query built from versionStr.
        /// </summary>
        private const string CHECKFILE_PATH = "VersionNum/updateMD5.xml";
        private const string ASSETLISTFILE_PATH = "VersionNum/versionmd5";
        private const string VERTION_LIST = "VersionMD5";

        private const string ROOT = "Files";
        private const string FILE = "File";
        private const string VERATTR = "VER";
        private const string ATTR_FILENAME = "FileName";
        private const string ATTR_MD5 = "MD5";
        private const string BUNDLERESOURCE_PATH = "BundleList";
        private const string BUNDLERESOURCE_PATH_URL = "BundleList.xml";
        private const string MAINFEST_PATH = "AssetBundleManifest";

        /// <summary>
        /// Manifests keyed by the bundle list's Src value, stored by LoadManifest either from the
        /// server or from the copy saved on disk.
        /// </summary>
        [HideInInspector] public Dictionary<string, AssetBundleManifest> Mainfest = new Dictionary<string, AssetBundleManifest>();

        /// <summary>
        /// Bundles for the current checkUpdate run; checkMD5 reads this field rather than a
        /// parameter, so GetLoadList has to fill it before checkMD5 starts.
        /// </summary>
        private List<AssetBundleLoadInfo> listLoadInfo;
        /// <summary>
        /// Bundles collected by GetAllLoadList, whose manifests are loaded only from local copies.
        /// </summary>
        public List<AssetBundleLoadInfo> listLoadInfoAll;

        /// <summary>
        /// Set to true once InitializePatch has stored the server URL and version.
        /// </summary>
        public bool HasInitialized = false;

        /// <summary>
        /// Together with the two fields below, these give one shared instance; hasCreated keeps
        /// getInstance from building a second GameObject.
        /// </summary>
        private static bool hasCreated = false;
        private static GameObject bundleManager;
        private static AssetBundleManager manager;

        private string patchServerUrl = string.Empty;
        private string patchVersion = string.Empty;


        /// <summary>
        /// Private, so instances come only from AddComponent in getInstance, the way Unity creates
        /// components.
        /// </summary>
        AssetBundleManager() { }

        /// <summary>
        /// Used both in the server URL and in the Resources fallback path for the bundle list.
        /// </summary>
        static string platform = "Android";

        /// <summary>
        /// Built on first read and cached in _url, so it reflects the patch values set before that
        /// read. For example, patchServerUrl "base/" and version "1.2" give "base/1_2/Android/".
        /// The server URL is joined with no separator added.
        /// </summary>
        string URL
        {
            get
            {
                if (_url == string.Empty)
                {
                    _url = string.Format("{0}{1}/{2}/", patchServerUrl, patchVersion, platform);
                }
                return _url;
            }
        }

        private string _url = string.Empty;

        /// <summary>
        /// Creates the manager lazily on a GameObject that survives scene loads. It then applies
        /// the patch URL and version cached in LocalCache if no patch URL has been set yet, so the
        /// patch settings are picked up on whichever call first finds them in LocalCache.
        /// </summary>
        public static AssetBundleManager getInstance()
        {
            if (!hasCreated)
            {
                bundleManager = new GameObject("AssetBundleManager");
                manager = bundleManager.AddComponent<AssetBundleManager>();
                DontDestroyOnLoad(bundleManager);
                hasCreated = true;
            }
            if (string.IsNullOrEmpty(manager.patchServerUrl) && !string.IsNullOrEmpty(LocalCache.PatchUrl))
            {
                manager.InitializePatch(LocalCache.PatchUrl, LocalCache.Version);
            }
            return manager;
        }

        /// <summary>
        /// 计算AssetName
        /// </summary>
        public static string GetShortNameByFilePath(string path)
        {
            // Turns a project path into a short lowercase asset name. Backslashes become slashes,
            // the part after "Assets/Resources/" is kept, and the extension is cut. Every folder
            // is shortened to its first letter and the parts are joined by "_". For example, a
            // path whose parts are UI, Panels and Main.prefab becomes "u_p_main".
            path = path.Replace("\\", "/");
            if (path.Contains("Assets/Resources/"))
            {
                path = path.SplitTrim("Assets/Resources/")[1];
            }
            // index > 0 leaves a name that starts with a dot, such as ".gitkeep", untouched.
            int index = path.LastIndexOf(".");
            if (index > 0)
            {
                path = path.Substring(0, index);
            }
            string[] tmp = path.SplitTrim("/");
            // The last part, the file name, is kept whole; only folders are cut to one letter.
            for (int i = 0; i < tmp.Length - 1; i++)
            {
                if (tmp[i].Length > 0)
                {
                    tmp[i] = tmp[i].Substring(0, 1);
                }
            }
            path = string.Join("_", tmp).ToLower();
            path = path.Replace("/", "_");
            return path;
        }

        /// <summary>
        /// The lists exist before any coroutine adds to them; checkUpdate replaces listLoadInfo
        /// again on every run.
        /// </summary>
        private void Awake()
        {
            listLoadInfo = new List<AssetBundleLoadInfo>();
            listLoadInfoAll = new List<AssetBundleLoadInfo>();
        }

        public void InitializePatch(string patchUrl, string version)
        {
            patchServerUrl = patchUrl;
            // Dots become underscores because the version forms a folder in the server URL;
            // "1.0.3" becomes "1_0_3".
            patchVersion = version.Replace(".", "_");
            HasInitialized = true;
        }

        /// <summary>
        /// Fills listInfo from the bundle list last downloaded for this app version, or from the
        /// copy under Resources when no saved list can be opened. Only entries with
        /// assetbundle="true" are kept. For those, "Resources/" is removed from src, the bundle
        /// name is lowercased and a folder is made for it.
        /// </summary>
        private void loadListData(List<AssetBundleLoadInfo> listInfo)
        {
            string listXml = BundleFileUtils.loadFile(BUNDLERESOURCE_PATH + "_" + Application.version);
            Logger.Log("BundleList:" + listXml);
            if (listXml == null)
            {
                // Reached when loadFile returns null, meaning the saved list could not be opened.
                TextAsset ta = Resources.Load("AssetBundleData/" + platform + "/" + BUNDLERESOURCE_PATH) as TextAsset;
                listXml = ta.text;
            }
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(listXml);
            XmlNodeList fileList = xmlDoc.SelectSingleNode("Root").SelectNodes(FILE);
            foreach (XmlNode node in fileList)
            {
                AssetBundleLoadInfo info = new AssetBundleLoadInfo();
                info.Src = node.Attributes["src"].Value.Replace("Resources/", string.Empty);
                info.NeedAssetBundle = node.Attributes["assetbundle"].Value == "true" ? true : false;
                if (info.NeedAssetBundle)
                {
                    info.AssetBundleName = node.Attributes["assetbundleName"].Value.ToLower();
                    BundleFileUtils.CreateDir(info.AssetBundleName);
                    listInfo.Add(info);
                }
            }
        }

        /// <summary>
        /// 获取所有资源Manifest
        /// </summary>
        public void GetAllLoadList(CheckUpdateResult updateResult, string xmlName, bool getFromLocal)
        {
            // "0" is the fallback value appended as ?t= to every request.
            if (string.IsNullOrEmpty(versionStr))
            {
                versionStr = "0";
            }
            // With loadResources false, every manifest is loaded from disk once the list is read,
            // and NONEEDUPDATE is reported without comparing any files.
            StartCoroutine(GetLoadList(null, updateResult, listLoadInfoAll, xmlName, getFromLocal, false));
        }

        string versionStr = string.Empty;
        /// <summary>
        /// Entry point for the update check. It stores versionstr for the ?t= queries, starts a
        /// fresh listLoadInfo and runs GetLoadList with loadResources true, which continues into
        /// checkMD5; the result arrives through updateResult.
        /// </summary>
        public void checkUpdate(UpdatePrograss progress, CheckUpdateResult updateResult, string xmlName, bool getFromLocal, string versionstr)
        {
            versionStr = versionstr;
            if (string.IsNullOrEmpty(versionStr))
            {
                versionStr = "0";
            }
            listLoadInfo = new List<AssetBundleLoadInfo>();
            StartCoroutine(GetLoadList(progress, updateResult, listLoadInfo, xmlName, getFromLocal, true));
        }

        /// <summary>
        /// Reads the bundle list into listInfo, from the server unless getFromLocal is set. It then
        /// either hands off to checkMD5 or loads every manifest from disk and reports NONEEDUPDATE.
        /// </summary>
        private IEnumerator GetLoadList(UpdatePrograss progress, CheckUpdateResult updateResult, List<AssetBundleLoadInfo> listInfo, string xmlName, bool getFromLocal, bool loadResources)
        {
            if (!getFromLocal)
            {
                string loadListFileURL = URL + xmlName + "?t=" + versionStr;
                DateTime dt1 = DateTime.Now;

                // A tick is 100 ns, so 10000 * 10000 ticks below is a 10 second limit, polled
                // every 0.1 s.
                long startTime = dt1.Ticks;

                using (WWW www = new WWW(loadListFileURL))
                {
                    while (!www.isDone && DateTime.Now.Ticks - startTime < 10000 * 10000)
                    {
                        yield return new WaitForSeconds(0.1f);
                    }
                    // Covers both an HTTP error and the timeout, where isDone is still false.
                    if (www.error != null || !www.isDone)
                    {
                        Logger.Log(www.url + " " + www.error);
                        if (updateResult != null)
                            updateResult(CheckResult.FAILURE, xmlName);
                        yield break;
                    }
                    string listXml = www.text;
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(listXml);
                    XmlNodeList fileList = xmlDoc.SelectSingleNode("Root").SelectNodes(FILE);
                    foreach (XmlNode node in fileList)
                    {
                        AssetBundleLoadInfo info = new AssetBundleLoadInfo();
                        info.Src = node.Attributes["src"].Value.Replace("Resources/", string.Empty);
                        info.NeedAssetBundle = node.Attributes["assetbundle"].Value == "true" ? true : false;
                        if (info.NeedAssetBundle)
                        {
                            info.AssetBundleName = node.Attributes["assetbundleName"].Value.ToLower();
                            BundleFileUtils.CreateDir(info.AssetBundleName);
                            listInfo.Add(info);
                        }
                    }

                    // Saved under the same name loadListData reads, so a later getFromLocal run
                    // uses this list.
                    BundleFileUtils.writeFile(BUNDLERESOURCE_PATH + "_" + Application.version, listXml);
                }
            }
            else
            {
                loadListData(listInfo);
            }



            if (loadResources)
            {
                Logger.ResetTimer();
                // Started without yield, so this coroutine ends while checkMD5 keeps running on
                // its own; checkMD5 works on listLoadInfo, not on listInfo.
                StartCoroutine(checkMD5(progress, updateResult, xmlName, 10));
            }
            else
            {
                for (int i = 0; i < listInfo.Count; i++)
                {
                    // Passing true reads each manifest from the file LoadManifest saved during an
                    // online run.
                    yield return StartCoroutine(LoadManifest(listInfo[i].Src, true));
                }
                if (updateResult != null)
                    updateResult(CheckResult.NONEEDUPDATE, xmlName);
            }
        }

        /// <summary>
        /// Fetches every manifest from the server, then downloads each bundle's updateMD5.xml and
        /// decides whether that bundle's files must be refreshed. Any failed request reports
        /// FAILURE and stops the whole check.
        /// </summary>
        private IEnumerator checkMD5(UpdatePrograss progress, CheckUpdateResult updateResult, string xmlName, int waitTime = 10)
        {

            for (int i = 0; i < listLoadInfo.Count; i++)
            {
                yield return StartCoroutine(LoadManifest(listLoadInfo[i].Src, false));
            }
            Logger.Timer(1);

            int len = listLoadInfo.Count;
            // Clears Unity's cache of downloaded bundles before the version files are requested.
            Caching.CleanCache();
            for (int i = 0; i < len; i++)
            {
                string versionUrl = URL + listLoadInfo[i].AssetBundleName.ToLower() + "/" + CHECKFILE_PATH + "?t=" + versionStr;
                DateTime dt1 = DateTime.Now;
                long startTime = dt1.Ticks;
                using (WWW www = new WWW(versionUrl))
                {
                    // waitTime is in seconds: 10 * 10000 * 1000 = 100,000,000 ticks = 10 s.
                    while (!www.isDone && DateTime.Now.Ticks - startTime < waitTime * 10000 * 1000)
                    {
                        yield return new WaitForSeconds(0.1f);
                    }
                    if (www.error != null || !www.isDone)
                    {
                        Logger.Log(www.error);
                        if (updateResult != null)
                            updateResult(CheckResult.FAILURE, xmlName);
                        yield break;
                    }
                    string txt = www.text;
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(txt);
                    XmlNodeList fileList = xmlDoc.SelectSingleNode(ROOT).SelectNodes(FILE);
                    string MD5String = string.Empty;
                    string version = string.Empty;
                    // When several File nodes exist, the last one's MD5 and VER win; a missing VER
                    // leaves version empty and verID at 0.
                    foreach (XmlNode node in fileList)
                    {
                        MD5String = node.Attributes[ATTR_MD5].Value;
                        if (node.Attributes[VERATTR] != null)
                            version = node.Attributes[VERATTR].Value;
                    }
                    int verID = 0;
                    if (!string.IsNullOrEmpty(version))
                        verID = int.Parse(version);
                    string localMD5 = BundleFileUtils.loadFile(BundleFileUtils.UPDATEMD5_FILE);
                    // Files are fetched only when the server version is above the built-in
                    // VERSION_CODE and the local copy is incomplete, has no saved MD5 or has a
                    // different one.
                    if (verID > Version.VERSION_CODE)
                    {
                        // checkLocalFileComplete is the first operand, so it always runs and
                        // rebuilds localList, which downLoadAssetList then compares against.
                        if (!checkLocalFileComplete(listLoadInfo[i].AssetBundleName.ToLower()) || localMD5 == null || !localMD5.Equals(MD5String))
                        {
                            Logger.Log("download md5file");

                            Caching.CleanCache();
                            Logger.Timer(2);

                            // Deferred so the new MD5 is written only after the download finishes;
                            // if the download fails, the old MD5 stays and the next check tries
                            // again.
                            Action saveMD5 = () =>
                            {
                                BundleFileUtils.writeFile(BundleFileUtils.UPDATEMD5_FILE, MD5String);
                            };

                            // The nested coroutines signal failure only through this field, so it
                            // is cleared before each attempt and read after the yield.
                            assetListFailed = false;
                            yield return StartCoroutine(downLoadAssetList(progress, listLoadInfo[i].AssetBundleName.ToLower(), saveMD5));
                            if (assetListFailed)
                            {
                                if (updateResult != null)
                                    updateResult(CheckResult.FAILURE, xmlName);
                                yield break;
                            }
                        }
                    }
                    //清理不用的资源
                    if (verID <= Version.VERSION_CODE)
                    {
                        // Runs for each bundle whose server version is not above VERSION_CODE,
                        // passing string.Empty as the suffix to DeleteAllAssetbundle.
                        BundleFileUtils.DeleteAllAssetbundle(string.Empty);
                    }
                    xmlDoc = null;
                }
            }

            // After all bundles are checked, unused assets are released and NONEEDUPDATE is
            // reported even when files were downloaded.
            Resources.UnloadUnusedAssets();
            if (updateResult != null)
                updateResult(CheckResult.NONEEDUPDATE, xmlName);
        }

        /// <summary>
        /// Loads the AssetBundleManifest asset for key, either from the server at URL plus the
        /// lowercased key plus "_manifest" or from the copy saved as "AssetBundleManifest" plus
        /// key. Errors are only logged, so the caller continues without that manifest.
        /// </summary>
        private IEnumerator LoadManifest(string key, bool getFromLocal)
        {
            if (!getFromLocal)
            {
                string mUrl = URL + key.ToLower() + "_manifest";
                //通过发送GET请求获MANIFEST文件
                using (WWW mWWW = new WWW(mUrl))
                {
                    yield return mWWW;
                    if (string.IsNullOrEmpty(mWWW.error))
                    {
                        AssetBundle mAB = mWWW.assetBundle;
                        Mainfest.Set(key, mAB.LoadAsset(MAINFEST_PATH) as AssetBundleManifest);
                        // Unload(false) frees the bundle while keeping the manifest object just
                        // loaded from it.
                        mAB.Unload(false);
                        // The raw bundle bytes are saved so the getFromLocal branch can rebuild
                        // the manifest offline.
                        BundleFileUtils.deleteFile(MAINFEST_PATH + key);
                        BundleFileUtils.writeFileByByte(MAINFEST_PATH + key, mWWW.bytes);
                    }
                    else
                    {
                        Logger.Log(mWWW.error);
                    }
                }
            }
            else
            {
                string mPath = BundleFileUtils.GetFilePath(MAINFEST_PATH + key);
                try
                {
                    if (File.Exists(mPath))
                    {
                        AssetBundle mAB = AssetBundle.LoadFromFile(mPath);
                        if (mAB != null)
                        {
                            Mainfest.Set(key, mAB.LoadAsset(MAINFEST_PATH) as AssetBundleManifest);
                            mAB.Unload(false);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Files listed in the saved assetList that still exist on disk. checkLocalFileComplete
        /// rebuilds it, and downLoadAssetList uses it as the local side of the comparison.
        /// </summary>
        Dictionary<string, string> localList = new Dictionary<string, string>();
        /// <summary>
        /// Set by downLoadAssetList or downloadAssetBundle on any failed request; checkMD5 reads it
        /// after yielding to them.
        /// </summary>
        private bool assetListFailed = false;
        /// <summary>
        /// Returns false if any file named in the bundle's saved assetList is missing. With no
        /// saved list there is nothing to check, so it returns true and leaves localList empty, and
        /// every server file then counts as new.
        /// </summary>
        private bool checkLocalFileComplete(string assetbundleDir)
        {
            localList = new Dictionary<string, string>();
            Dictionary<string, string> dataList = new Dictionary<string, string>();
            string listMD5 = BundleFileUtils.loadFile(assetbundleDir + "/assetList");
            bool complete = true;
            if (listMD5 == null)
                listMD5 = string.Empty;
            else
                loadDownloadList(listMD5, dataList);
            foreach (string var in dataList.Keys)
            {
                // Names are checked as written in the list, relative to the persistent data
                // folder.
                if (BundleFileUtils.checkFileExist(var))
                {
                    if (!localList.ContainsKey(var))
                    {
                        localList.Add(var, dataList[var]);
                    }
                }
                else
                {
                    complete = false;
                }
            }
            return complete;
        }

        /// <summary>
        /// Downloads the bundle's file list, a TextAsset named VersionMD5 inside an asset bundle,
        /// compares it with localList and deletes dropped files. It then handles the changes: with
        /// none it writes the list and MD5 at once, with more than 50 it uses zipped chunks, and
        /// otherwise it fetches files one by one.
        /// </summary>
        private IEnumerator downLoadAssetList(UpdatePrograss progress, string assetbundleDir, Action saveMD5)
        {
            string listUrl = URL + assetbundleDir + "/" + ASSETLISTFILE_PATH + "?t=" + versionStr;
            using (WWW www = new WWW(listUrl))
            {
                yield return www;
                if (www.error != null)
                {
                    Logger.Log("WWW download:" + www.error);
                    assetListFailed = true;
                    yield break;
                }
                UnityEngine.Object obj = www.assetBundle.LoadAsset(VERTION_LIST);
                TextAsset asset = obj as TextAsset;
                string MD5String = asset.text;

                Logger.Timer(3);

                Dictionary<string, string> latestFileMD5 = new Dictionary<string, string>();
                loadDownloadList(MD5String, latestFileMD5);

                Logger.Timer(4);

                List<string> fileToUpdate = new List<string>();
                List<string> fileToRemove = new List<string>();
                // Changed files land in both lists, so they are deleted here and downloaded again
                // below.
                checkDownloadList(latestFileMD5, localList, fileToUpdate, fileToRemove);
                Logger.Log("update file count:" + fileToUpdate.Count + ", remove file count:" + fileToRemove.Count);

                Logger.Timer(5);

                deleteUnuseFile(fileToRemove);

                Logger.Timer(6);

                int currentTotalToFinish = fileToUpdate.Count;
                Logger.Log("CountAssetList :" + currentTotalToFinish);
                Logger.Log("DownloadAssetList :" + MD5String);
                // Unload(true) also frees the TextAsset; its text has already been copied into
                // MD5String.
                www.assetBundle.Unload(true);

                UIManager.HideLoading();

                // With progress null and nothing to update, control falls to the last branch,
                // where downloadAssetBundle with an empty list still writes the list and MD5.
                if (progress != null && currentTotalToFinish == 0)
                {
                    BundleFileUtils.writeFile(assetbundleDir + "/" + BundleFileUtils.ASSETLIST_FILE, MD5String);
                    saveMD5();
                    progress("资源下载中。。。", 0, 0);
                }
				else if (currentTotalToFinish > 50)
				{
					// The chunk count comes from the server's "_count.txt" for this bundle; chunk
					// i is fetched from the bundle name plus "_i.zp".
					string dataurl = URL + assetbundleDir + ".zp";
					WWW www_count = new WWW (URL + assetbundleDir + "_count.txt?t=" + versionStr);
					yield return www_count;
					if (www_count.error != null)
					{
						Logger.Log("WWW download:" + www_count.error);
						assetListFailed = true;
						yield break;
					}
					// Convert.ToInt32 throws if the count text is not a whole number.
					int count = Convert.ToInt32(www_count.text);
					for (int i = 0; i < count; i++) {
						string url = dataurl.Replace (".zp", "_" + i + ".zp");
						using (WWW www1 = new WWW (url + "?t=" + versionStr)) {
							while (!www1.isDone && www1.error == null) {
								if(progress != null)
									progress ("资源下载中。。。", (int)(www1.progress * 99f / count + 100f * i / count), 100);
								yield return new WaitForSeconds (0.05f);
							}

							if (www1.error != null) {
								Logger.Log ("WWW download:" + www1.error + " filepath:" + dataurl);
								assetListFailed = true;
								yield break;
							}
							progress ("资源下载完毕，解压中。。。", (int)(100f * (i + 1) / count), 100);
							yield return new WaitForSeconds (0.05f);
							Logger.Log ("size :" + www1.size);
							// Each chunk is saved, unpacked under the bundle name plus "Zip/" and
							// deleted before the next one, so only one chunk sits on disk at a
							// time.
							BundleFileUtils.writeFileByByte (assetbundleDir + "_" + i + ".zp", www1.bytes);
							FirstGameManager.UnpackFileToDic(BundleFileUtils.GetFilePath (assetbundleDir + "_" + i + ".zp"), BundleFileUtils.GetFilePath (assetbundleDir + "Zip/" + assetbundleDir), false,false);
							BundleFileUtils.deleteFile (assetbundleDir + "_" + i + ".zp");
						}
					}

					string localPath = BundleFileUtils.GetFilePath(assetbundleDir + "Zip/");

					Logger.Timer(7);
					// With islocal true, downloadAssetBundle copies the unpacked files from
					// localPath instead of downloading them.
					yield return StartCoroutine(downloadAssetBundle(true, localPath, assetbundleDir, fileToUpdate, currentTotalToFinish, progress, MD5String, saveMD5));

					Logger.Timer(8);
					// DeleteAllFiles removes the unpacked files, but the folders themselves
					// remain.
					BundleFileUtils.DeleteAllFiles(new DirectoryInfo (BundleFileUtils.GetFilePath (assetbundleDir + "Zip")));
					Logger.Timer(9);
				}
				else
				{
						Logger.Timer(10);
						// Each listed file is fetched from URL plus its name and stored under that
						// name.
						yield return StartCoroutine(downloadAssetBundle(false, URL, assetbundleDir, fileToUpdate, currentTotalToFinish, progress, MD5String, saveMD5));
					
						Logger.Timer(11);
                }
            }
        }

        /// <summary>
        /// Deletes each named file; names with no file on disk are skipped by deleteFile.
        /// </summary>
        private void deleteUnuseFile(List<string> removelist)
        {
            foreach (string var in removelist)
            {
                BundleFileUtils.deleteFile(var);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="platestFileMD5">最新的版本的文件名和纹理的MD5</param>
        /// <param name="local">本地保存的文件名和MD5</param>
        /// <param name="fileToUpdate">需要更新的文件名</param>
        /// <param name="fileToRemove">需要移除的文件名</param>
        private void checkDownloadList(Dictionary<string, string> platestFileMD5, Dictionary<string, string> locallist, List<string> fileToUpdate, List<string> fileToRemove)
        {
            // Every local file starts marked for removal and is unmarked when the server lists it
            // with the same MD5. Example: local {a:1, b:2, c:3} and server {a:1, b:9, d:4} give
            // update [b, d] and remove [b, c].
            foreach (string var in locallist.Keys)
            {
                fileToRemove.Add(var);
            }
            foreach (string var in platestFileMD5.Keys)
            {
                if (!locallist.ContainsKey(var) || (locallist.ContainsKey(var) && !locallist[var].Equals(platestFileMD5[var])))
                {
                    fileToUpdate.Add(var);
                }
                else
                {
                    fileToRemove.Remove(var);
                }
            }
        }

        /// <summary>
        /// Reads Files/File nodes into FileName to MD5 pairs; Dictionary.Add throws on a repeated
        /// FileName.
        /// </summary>
        private void loadDownloadList(string txt, Dictionary<string, string> dataList)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(txt);
            XmlNodeList fileList = xmlDoc.SelectSingleNode(ROOT).SelectNodes(FILE);
            foreach (XmlNode node in fileList)
            {
                string fileName = node.Attributes[ATTR_FILENAME].Value;
                string MD5 = node.Attributes[ATTR_MD5].Value;
                dataList.Add(fileName, MD5);
            }
            xmlDoc = null;
        }

        /// <summary>
        /// Copies (islocal) or downloads each file in datalist, then writes the list file and MD5
        /// as the last steps. A failed download sets assetListFailed and exits before them, so the
        /// stored MD5 stays old.
        /// </summary>
        private IEnumerator downloadAssetBundle(bool islocal,string _baseUrl, string assetbundleDir, List<string> datalist, int currentTotalToFinish, UpdatePrograss progress, string MD5String, Action saveMD5)
        {
            int currentFinished = 0;
            float currentPercent = 0f;
            for (int i = 0; i < datalist.Count; i++)
            {
                string data = datalist[i];
                string dataurl = _baseUrl + data;
                if (islocal)
                {
                    // Progress is counted against twice the total, so this loop alone fills at
                    // most half the bar.
                    progress("资源处理中。。。", currentFinished, currentTotalToFinish * 2);
                    Logger.Log("path:" + dataurl + " PrograssUpdateMD5:" + currentPercent);
                    // Unpacked files are stored with an "_uncompressed" suffix, unlike downloaded
                    // ones, which keep their listed name.
                    string path = BundleFileUtils.GetFilePath(data + "_uncompressed");
                    // File.Copy throws when the target exists, so an old copy is deleted first.
                    if (File.Exists(path))
                        File.Delete(path);
                    File.Copy(dataurl, path);
                    currentFinished++;
                    yield return null;
                }
                else
                {
                    dataurl = dataurl + "?t=" + versionStr;
                    using (WWW www = new WWW(dataurl))
                    {
                        yield return www;
                        if (www.error != null)
                        {
                            Logger.Log("WWW download:" + www.error + " filepath:" + dataurl);
                            assetListFailed = true;
                            yield break;
                        }
                        // Read after the request has finished and used only in the log line.
                        currentPercent = www.progress;
                        progress("资源下载中。。。", currentFinished, currentTotalToFinish * 2);
                        Logger.Log("path:" + dataurl + " size :" + www.size + " PrograssUpdateMD5:" + currentPercent);
                        BundleFileUtils.writeFileByByte(data, www.bytes);
                        currentFinished++;
                    }
                }
            }

            Logger.Timer(14);
            //请求完所有文件后保存MD5值

            BundleFileUtils.writeFile(assetbundleDir + "/" + BundleFileUtils.ASSETLIST_FILE, MD5String);
            Logger.Timer(15);
            // saveMD5 runs after the list file is written, so here a stored MD5 follows a complete
            // list.
            saveMD5();

            Logger.Timer(16);
        }
    }

}
