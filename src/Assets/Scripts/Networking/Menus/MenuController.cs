/*
 * Connects the Epic lobby flow to Mirror networking and the lobby list UI. Button methods start
 * lobby actions on the EOSLobby base. Its success events are hooked up while this component is
 * enabled. After a create they start a host, and after a join they start a client aimed at the
 * lobby's host address. After a leave they shut networking down, and after a search they rebuild
 * the list of found lobbies. Attributes from the latest create or join are kept in lobbyData.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

using Epic.OnlineServices.Lobby;

using Mirror;


public class MenuController : EOSLobby
{
    [SerializeField]
    LobbyItemMenu lobbyItem;

    [SerializeField]
    GameObject lobbyListParent;

    [SerializeField]
    TMP_InputField inputNameLobby;

    //CONTROLS
    InputActions input;

    private void Awake()
    {
        // Created here because Awake runs before OnEnable, which enables it; pressing the leave
        // action then leaves the lobby.
        input = new InputActions();

        input.Normal.LeaveLobby.started += _ => MyLeaveLobby();
    }

    private void OnEnable()
    {
        CreateLobbySucceeded += OnCreateLobbySuccess;
        JoinLobbySucceeded += OnJoinLobbySuccess;
        FindLobbiesSucceeded += OnFindLobbiesSuccess;
        LeaveLobbySucceeded += OnLeaveLobbySuccess;


        input.Enable();
    }

    private void OnDisable()
    {
        // Removing the handlers on disable keeps a later re-enable from adding each one twice.
        CreateLobbySucceeded -= OnCreateLobbySuccess;
        JoinLobbySucceeded -= OnJoinLobbySuccess;
        FindLobbiesSucceeded -= OnFindLobbiesSuccess;
        LeaveLobbySucceeded -= OnLeaveLobbySuccess;

        input.Disable();
    }

    string lobbyName = "My Lobby";

    List<LobbyDetails> foundLobbies = new List<LobbyDetails>();
    List<Epic.OnlineServices.Lobby.Attribute> lobbyData = new List<Epic.OnlineServices.Lobby.Attribute>();

    private void OnCreateLobbySuccess(List<Epic.OnlineServices.Lobby.Attribute> attributes)
    {
        lobbyData = attributes;

        GetComponent<NetworkManager>().StartHost();
    }

    private void OnJoinLobbySuccess(List<Epic.OnlineServices.Lobby.Attribute> attributes)
    {
        lobbyData = attributes;

        NetworkManager networkManager = GetComponent<NetworkManager>();
        // The joining player connects to the address stored under the host_address attribute.
        networkManager.networkAddress = attributes.Find(x => x.Data.Key == "host_address").Data.Value.AsUtf8;
        networkManager.StartClient();
    }

    private void OnFindLobbiesSuccess(List<LobbyDetails> lobbiesFound)
    {
        foundLobbies = lobbiesFound;
        Debug.Log($"{lobbiesFound.Count} lobbies founded!");
        UpdateLobbyList();
    }

    private void OnLeaveLobbySuccess()
    {
        NetworkManager networkManager = GetComponent<NetworkManager>();

        // Both are stopped so the same handler ends either a host or a client session.
        networkManager.StopHost();
        networkManager.StopClient();
        Cursor.lockState = CursorLockMode.None;

        Debug.Log("Servidor Terminado");
    }

    private void CreateLobbyCallback()
    {
    }


    //CONTROL BUTTONS

    public void MyCreateLobby()
    {
        lobbyName = inputNameLobby.text;
        // Allows up to 5 members and advertises the lobby publicly. The typed name goes under the
        // first attribute key so the lobby list can show it.
        CreateLobby(5, LobbyPermissionLevel.Publicadvertised, false, new AttributeData[]
        {
            new AttributeData
            {
                Key = AttributeKeys[0],
                Value = lobbyName
            }
        });
    }

    public void MyFindLobbies()
    {
        FindLobbies();
    }

    public void MyJoinLobby(LobbyDetails details)
    {
        JoinLobby(details, AttributeKeys);
    }

    public void MyLeaveLobby()
    {
        LeaveLobby();
    }



    void UpdateLobbyList()
    {
        for (int i = 0; i < lobbyListParent.transform.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so the child count and indexes stay
            // stable while the old items are removed.
            Destroy(lobbyListParent.transform.GetChild(i).gameObject);
        }

        foreach (LobbyDetails lobby in foundLobbies)
        {
            LobbyItemMenu lobbyItemG = Instantiate(lobbyItem, Vector3.zero, Quaternion.identity, lobbyListParent.transform);

            Epic.OnlineServices.Lobby.Attribute key = new Epic.OnlineServices.Lobby.Attribute();

            lobby.CopyAttributeByKey(new LobbyDetailsCopyAttributeByKeyOptions()
            {
                AttrKey = AttributeKeys[0]
            }, out key);

            // Names over 30 characters are cut: a 35-character name keeps its first 27 characters,
            // trimmed, plus an ellipsis, for 30 in all.
            string nameAttribute = key.Data.Value.AsUtf8.Length > 30 ? key.Data.Value.AsUtf8.Substring(0, 27).Trim() + "..." : key.Data.Value.AsUtf8;

            int playersCount = (int) lobby.GetMemberCount(new LobbyDetailsGetMemberCountOptions());

            lobbyItemG.UpdateData(lobby, AttributeKeys, nameAttribute, playersCount);
        }
    }
}
