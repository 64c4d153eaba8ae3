/*
 * Lists start options; OnStart is 0, the default, and None is 3.
 */
namespace CinemaDirector
{
    public enum StartMethod
    {
        OnStart,
        OnTrigger,
        OnTriggerStayAndButtonDown,
        None
    }
}
