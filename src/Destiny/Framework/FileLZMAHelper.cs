/*
 * Compresses and decompresses whole files with the LZMA SDK in a fixed layout: the encoder's 5
 * property bytes, the uncompressed length as 8 bytes from BitConverter, then the compressed data.
 * DecompressFileLZMA reads these fields back in exactly that order, so both methods must change
 * together.
 */
using System;
using System.IO;
using SevenZip;
using SevenZip.Compression.LZMA;
namespace Destiny.Framework
{

    /// <summary>
    /// 用7zip进行lzma压缩
    /// </summary>
    public class FileLZMAHelper
    {
        public FileLZMAHelper()
        {
        }

        //压缩文件
        public static void CompressFileLZMA(string inFile, string outFile,ICodeProgress progress = null)
        {
            Encoder coder = new Encoder();
            FileStream input = new FileStream(inFile, FileMode.Open);
            // FileMode.Create overwrites an existing output file.
            FileStream output = new FileStream(outFile, FileMode.Create);

            // Write the encoder properties
            coder.WriteCoderProperties(output);
           
            // Write the decompressed file size.
            output.Write(BitConverter.GetBytes(input.Length), 0, 8);
            // Encode the file.
            coder.Code(input, output, input.Length, -1, progress);
            output.Flush();
            output.Close();
            input.Close();
        }
        //解压文件
        public static void DecompressFileLZMA(string inFile, string outFile,ICodeProgress progress=null)
        {
            SevenZip.Compression.LZMA.Decoder coder = new SevenZip.Compression.LZMA.Decoder();
            FileStream input = File.OpenRead(inFile);
            FileStream output = new FileStream(outFile, FileMode.Create);

            // Read the decoder properties
            byte[] properties = new byte[5];
            input.Read(properties, 0, 5);

            // Read in the decompress file size.
            byte[] fileLengthBytes = new byte[8];
            input.Read(fileLengthBytes, 0, 8);
            // The length is read in machine byte order, matching how CompressFileLZMA wrote it,
            // and tells the decoder how many bytes to produce.
            long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);

            // Decompress the file.
            coder.SetDecoderProperties(properties);
            coder.Code(input, output, input.Length, fileLength, progress);
            output.Flush();
            output.Close();
            input.Close();
        }


    }
}
