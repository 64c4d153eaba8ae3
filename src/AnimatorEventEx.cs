
/// <summary>
/// Pairs an animator action name with the frame it fires on.
/// </summary>
internal struct AnimatorEventEx
{
	public string ActionName;
	public int Frame;
}
