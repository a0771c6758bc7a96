/*
 * Room manager for the lobby. It counts added players and locks or frees the cursor by scene name
 * after each server scene change. Moving to the gameplay scene is left to an explicit StartGame
 * call.
 */
using Mirror;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class MyNetworkManager : NetworkRoomManager
{
    public int playersAppeared = 0;

    List<int> playersConn = new List<int>();

    List<int> props = new List<int>();
    List<int> hunters = new List<int>();

    public List<int> PlayersConn { get => playersConn; }
    public List<int> Props { get => props;  }
    public List<int> Hunters { get => hunters;  }

    #region Server System Callbacks

    public override void OnRoomServerAddPlayer(NetworkConnectionToClient conn)
    {
        // Counts each room player the server adds.
        playersAppeared++;
        base.OnRoomServerAddPlayer(conn);

    }

    #endregion

    #region Scene Management

    /// <summary>Called on the server when all players in the room are ready.</summary>
    public override void OnRoomServerPlayersReady()
    {
        // calling the base method calls ServerChangeScene as soon as all players are in Ready state.
    }

    public override void OnRoomServerSceneChanged(string sceneName)
    {
        base.OnRoomServerSceneChanged(sceneName);

        // "Game" locks the cursor for play and "Lobby" frees it; any other scene leaves it
        // unchanged.
        switch (sceneName)
        {
            case "Game":
                Cursor.lockState = CursorLockMode.Locked;
                break;
            case "Lobby":
                Cursor.lockState = CursorLockMode.None;
                break;
            default:
                break;
        }
    }

    #endregion

    public override void OnServerConnect(NetworkConnectionToClient conn)
    {
        base.OnServerConnect(conn);
    }

    //Start Game
    [ContextMenu("StartGame")]
    public void StartGame()
    {
        // The ready hook above skips its base, so ready players alone don't switch scenes; this
        // call switches only once all players are ready.
        if (!allPlayersReady)
            return;
        ServerChangeScene(GameplayScene);
    }
}
