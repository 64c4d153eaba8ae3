namespace Destiny.Framework
{
    /// <summary>
    /// Sessions of the messages the client makes for itself: they answer no request.
    /// </summary>
    public static class ClientType
    {
        public const int Logic = 0;
    }
}
