// Stand-in for the LZMA SDK's binary range decoder (SevenZip.Compression.RangeCoder.Decoder and BitDecoder),
// the pieces src/SevenZip/Compression/RangeCoder/BitTreeDecoder.cs calls.
using System.IO;

namespace SevenZip.Compression.RangeCoder
{
    class Decoder
    {
        public const uint TopValue = 1 << 24;
        public uint Range;
        public uint Code;
        public Stream Stream;

        /// <summary>Starts decoding a range-coded stream: its first five bytes are the initial code.</summary>
        public void Init(Stream stream)
        {
            Stream = stream;
            Code = 0;
            Range = 0xFFFFFFFF;
            for (int i = 0; i < 5; i++)
                Code = (Code << 8) | (byte)Stream.ReadByte();
        }
    }

    /// <summary>One adaptive bit model: the probability of a 0, in 11-bit fixed point.</summary>
    struct BitDecoder
    {
        const int NumBitModelTotalBits = 11;
        const uint BitModelTotal = 1 << NumBitModelTotalBits;
        const int NumMoveBits = 5;
        uint Probability;

        public void Init()
        {
            Probability = BitModelTotal >> 1;
        }

        public uint Decode(Decoder rangeDecoder)
        {
            uint bound = (rangeDecoder.Range >> NumBitModelTotalBits) * Probability;
            uint bit;
            if (rangeDecoder.Code < bound)
            {
                rangeDecoder.Range = bound;
                Probability += (BitModelTotal - Probability) >> NumMoveBits;
                bit = 0;
            }
            else
            {
                rangeDecoder.Range -= bound;
                rangeDecoder.Code -= bound;
                Probability -= Probability >> NumMoveBits;
                bit = 1;
            }
            if (rangeDecoder.Range < Decoder.TopValue)
            {
                rangeDecoder.Code = (rangeDecoder.Code << 8) | (byte)rangeDecoder.Stream.ReadByte();
                rangeDecoder.Range <<= 8;
            }
            return bit;
        }
    }
}
