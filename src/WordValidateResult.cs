/// <summary>
/// The server's verdict on a name or slogan the player typed, sent as a number with the error.
/// </summary>
public enum WordValidateResult
{
    Valid,
    InvalidString,
    TooLong,
    TooShort
}
