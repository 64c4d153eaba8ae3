/// <summary>
/// A crystal suit as a row of the suit list; it behaves as the suit's icon.
/// </summary>
public class MoJingSuitListItem : MoJingSuitIconItem
{
}
