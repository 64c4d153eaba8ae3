/*
 * Same signature as ShotBeginsEventHandler, used for a shot ending.
 */
namespace CinemaDirector
{
    public delegate void ShotEndsEventHandler(object sender, ShotEventArgs e);
}
