// Stand-in for the LZMA SDK's encoder (SevenZip.Compression.LZMA.Encoder), handing on to SharpCompress's
// LzmaStream. The caller writes the .lzma layout: 5 property bytes, the 8-byte length, then the raw stream.
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
    public class Encoder
    {
        // No end marker: the .lzma header carries the length.
        readonly LzmaEncoderProperties properties = new LzmaEncoderProperties(false);

        public void WriteCoderProperties(Stream outStream)
        {
            using (LzmaStream encoder = new LzmaStream(properties, false, Stream.Null))
                outStream.Write(encoder.Properties, 0, encoder.Properties.Length);
        }

        /// <summary>Compresses inSize bytes of inStream (all of it when negative) into outStream.</summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            long outStart = outStream.CanSeek ? outStream.Position : 0;
            long remaining = inSize < 0 ? long.MaxValue : inSize;
            long done = 0;
            byte[] buffer = new byte[1 << 16];
            using (LzmaStream encoder = new LzmaStream(properties, false, outStream))
            {
                int read;
                while (remaining > 0 && (read = inStream.Read(buffer, 0, (int)System.Math.Min(buffer.Length, remaining))) > 0)
                {
                    encoder.Write(buffer, 0, read);
                    remaining -= read;
                    done += read;
                    if (progress != null)
                        progress.SetProgress(done, outStream.CanSeek ? outStream.Position - outStart : -1);
                }
            }
        }
    }
}
