
namespace Destiny.Game
{
    /// <summary>
    /// Whether a check passed, and the message to show when it did not.
    /// </summary>
    public class ValidateResult
    {
    }
}
