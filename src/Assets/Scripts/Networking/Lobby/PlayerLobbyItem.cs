/*
 * Shows one networked player as a row in the lobby list. Awake parents the row under the scene's
 * PlayerLobbyList and registers it there, and OnDestroy unregisters it. The local client sends its
 * saved name by command, and the namePlayer SyncVar hook writes it to the label on each client.
 * Ready toggling goes through the NetworkRoomPlayer on the same object.
 */
using Mirror;                            // for NetworkBehaviour
using TMPro;                             // for TextMeshProUGUI
using UnityEngine;                       // for MonoBehaviour and serializable field attribute
using UnityEngine.UI;                    // for Image
using UnityEngine.InputSystem;
public class PlayerLobbyItem : NetworkBehaviour
{
    [SyncVar] int connId = -1;

    InputActions input;

    void Awake()
    {
        input = new InputActions();

        var lobbyList = FindObjectOfType<PlayerLobbyList>();
        // Passing false keeps the row's local transform values instead of preserving its world
        // position under the new parent.
        transform.SetParent(lobbyList.transform, false);
        lobbyList.playerList.Add(this);

        roomPlayer = GetComponent<NetworkRoomPlayer>();

        transform.parent.GetComponent<PlayerLobbyList>().UpdateStartButton();
    }

    void Start()
    {
        // Only the owning client sends commands; a host's client also passes isServer and enables
        // the start button.
        if (!isLocalPlayer) return;

        CmdGetConnId();

        // Falls back to PropMaster when no name was saved.
        CmdChangeName(PlayerPrefs.GetString("PlayerName", "PropMaster"));

        if (isServer) transform.parent.GetComponent<PlayerLobbyList>().ActivateStartButton();
    }

    public void ChangeNamePlayer(string oldValue, string newValue)
    {
        nameText.SetText(newValue);
    }

    [SerializeField]
    TextMeshProUGUI nameText;
    [SerializeField]
    TextMeshProUGUI readyText;

    [SerializeField]
    Image readyImage;

    [SyncVar(hook = nameof(ChangeNamePlayer))] public string namePlayer = "None";

    NetworkRoomPlayer roomPlayer;

    public void ChangeReadyAppearance( bool ready)
    {
        if (ready)
        {
            

            // Only the hue is replaced; the saturation and value of the current colour are kept.
            Color.RGBToHSV(readyImage.color, out float h, out float s, out float v);
            readyImage.color = Color.HSVToRGB(0.361f, s, v);

            readyText.SetText("ready");

            return;
        }

        Color.RGBToHSV(readyImage.color, out float h2, out float s2, out float v2);
        readyImage.color = Color.HSVToRGB(0, s2, v2);

        readyText.SetText("not ready");
    }

    public void ChangeReady()
    {
        if (!isLocalPlayer)
            return;

        // Requests the opposite of the current readyToBegin value through the room player's
        // command.
        roomPlayer.CmdChangeReadyState(!roomPlayer.readyToBegin);
    }

    [Command]
    private void CmdChangeName(string name)
    {
        namePlayer = name;
    }

    [Command]
    public void CmdGetConnId()
    {
        connId = connectionToClient.connectionId;
    }

    void OnDestroy()
    {
        transform.parent.GetComponent<PlayerLobbyList>().playerList.Remove(this);
    }
}
