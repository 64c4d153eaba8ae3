namespace Destiny.Game
{
    /// <summary>
    /// Whether a check passed, and the message to show when it did not.
    /// </summary>
    public class ValidateResult
    {
        public bool IsSuccess = true;
        public string Message;

        /// <summary>
        /// Marks the check failed with the message, and returns this result.
        /// </summary>
        public ValidateResult SetErrror(string message)
        {
            IsSuccess = false;
            Message = message;
            return this;
        }
    }
}
