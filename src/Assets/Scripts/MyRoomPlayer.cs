/*
 * When a room player's ready state changes, restyles its lobby entry and refreshes the start
 * button of the PlayerLobbyList on its parent.
 */
using Mirror;
using UnityEngine;

public class MyRoomPlayer : NetworkRoomPlayer
{
    public override void ReadyStateChanged(bool oldReadyState, bool newReadyState)
    {
        base.ReadyStateChanged(oldReadyState, newReadyState);
        
        GetComponent<PlayerLobbyItem>().ChangeReadyAppearance(newReadyState);
        
        transform.parent.GetComponent<PlayerLobbyList>().UpdateStartButton();
    }
}
