/*
 * Fills a lobby list entry with a name and player count, and keeps the lobby details so that a
 * later join can pass them on.
 */
using Epic.OnlineServices.Lobby;
using Mirror;
using TMPro;
using UnityEngine;

public class LobbyItemMenu : EOSLobby
{
    private LobbyDetails lobbyData;
    
    private string[] m_AttributeKeys;
    
    [SerializeField] private TextMeshProUGUI lobbyName;
    [SerializeField] private TextMeshProUGUI playersCount;


    public void UpdateData(LobbyDetails lobby, string[] attributes, string name, int countPlayers)
    {
        lobbyData = lobby;
        m_AttributeKeys = attributes;
        lobbyName.text = name;
        playersCount.text = countPlayers.ToString();
    }

    public void MyJoinLobby()
    {
        // Passes the stored details to the MenuController on the network manager's object, so
        // UpdateData must run before this.
        NetworkManager.singleton.transform.GetComponent<MenuController>().MyJoinLobby(lobbyData);
    }
}
