/*
 * T must implement IProgress; ProgressType is read-only, the list settable.
 */
namespace Destiny.Game
{
    public interface IProgressUser<T> where T: IProgress
    {
        ProgressType ProgressType { get; }

        System.Collections.Generic.List<T> ProgressList { get; set; }
    }
}
