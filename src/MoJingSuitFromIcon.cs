/// <summary>
/// A crystal suit in the list of where crystals come from; it behaves as the suit's icon.
/// </summary>
public class MoJingSuitFromIcon : MoJingSuitIconItem
{
}
