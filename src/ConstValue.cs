/// <summary>
/// Fixed strings the texts are put together with.
/// </summary>
public static class ConstValue
{
    /// <summary>
    /// The padding put on the left of a value inside a sentence.
    /// </summary>
    public const string LeftPackageType1 = " ";
}
