/// <summary>
/// Token categories for an access token request, with fixed integer values zero through three.
/// </summary>
public enum GameClientTokenType
{
    Debug = 0,
    Alpha = 1,
    Beta = 2,
    Release = 3
}
