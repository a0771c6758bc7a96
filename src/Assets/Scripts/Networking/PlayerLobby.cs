using UnityEngine;
using TMPro;
using Mirror;

/// <summary>
/// Network message announcing that a player has joined or left the lobby.
/// </summary>
public struct PlayerLobbyStruct : NetworkMessage
{
    /// <summary>
    /// Name of the player.
    /// </summary>
    public string name;

    /// <summary>
    /// Indicator whether player has joined or left.
    /// </summary>
    public bool joined;
}
