// Stand-in for Epic Online Services' lobby service and the EOS transport's EOSLobby: open lobbies
// are kept in this process's memory, and every call answers at once.
using System.Collections.Generic;
using System.Linq;
using Epic.OnlineServices.Lobby;
using UnityEngine;

namespace Epic.OnlineServices.Lobby
{
    /// <summary>
    /// Only one permission level exists here; EOS also has join-via-presence and invite-only
    /// levels.
    /// </summary>
    public enum LobbyPermissionLevel { Publicadvertised }

    public class AttributeDataValue
    {
        public string AsUtf8;

        public static implicit operator AttributeDataValue(string value) => new AttributeDataValue { AsUtf8 = value };
    }

    public class AttributeData
    {
        public string Key;
        public AttributeDataValue Value;
    }

    public class Attribute
    {
        public AttributeData Data;
    }

    public class LobbyDetailsCopyAttributeByKeyOptions
    {
        public string AttrKey;
    }

    public class LobbyDetailsGetMemberCountOptions
    {
    }

    public class LobbyDetails
    {
        internal List<Attribute> attributes;
        internal uint maxMembers, members = 1;

        public void CopyAttributeByKey(LobbyDetailsCopyAttributeByKeyOptions options, out Attribute outAttribute)
        {
            // An unknown key gives null here and no result code, which the EOS method returns.
            outAttribute = attributes.Find(a => a.Data.Key == options.AttrKey);
        }

        public uint GetMemberCount(LobbyDetailsGetMemberCountOptions options) => members;
    }
}

public class EOSLobby : MonoBehaviour
{
    static readonly List<LobbyDetails> lobbies = new List<LobbyDetails>();
    static LobbyDetails current;
    // This process's one user, as Epic's product user id.
    static readonly string userId = System.Guid.NewGuid().ToString("N");

    public string[] AttributeKeys = { "lobby_name" };

    public event System.Action<List<Attribute>> CreateLobbySucceeded, JoinLobbySucceeded;
    public event System.Action<List<LobbyDetails>> FindLobbiesSucceeded;
    public event System.Action LeaveLobbySucceeded;

    public void CreateLobby(uint maxConnections, LobbyPermissionLevel permissionLevel, bool presenceEnabled, AttributeData[] lobbyData)
    {
        var host = new AttributeData { Key = "host_address", Value = userId };
        current = new LobbyDetails { maxMembers = maxConnections, attributes = lobbyData.Append(host).Select(d => new Attribute { Data = d }).ToList() };
        lobbies.Add(current);
        CreateLobbySucceeded?.Invoke(current.attributes);
    }

    public void FindLobbies() => FindLobbiesSucceeded?.Invoke(lobbies.ToList());

    public void JoinLobby(LobbyDetails lobbyToJoin, string[] attributeKeys)
    {
        if (lobbyToJoin.members >= lobbyToJoin.maxMembers)
            return;
        lobbyToJoin.members++;
        current = lobbyToJoin;
        JoinLobbySucceeded?.Invoke(lobbyToJoin.attributes.Where(a => a.Data.Key == "host_address" || attributeKeys.Contains(a.Data.Key)).ToList());
    }

    // Every lobby this process's user is in is its own, and the owner leaving closes it.
    public void LeaveLobby()
    {
        if (current == null)
            return;
        lobbies.Remove(current);
        current = null;
        LeaveLobbySucceeded?.Invoke();
    }
}
