/*
 * Edits a text file in place by string markers. Each call reads the whole file, changes the text
 * in memory and writes it back. If the marker is absent, the call logs an error and leaves the
 * file unchanged.
 */
using System;
using System.IO;
using UnityEngine;

namespace UnityEditor.XCodeEditor
{
	public class XClass : IDisposable
	{
		private string filePath;

        public XClass(string fPath)
        {
            filePath = fPath;
            // A missing file is only logged here, and later calls then throw from StreamReader.
            if (!File.Exists(filePath))
            {
                Debug.LogError(filePath + "路径下文件不存在");
            }
        }

        public void WriteBelow(string below, string text)
        {
            StreamReader sr = new StreamReader(filePath);
            string fileText = sr.ReadToEnd();
            sr.Close();

            //find
            int pos = fileText.IndexOf(below);
            if (pos == -1)
            {
                Debug.LogError(filePath + "中没有找到标致" + below);
                return;
            }

            // Searches backward from the index just past the marker. In "a\nMARK\nb" it finds
            // index 6 and gives "a\nMARK\ntext\n\nb". If the marker ends mid-line, it finds the
            // newline before it.
            int rowEndPos = fileText.LastIndexOf("\n", pos + below.Length);
            fileText = fileText.Substring(0, rowEndPos) + "\n" + text + "\n" + fileText.Substring(rowEndPos);

            StreamWriter sw = new StreamWriter(filePath);
            sw.Write(fileText);
            sw.Close();
        }


        public void Replace(string below, string newText)
        {
            StreamReader sr = new StreamReader(filePath);
            string fileText = sr.ReadToEnd();
            sr.Close();

            //find
            int pos = fileText.IndexOf(below);
            if (pos == -1)
            {
                Debug.LogError(filePath + "中没有找到标致" + below);
                return;
            }

            // Every occurrence is replaced. The IndexOf check above only decides whether anything
            // is written.
            fileText = fileText.Replace(below, newText);

            StreamWriter sw = new StreamWriter(filePath);
            sw.Write(fileText);
            sw.Close();
        }

		public void Dispose()
		{
		}
	}
}
