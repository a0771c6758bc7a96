/*
 * Passes the start button press on to the room manager's StartGame.
 */
using Mirror;
using UnityEngine;

public class StartGameLobby : MonoBehaviour
{
    // Pulsado el boton start
    public void StartGame()
    {
        NetworkManager.singleton.GetComponent<MyNetworkManager>().StartGame();
    }
}
