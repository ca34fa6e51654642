/// <summary>
/// Game scene identifiers: the loading scene and the lobby.
/// </summary>
public enum GameScense
{
    LOADING,
    LOBBY,
}
