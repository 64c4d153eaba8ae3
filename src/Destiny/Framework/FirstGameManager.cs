/*
 * Unpacks bundled resources on first run and provides helpers for packing and unpacking folders.
 * UnpackPackage reads a file list from streaming assets and copies each listed archive into the
 * persistent data path. It expands each archive into a folder through UnpackFileToDic and deletes
 * the archive, then copies the bundle list and the platform manifest beside them while updating a
 * progress bar. PackDic2File and UnpackFileToDic share one naming rule, name.zp or name_0.zp,
 * name_1.zp and so on, so split archives written by one are found by the other. The static fields
 * hold state that the coroutine and its helpers share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;
using UnityEngine;


namespace Destiny.Framework
{
    public class FirstGameManager : MonoBehaviour
    {
        private FirstGameManager() { }

        /// <summary>
        /// Set by Awake, or found in the scene on the first getInstance call if Awake has not run
        /// yet; stays null when no such component exists.
        /// </summary>
        private static FirstGameManager manager;

        private static string platform = "Android";

        /// <summary>
        /// Copied from Application.persistentDataPath at the start of UnpackPackage;
        /// DealWithAndroidFile reads this field, so it must be set before that helper runs.
        /// </summary>
        private static string persistentDataPath;

        /// <summary>
        /// Reset to 0 by UnpackPackage; DealWithAndroidFile decrements it and the copy loop
        /// increments it after each file, and the polling loop runs while it is above zero.
        /// </summary>
        private static int finishedThreadCount;

        public static FirstGameManager getInstance()
        {
            if (manager == null)
            {
                manager = FindObjectOfType<FirstGameManager>();
            }

            return manager;
        }

        void Awake()
        {
            manager = this;
        }

        /// <summary>
        /// Deletes every file and then every subfolder, recursively, directly under the persistent
        /// data path; each failure is logged and the rest continue, and the single yield at the end
        /// means all the work happens on the first step of the coroutine.
        /// </summary>
        public static IEnumerator DeletePersistentData()
        {
            try
            {
                DirectoryInfo persistPath = new DirectoryInfo(Application.persistentDataPath);

                Debug.Log(persistPath);

                FileInfo[] infos = persistPath.GetFiles();

                foreach (FileInfo info in infos)
                {
                    Debug.Log("delete file:" + info.FullName);
                    try
                    {
                        info.Delete();
                    }
                    catch (Exception ex1)
                    {
                        Debug.Log(ex1);
                    }
                }

                DirectoryInfo[] dirs = persistPath.GetDirectories();
                foreach (DirectoryInfo d in dirs)
                {
                    try
                    {
                        d.Delete(true);
                    }
                    catch (Exception ex1)
                    {
                        Debug.Log(ex1);
                    }

                }
            }
            catch (Exception ex)
            {
                Debug.Log(ex);
            }

            yield return null;
        }

        /// <summary>
        /// Expects CopyList.xml to hold a Root element with File children whose src attribute is a
        /// path relative to streaming assets, reused as the path under the persistent data path. If
        /// that list cannot be read the coroutine stops before any UI appears.
        /// </summary>
        public static IEnumerator UnpackPackage()
        {
            Logger.Log("unpack start!");
            persistentDataPath = Application.persistentDataPath;
            finishedThreadCount = 0;
            yield return new WaitForEndOfFrame();

            string configFilePath = Application.streamingAssetsPath + "/CopyList.xml";

            WWW www = new WWW(configFilePath);

            yield return www;

            if (www.error != null)
            {
                Logger.Log(www.error);
                yield break;
            }

            UpdateProgressBar progress = ((GameObject)Instantiate(Resources.Load("UI/Components/Map/UpdateProgressBar"))).GetComponent<UpdateProgressBar>();

            Notify.Show(progress, true);

            progress.lblProgress.text = "（0/0）";
            progress.lblState.text = "解压资源中(不消耗任何流量)。。。";
            progress.slider.value = 0;

            Logger.Log("unpack start!1");

            XmlDocument doc = new XmlDocument();

            doc.LoadXml(www.text);
            XmlNodeList list = doc.SelectSingleNode("Root").SelectNodes("File");

            List<string> fileList = new List<string>();

            foreach (XmlNode node in list)
            {
                fileList.Add(node.Attributes["src"].Value);
            }

            Logger.Log("unpack start!2");

            int index = 0;
            foreach (var fileName in fileList)
            {
                string path = fileName;

                www = new WWW(Application.streamingAssetsPath + "/" + path);
                yield return www;

                if (www.error != null)
                {
                    Logger.Log(www.error);
                }

                try
                {
                    // Creates any missing folders for the target, but only at or below the
                    // persistent data path.
                    ValidatePath(Application.persistentDataPath + "/" + path, '/', Application.persistentDataPath);
                    File.WriteAllBytes(Application.persistentDataPath + "/" + path, www.bytes);
                }
                catch (Exception ex1)
                {
                    Logger.Log(ex1.ToString());
                }

                DealWithAndroidFile(path);

                finishedThreadCount++;

                index++;

                // index * 20 * 5.0 / count is index/count as a percent: 3 of 12 files gives 25%,
                // and the slider gets the same ratio, 0.25.
                progress.lblProgress.text = Math.Round(index * 20 * 5.0f / fileList.Count) + "%";
                progress.slider.value = index * 0.2f * 5 / fileList.Count;
            }

            Logger.Log("unpack start!3");

            while (finishedThreadCount > 0)
            {
                yield return new WaitForSeconds(1);

                // Maps the counter onto 20 to 100 percent: with 10 files and 5 still counted, 20 +
                // 5 * 80 / 10 gives 60%.
                progress.lblProgress.text = Math.Round(20 + ((fileList.Count - finishedThreadCount) * 80) / (float)fileList.Count) + "%";
                progress.slider.value = 0.2f + (fileList.Count - finishedThreadCount) * 0.8f / fileList.Count;
            }
            Logger.Log("unpack start!4");

            string packageFilePath = Application.streamingAssetsPath + "/" + platform + "/";
            string outputFilePath = Application.persistentDataPath + "/";

            List<FileInfo> listFiles = new List<FileInfo>();

            string bundleListXmlPath = packageFilePath + "BundleList.xml";

            // The file name carries Application.version, and any earlier copy for this version is
            // removed before it is written again.
            if (File.Exists(outputFilePath + "BundleList_" + Application.version))
            {
                File.Delete(outputFilePath + "BundleList_" + Application.version);
            }

            www = new WWW(bundleListXmlPath);
            yield return www;
            if (www.error != null)
            {
                Logger.Log(www.error);
            }

            File.WriteAllText(outputFilePath + "BundleList_" + Application.version, www.text);

            // The bundle named after the platform, inside the platform folder, is saved as
            // AssetBundleManifest; on a failed read the existing file is left in place.
            string path1 = packageFilePath + platform;
            using (WWW www1 = new WWW(path1))
            {
                yield return www1;

                if (www1.error != null)
                {
                    Logger.Log(www1.error);
                }
                else
                {
                    if (File.Exists(outputFilePath + "AssetBundleManifest"))
                    {
                        File.Delete(outputFilePath + "AssetBundleManifest");
                    }

                    File.WriteAllBytes(outputFilePath + "AssetBundleManifest", www1.bytes);
                }
            }
            Logger.Log("unpack start!5");

            path1 = packageFilePath + platform + ".manifest";
            using (WWW www1 = new WWW(path1))
            {
                yield return www1;

                if (www1.error != null)
                {
                    Logger.Log(www1.error);
                }
                else
                {
                    if (File.Exists(outputFilePath + "AssetBundleManifest.manifest"))
                    {
                        File.Delete(outputFilePath + "AssetBundleManifest.manifest");
                    }

                    File.WriteAllText(outputFilePath + "AssetBundleManifest.manifest", www1.text);
                }
            }

            Notify.Close(null);

            yield return null;
        }

        /// <summary>
        /// The target folder comes from the archive path with the platform folder and .zp removed
        /// (Android/ui.zp becomes ui), then element 0 of StringHelper.SplitTrim on an underscore.
        /// The archive is LZMA-decompressed in place, extracted without splitting and deleted;
        /// errors are logged and the counter is decremented either way.
        /// </summary>
        private static void DealWithAndroidFile(object fileName)
        {
            string str = (string)fileName;

            try
            {

                UnpackFileToDic(persistentDataPath + "/" + str, persistentDataPath + "/" + StringHelper.SplitTrim(str.Replace(platform + "/", string.Empty).Replace(".zp", string.Empty), "_")[0], true, false);

                File.Delete(persistentDataPath + "/" + str);
            }
            catch (Exception ex1)
            {
                Logger.Log(ex1.ToString());
            }

            finishedThreadCount--;
        }

        /// <summary>
        /// Creates each missing folder on the way to the file in dataPath, skipping the last
        /// segment (the file name) and any prefix that does not yet contain startedPath.
        /// Backslashes become slashes before splitting, and splitor joins the rebuilt prefix.
        /// Example: /p/files/a/b.zp with startedPath /p/files builds /, /p/, /p/files/ and
        /// /p/files/a/, and only the last two are created if missing. All exceptions are swallowed.
        /// </summary>
        public static void ValidatePath(string dataPath, char splitor, string startedPath)
        {
            try
            {
                dataPath = dataPath.Replace('\\', '/');

                string[] contents = dataPath.Split('/');

                dataPath = string.Empty;
                for (int i = 0; i < contents.Length - 1; i++)
                {
                    dataPath += contents[i] + splitor;

                    if (!dataPath.Contains(startedPath))
                    {
                        continue;
                    }

                    if (!Directory.Exists(dataPath))
                    {
                        Directory.CreateDirectory(dataPath);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 将文件夹到处为.zip格式
        /// </summary>
        /// <param name="dirPath">文件夹路径</param>
        public static int PackDic2File(string dirPath, bool useLZMA = false, bool useSeprate = false, bool deleteOriginalFile = true)
        {
            // The archive is named after the folder with .zp appended; with useSeprate a counter
            // is inserted, so maps gives maps_0.zp, maps_1.zp. Files come from ListFiles, and each
            // entry is stored uncompressed under its bare file name. Returns the number of
            // archives started: 0 for an empty or missing folder, or the count so far if an
            // exception is logged.
            string zipPath = dirPath + ".zp";
            string path = dirPath;    //压缩文件路径
            string persistentDataPath = Application.persistentDataPath;

            List<FileInfo> listFiles = new List<FileInfo>();

            int count = 0;

            ListFiles(new DirectoryInfo(path), listFiles);
            try
            {
                long size = 0;
                string zipPath1 = zipPath;
                bool startNew = true;
                //创建压缩包
                ZipStorer zip = null;
                foreach (var file in listFiles)
                {
                    if (startNew)
                    {
                        size = 0;

                        if (useSeprate)
                        {
                            zipPath1 = zipPath.Replace(".zp", "_" + count + ".zp");
                        }

                        count++;

                        startNew = false;
                        if (File.Exists(zipPath1))
                            File.Delete(zipPath1);

                        zip = ZipStorer.Create(zipPath1, string.Empty);
                        zip.EncodeUTF8 = true;
                    }


                    zip.AddFile(ZipStorer.Compression.Store, file.ToString(), file.Name, string.Empty);
                    size += file.Length;

                    // A split archive closes once its running total passes 10,000,000 bytes, after
                    // the file that crossed the limit, so one archive can exceed that size; the
                    // next file starts a new numbered archive.
                    if (useSeprate && size > 10000000)
                    {
                        zip.Close();

                        // The LZMA output goes to a tmp file, which then replaces the archive
                        // under the same name.
                        if (useLZMA)
                        {
                            FileLZMAHelper.CompressFileLZMA(zipPath1, zipPath1 + "tmp");
                            File.Delete(zipPath1);
                            File.Move(zipPath1 + "tmp", zipPath1);
                        }

                        startNew = true;
                        zip = null;
                    }
                }

                // Closes the last open archive; it is null only when the list was empty or the
                // final file just closed a split archive.
                if (zip != null)
                {
                    zip.Close();

                    if (useLZMA)
                    {
                        FileLZMAHelper.CompressFileLZMA(zipPath1, zipPath1 + "tmp");
                        File.Delete(zipPath1);
                        File.Move(zipPath1 + "tmp", zipPath1);
                    }
                }

                // Originals are deleted only after every archive was written, and never if
                // anything above threw.
                if (deleteOriginalFile)
                {
                    foreach (var item in listFiles)
                    {
                        item.Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Log(ex);
            }

            return count;
        }

        /// <summary>
        /// When split, tries name_0.zp upward, stopping at the first missing part or after 100
        /// parts; otherwise unpacks fromFile alone.
        /// </summary>
        public static void UnpackFileToDic(string fromFile, string dirPath, bool useLZMA = false, bool useSeprate = false)
        {
            if (useSeprate)
            {
                for (int i = 0; i < 100; i++)
                {
                    string fromFile1 = fromFile.Replace(".zp", "_" + i + ".zp");

                    if (File.Exists(fromFile1))
                    {
                        UnpackFileToDicP(fromFile1, dirPath, useLZMA);
                    }
                    else
                    {
                        break;
                    }
                }
            }
            else
            {
                UnpackFileToDicP(fromFile, dirPath, useLZMA);
            }
        }

        /// <summary>
        /// With useLZMA the archive is first decompressed into a tmp file that replaces it, so the
        /// .zp left on disk is a plain zip. Each entry is extracted into dirPath under its bare
        /// file name, which flattens any folders inside the archive. Errors are logged together
        /// with the archive path.
        /// </summary>
        static void UnpackFileToDicP(string fromFile, string dirPath, bool useLZMA = false)
        {
            try
            {
                if (useLZMA)
                {
                    FileLZMAHelper.DecompressFileLZMA(fromFile, fromFile + "tmp");
                    File.Delete(fromFile);
                    File.Move(fromFile + "tmp", fromFile);
                }

                string zipPath = fromFile;
                string path = dirPath;
                ZipStorer archive = ZipStorer.Open(zipPath, FileAccess.Read);
                archive.EncodeUTF8 = true;
                List<ZipStorer.ZipFileEntry> dir = archive.ReadCentralDir();
                foreach (ZipStorer.ZipFileEntry entry in dir)
                {
                    string pathFile = Path.Combine(path, Path.GetFileName(entry.FilenameInZip));
                    bool resFile = archive.ExtractFile(entry, pathFile);
                }
                archive.Close();
            }
            catch (Exception e)
            {
                Debug.Log(fromFile);
                Debug.Log(e);
            }

        }

        /// <summary>
        /// Adds every file under info depth-first and skips .meta files; it adds nothing if info
        /// does not exist, and it only logs an error when info is a file rather than a folder.
        /// </summary>
        public static void ListFiles(FileSystemInfo info, List<FileInfo> listStr)
        {
            if (!info.Exists)
            {
                return;
            }
            DirectoryInfo dir = info as DirectoryInfo;
            //不是目录 
            if (dir == null)
            {
                Debug.LogError("不是目录");
                return;
            }

            FileSystemInfo[] files = dir.GetFileSystemInfos();
            for (int i = 0; i < files.Length; i++)
            {
                FileInfo file = files[i] as FileInfo;
                //是文件 
                if (file != null)
                {
                    if (file.Extension == ".meta")
                        continue;
                    listStr.Add(file);
                }
                else
                {
                    ListFiles(files[i], listStr);
                }

            }
        }
    }

}
