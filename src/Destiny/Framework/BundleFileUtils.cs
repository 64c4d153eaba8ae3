/*
 * Reads, writes and deletes files under Application.persistentDataPath for the bundle manager.
 * Every per-file helper resolves its path through GetFilePath, which rejects paths that leave that
 * folder. The text helpers are paired, so content written by writeFile reads back from loadFile
 * without its trailing newline.
 */
using System;
using System.IO;
using UnityEngine;

namespace Destiny.Framework
{
	public class BundleFileUtils
	{

		/// <summary>
		/// Names of the stored MD5 file and of the per-bundle file list, relative to the persistent
		/// data folder.
		/// </summary>
		public const string UPDATEMD5_FILE = "updateMD5";
		public const string ASSETLIST_FILE = "assetList";

		public const string FILE_SEPERATOR = "/";

		/// <summary>
		/// 保存文件
		/// </summary>
		/// <param name="path"></param>
		/// <param name="content"></param>
		public static void writeFile(string path, string content)
		{
            // CreateText creates the file or truncates an existing one, so the content is
            // replaced, not appended.
            FileInfo fileInfo = new FileInfo(GetFilePath(path));
			StreamWriter sw;
			if (!fileInfo.Exists)
			{
				sw = fileInfo.CreateText();
			}
			else
			{
				sw = fileInfo.CreateText();
			}
			// WriteLine adds a line break that loadFile drops again, so an MD5 string compares
			// equal after a round trip.
			sw.WriteLine(content);
			sw.Close();
			sw.Dispose();
		}

		/// <summary>
		/// 读取文件
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static string loadFile(string path)
		{
			StreamReader sr = null;
			try
			{
                // GetFilePath is called inside the try, so a path outside the data folder also
                // yields null instead of an exception.
                sr = File.OpenText(GetFilePath(path));
			}
			catch (Exception)
			{
                //path与文件夹名字相同导致出错
				return null;
			}
			string line;
			string content = string.Empty;
			bool firstLine = true;
			// Lines are rejoined with "\n", so "\r\n" endings come back as "\n" and the final line
			// break is lost.
			while ((line = sr.ReadLine()) != null)
			{
				if (!firstLine)
					content += "\n";
				content += line;
				firstLine = false;
			}
			sr.Close();
			sr.Dispose();
			return content;
		}

		/// <summary>
		/// 保存文件
		/// </summary>
		/// <param name="path"></param>
		/// <param name="content"></param>
		public static void writeFileByByte(string path, byte[] bytes)
		{
            File.WriteAllBytes(GetFilePath(path), bytes);
		}

		/// <summary>
		/// 读取文件
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static byte[] loadFileByByte(string path)
		{
			byte[] fs = null;
			try
			{
				// Any read failure, including a rejected path, returns null.
				fs = File.ReadAllBytes(GetFilePath(path));
			}
			catch (Exception)
			{
				return null;
			}
			return fs;
		}

		/// <summary>
		/// Joins the path to persistentDataPath and checks the fully resolved result: "sub/../x"
		/// passes, while "../x" resolves outside the folder and throws ArgumentException.
		/// </summary>
		public static string GetFilePath(string path)
		{
            string fullPath = Application.persistentDataPath + FILE_SEPERATOR + path;
            string basePath = Path.GetFullPath(Application.persistentDataPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string resolved = Path.GetFullPath(fullPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            if (resolved != basePath && !resolved.StartsWith(basePath + Path.DirectorySeparatorChar, StringComparison.Ordinal))
            {
                throw new ArgumentException("Path is outside the data folder: " + path);
            }
            return fullPath;
		}

		public static void CreateDir(string path)
		{
			try
			{
                string fullPath = GetFilePath(path);
                if (!Directory.Exists(fullPath))
				{
                    // A file with the directory's name is removed first so the folder can be
                    // created; any error is only logged.
                    if (File.Exists(fullPath))
					{
                        File.Delete(fullPath);
					}
					Directory.CreateDirectory(fullPath);
				}
			}
			catch (Exception e)
			{
				Logger.Log(e.ToString());
			}
		}

		public static bool checkFileExist(string path)
		{
            // Throws ArgumentException for paths outside the data folder, since the check is not
            // caught here.
            return File.Exists(GetFilePath(path));
		}

		public static void deleteFile(string path)
		{
			if (checkFileExist(path))
            File.Delete(GetFilePath(path));
		}

		/// <summary>
		/// Deletes files whose names end with the given suffix anywhere below the data folder, or
		/// every file when suffix is null; directories stay.
		/// </summary>
		public static void DeleteAllAssetbundle(string suffix)
		{
            DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath); 
			if (!dir.Exists)
				return;
			foreach (FileInfo file in dir.GetFiles("*", SearchOption.AllDirectories))
			{
				if (suffix == null || file.Name.EndsWith(suffix, StringComparison.Ordinal))
					file.Delete();
			}
		}

		/// <summary>
		/// Deletes files recursively under a directory but leaves the directories; a plain file
		/// passed in is deleted itself.
		/// </summary>
		public static void DeleteAllFiles(FileSystemInfo info)
		{
			if (!info.Exists)
				return;
			DirectoryInfo dir = info as DirectoryInfo;
			if (dir == null)
			{
				//不是目录
				info.Delete();
				return;
			}
			FileSystemInfo[] files = dir.GetFileSystemInfos();
			for (int i = 0; i < files.Length; i++)
			{
				FileInfo file = files[i] as FileInfo;
				//是文件  
				if (file != null)
					file.Delete();
				else
					BundleFileUtils.DeleteAllFiles(files[i]);
			}
		}
	}
}
