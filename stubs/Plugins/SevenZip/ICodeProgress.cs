// Stand-in for the LZMA SDK's progress callback (SevenZip.ICodeProgress).
namespace SevenZip
{
    public interface ICodeProgress
    {
        /// <summary>Told the bytes read and written so far, after each block.</summary>
        void SetProgress(long inSize, long outSize);
    }
}
