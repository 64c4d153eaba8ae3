/*
 * GZip helpers built on SharpZipLib for byte arrays and whole files. Compression writes everything
 * into a GZipOutputStream over a MemoryStream and takes the bytes after closing it. Decompression
 * reads a GZipInputStream in 4096-byte chunks until Read returns 0. The file methods hold whole
 * files in memory and overwrite the output.
 */
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
namespace Destiny.Framework
{
    /// <summary>
    /// 文件压缩类
    /// </summary>
    public class FileZipHelper
    {
        public FileZipHelper()
        {
        }
        /// <summary>
        /// 压缩字节数组
        /// </summary>
        /// <param name="inbytes"></param>
        /// <returns></returns>
        public static byte[] CompressBytes(byte[] inbytes)
        {
            MemoryStream stream = new MemoryStream();
            GZipOutputStream zOutstream = new GZipOutputStream(stream);
            zOutstream.Write(inbytes, 0, inbytes.Length);
            // Closing writes the gzip trailer. MemoryStream.ToArray still works on the closed
            // stream, so the bytes must be taken after Close, not before.
            zOutstream.Close();
            return stream.ToArray() ;
        }

        public static byte[] DecompressBytes(byte[] inbytes)
        {
          GZipInputStream zInstream = new GZipInputStream(new MemoryStream(inbytes)); 
          MemoryStream stream = new MemoryStream();
          int count = 0;
          byte[] data = new byte[4096];
          // Read returning 0 marks the end of the decompressed data, and each chunk is copied by
          // its actual count.
          while ((count = zInstream.Read(data, 0, data.Length)) != 0)
          {
              stream.Write(data, 0, count);
          }
          return stream.ToArray();
        }
        /// <summary>
        /// 压缩文件
        /// </summary>
        /// <param name="inFile"></param>
        /// <param name="outFile"></param>
        public static void CompressFile(string inFile, string outFile)
        {
            MemoryStream stream = new MemoryStream();
            GZipOutputStream zOutstream = new GZipOutputStream(stream);
            //读取文件
            byte[] data = File.ReadAllBytes(inFile);
            zOutstream.Write(data, 0, data.Length);
            zOutstream.Close();

            byte[] bytes = stream.ToArray();
            File.WriteAllBytes(outFile, bytes);
        }
        /// <summary>
        /// 解压文件
        /// </summary>
        /// <param name="inFile"></param>
        /// <param name="outPath"></param>
        public static  void DecompressFile(string inFile, string outPath)
        {
            // outPath is the path of the single output file, not a directory.
            byte[] inbytes = File.ReadAllBytes(inFile);
            GZipInputStream zInstream = new GZipInputStream(new MemoryStream(inbytes)); 
            MemoryStream stream = new MemoryStream();
            int count = 0;
            byte[] data = new byte[4096];
            while ((count = zInstream.Read(data, 0, data.Length)) != 0)
            {
                stream.Write(data, 0, count);
            }
            byte[] outData = stream.ToArray();

            File.WriteAllBytes(outPath, outData);
        }
    }
}
