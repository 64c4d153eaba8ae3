// Stand-in for the LZMA SDK's decoder (SevenZip.Compression.LZMA.Decoder), handing on to SharpCompress's
// LzmaStream. The caller reads the .lzma layout: 5 property bytes, the 8-byte length, then the raw stream.
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
    public class Decoder
    {
        byte[] properties;

        public void SetDecoderProperties(byte[] properties)
        {
            if (properties.Length < 5)
                throw new InvalidParamException();
            this.properties = properties;
        }

        /// <summary>Writes outSize decoded bytes to outStream. As in the SDK, inSize is not a limit: the stream
        /// ends where outSize bytes have come out.</summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            byte[] buffer = new byte[1 << 16];
            long done = 0;
            using (LzmaStream decoder = new LzmaStream(properties, inStream, -1, outSize))
            {
                int read;
                while ((read = decoder.Read(buffer, 0, buffer.Length)) > 0)
                {
                    outStream.Write(buffer, 0, read);
                    done += read;
                    if (progress != null)
                        progress.SetProgress(inStream.CanSeek ? inStream.Position : -1, done);
                }
            }
            if (done < outSize)
                throw new DataErrorException();
        }
    }
}
