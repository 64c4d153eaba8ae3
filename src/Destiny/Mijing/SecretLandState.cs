namespace Destiny.Mijing
{
    /// <summary>
    /// The stage the secret realm scene is in, from loading to the player's control.
    /// </summary>
    public enum SecretLandState
    {
        LoadResource,
        Enter,
        Control,
        Black,
        White,
    }
}
