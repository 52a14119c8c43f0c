/*
 * Serializable request payload carrying a game client's name, token string, version string and
 * token type.
 */
using System;

[Serializable]
public class GameClientAccessTokenRequestDto
{
    public string ClientName;
    public string ClientTokenString;
    public string ClientVersionString;
    public GameClientTokenType ClientTokenType;
}
