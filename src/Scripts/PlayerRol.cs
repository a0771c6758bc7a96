/*
 * Assigns each player a prop or hunter role once all players have appeared. The local player's
 * Update polls until the manager's player count matches its appeared count, then asks the server
 * for its connection id. Once that id syncs back, the host generates a shuffled role code and
 * sends it to clients through an RPC. Setting Code then runs SetRol, which picks this player's
 * character from the code by its connection id.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Mirror;

public class PlayerRol : NetworkBehaviour
{
    MyNetworkManager nm;

    [SyncVar(hook = nameof(SetRol))]
    public string codeRol = string.Empty;
    [SyncVar(hook = nameof(ShareConnId))]
    int connId = -1;

    private bool isGeneratedCode = false;
    private bool isGettingID = false;

    [SerializeField] TextMeshProUGUI text;
    [SerializeField] private bool isHunter = false;
    [SerializeField] private bool isProp = false;

    private List<int> props = new();
    private List<int> hunters = new();

    string code = string.Empty;
    public string Code
    {
        get { return code; }
        set { 
            code = value;
            SetRol(string.Empty, value);
        }
    }

    public bool IsHunter => isHunter;
    public bool IsProp => isProp;
    void OnEnable()
    {
        nm = NetworkManager.singleton.transform.GetComponent<MyNetworkManager>();
    }
    void Start()
    {
    }
    void Update()
    {
        if(!isLocalPlayer) { return; }

        OptionOne();
    }

    private void OptionOne()
    {
        if(nm.numPlayers == nm.playersAppeared && !isGeneratedCode)
        {
            if (this.connId == -1 && !isGettingID)
            {
                CmdGetConnId();
                isGettingID = true;
            }
            if (this.connId != -1)
            {
                isGeneratedCode = true;
                // Only the host generates a code, and the RPC hands it to this object on each
                // client.
                if (isServer)
                {
                    string newCode = GenerateCode();
                    RpcSetCode(newCode);
                }
            }
        } 
    }

    private void OptionTwo()
    {
        CmdGetConnId();
        if (isServer)
        {
            string newCode = GenerateCode();
            CmdGenerateCode(newCode);
        }
    }

    private void OptionTwoNoServer()
    {
        if (isClientOnly && codeRol == string.Empty)
        {
            var playerRoles = FindObjectsOfType<PlayerRol>();
            if (playerRoles.Length != nm.numPlayers) { return; }
            foreach (var item in playerRoles)
            {
                if (item.codeRol == string.Empty) { break; }
                CmdGenerateCode(item.codeRol);
            }
        }
    }

    [ClientRpc]
    public void RpcSetCode(string _code)
    {
        Code = _code;
    }

    public string GenerateCode()
    {
        // There is one entry per player count from one to five, holding '0' props and '1' hunters;
        // for example, three players get "001", which is two props and one hunter.
        List<string> roleCodes = new()
    {
        "0",  // Prop
        "01",
        "001",
        "0011",
        "00011"
    };
        string roleCode = roleCodes[NetworkManager.singleton.numPlayers - 1];
        // Shuffling moves the hunter characters around, so which connection ids become hunters
        // varies with each call.
        roleCode = roleCode.ShuffleStr();
        return roleCode;
    }

    [Command]
    public void CmdGenerateCode(string newCode)
    {
        codeRol = newCode;
    }


    [Command]
    public void CmdGetConnId()
    {
        connId = connectionToClient.connectionId;
        if (connId == -1)
        {
            Debug.Log("Cannot get connId...");
            return;
        }
    }
    private void SetRol(string oldCode, string newCode)
    {
        // The connection id wraps around the code; for example, code "10" with connId 3 takes
        // index 1, which is '0', so the player is a prop. Characters other than '0' or '1' change
        // nothing.
        char role = newCode[connId % newCode.Length];
        switch (role)
        {
            case '0':
                isProp = true;
                isHunter = false;
                Debug.Log("You are a prop!");
                text.SetText(text.text + " Prop");
                transform.GetComponent<Metamorfosis>().ChangeRol(true, false);
                break;
            case '1':
                isProp = false;
                isHunter = true;
                Debug.Log("You are a hunter!");
                text.SetText(text.text + " Hunter");
                transform.GetComponent<Metamorfosis>().ChangeRol(false, true);
                break;
        }
    }
    private void ShareConnId(int oldValue, int newValue)
    {
        Debug.Log($"Your connId is: {connId}");
        text.SetText($"connID: {connId}");
    }
}
