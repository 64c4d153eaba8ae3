/*
 * File-system helpers for creating the directories a path needs, reading embedded resources, and
 * recursive deletion. DeleteAllFiles and DeleteAllFilesByExtensions walk FileSystemInfo trees and
 * recurse into subdirectories. DeleteDirectory works on string paths and clears file attributes
 * first. Only DeleteAllFiles and DeleteDirectory remove directories themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Destiny.Framework
{
   public static class IOHelper
    {
        /// <summary>
        /// 按 / 路径分割  确认路径
        /// </summary>
        /// <param name="dataPath"></param>
        public static void ValidatePath(string dataPath)
        {
            ValidatePath(dataPath, '/');
        }

        /// <summary>
        /// 指定路径分割  确认路径
        /// </summary>
        /// <param name="dataPath"></param>
        /// <param name="splitor"></param>
        public static void ValidatePath(string dataPath, char splitor)
        {
            // Any exception while creating a directory is caught and ignored, so the caller gets
            // no signal when creation fails.
            try
            {
                // Backslashes become '/' before splitting, and splitor is used only to rebuild the
                // path.
                dataPath = dataPath.Replace('\\', '/');
                String[] dirs = dataPath.Split('/');
                dataPath = string.Empty ;
                // The last segment is taken as a file name and skipped, so "a/b/c.txt" creates a/
                // and a/b/, and "a/b/" creates both too because its last segment is empty.
                for (int i = 0; i < dirs.Length - 1; i++)
                {
                    dataPath += dirs[i] + splitor;
                    if (!Directory.Exists(dataPath))
                    {
                        Directory.CreateDirectory(dataPath);
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// 分配流，帮助加载嵌入资源
        /// </summary>
        /// <param name="assembly"></param>
        /// <param name="resourceName"></param>
        /// <returns></returns>
       public static byte[] GetResource(this Assembly assembly, string resourceName)
       {
           using (var stream = assembly.GetManifestResourceStream(resourceName))
           {
               // A missing resource name returns null instead of throwing.
               if (stream == null)
               {
                   return null;
               }
               var buffer = new byte[stream.Length];
               // Convert.ToInt32 throws OverflowException for a resource larger than int.MaxValue
               // bytes.
               stream.Read(buffer, 0, Convert.ToInt32(stream.Length));
               return buffer;
           }
       }

       /// <summary>
       /// 删除文件夹
       /// </summary>
       /// <param name="info"></param>
       public static void DeleteAllFiles(FileSystemInfo info)
       {
           // A path that doesn't exist is a no-op; a plain file is deleted directly.
           if (!info.Exists)
               return;

           var m_dir = info as DirectoryInfo;
           if (m_dir == null)
           {
               info.Delete();
               return;
           }
           // Children are removed first, files directly and subdirectories by recursion, so the
           // final Delete sees an empty directory. Read-only attributes are left as they are,
           // unlike in DeleteDirectory.
           var m_fileSystemInfos = m_dir.GetFileSystemInfos();

           for (int i = 0; i < m_fileSystemInfos.Length; i++)
           {
               var m_file = m_fileSystemInfos[i] as FileInfo;

               if (m_file != null)
               {
                   m_file.Delete();//如果是文件,直接删除
               }               
               else
               {
                   DeleteAllFiles(m_fileSystemInfos[i]);//否则,递归调用
               }
           }
           info.Delete();
       }


        /// <summary>
        /// 删除文件夹及下面的所有文件
        /// </summary>
        /// <param name="target_dir"></param>
        public static void DeleteDirectory(string target_dir)
        {
            string[] files = Directory.GetFiles(target_dir);
            string[] dirs = Directory.GetDirectories(target_dir);

            foreach (string file in files)
            {
                // Resetting attributes to Normal clears read-only, which File.Delete would
                // otherwise refuse.
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }

            foreach (string dir in dirs)
            {
                DeleteDirectory(dir);
            }

            // A non-recursive delete is enough because all files and subdirectories are already
            // gone; a missing target_dir throws earlier from GetFiles.
            Directory.Delete(target_dir, false);
        }

        /// <summary>
        /// 删除某个后缀名文件
        /// </summary>
        /// <param name="info"></param>
        /// <param name="extenstions"></param>
        public static void DeleteAllFilesByExtensions(FileSystemInfo info,List<string> extenstions)
        {
            if (!info.Exists)
                return;
            var m_dir = info as DirectoryInfo;

            if (m_dir == null)
            {
                // Extension includes the leading dot and List.Contains compares case-sensitively,
                // so entries must look like ".txt", and ".TXT" counts as a different entry.
                if (extenstions.Contains(info.Extension))
                {
                    info.Delete();
                }
                return;//如果是文件,直接删除
            }
            var m_fileSystemInfos = m_dir.GetFileSystemInfos();

            // Only matching files are removed; directories are always kept, even when left empty.
            for (int i = 0; i < m_fileSystemInfos.Length; i++)
            {
                var m_file = m_fileSystemInfos[i] as FileInfo;

                if (m_file != null)
                {
                    if (extenstions.Contains(m_file.Extension))
                    {
                        m_file.Delete();//如果是文件,直接删除
                    }
                }

                else
                {
                    DeleteAllFilesByExtensions(m_fileSystemInfos[i], extenstions);//否则,递归调用
                }
            }
        }  
    }
}
