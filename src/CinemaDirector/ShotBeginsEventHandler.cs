/*
 * Handler signature for a shot beginning: a sender object plus ShotEventArgs.
 */
namespace CinemaDirector
{
    public delegate void ShotBeginsEventHandler(object sender, ShotEventArgs e);
}
