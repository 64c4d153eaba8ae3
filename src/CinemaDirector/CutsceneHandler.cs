/*
 * Declares the handler signature for cutscene events: a sender object plus CutsceneEventArgs.
 */
namespace CinemaDirector
{
    public delegate void CutsceneHandler(object sender, CutsceneEventArgs e);
}
