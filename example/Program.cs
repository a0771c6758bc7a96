// The console host, in the Unity player's place: it builds the first scene's objects, the prefabs and the
// scenes "Lobby" and "Game", plays frames, and turns typed commands into a player's clicks, keys and mouse.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

static class Program
{
    static TMP_InputField nameInput, lobbyNameInput;
    static ChangeName changeName;
    static MenuController menu;
    static GameObject lobbyList;

    /// <summary>
    /// Prefabs are built first, then the NetworkManager root with its menu and the two scene
    /// builders, and one frame runs so every behaviour gets Awake and Start before any command.
    /// Each typed line is followed by exactly one frame. An exception from a command is printed, so
    /// the loop goes on until input ends.
    /// </summary>
    static void Main()
    {
        var model = Prefab("BarrelModel");
        var prop = Prefab("Barrel");
        // The barrel's 1 by 1.6 by 1 size goes both to its colliderDimensions and to its
        // BoxCollider. That collider's center at 0.8 puts the bottom of the box on the object's
        // origin.
        Add<Object>(prop, "id", "barrel", "vfx", model, "latitude", 1.2f, "colliderDimensions", new Vector3(1, 1.6f, 1));
        Add<BoxCollider>(prop, "size", new Vector3(1, 1.6f, 1), "center", new Vector3(0, 0.8f, 0));

        var lobbyItem = Prefab("LobbyItem");
        var item = Add<LobbyItemMenu>(lobbyItem, "lobbyName", Text("LobbyName", lobbyItem), "playersCount", Text("PlayersCount", lobbyItem));

        var room = Prefab("RoomPlayer");
        Add<MyRoomPlayer>(room);
        Add<PlayerLobbyItem>(room, "nameText", Text("NameText", room), "readyText", Text("ReadyText", room),
            "readyImage", Add<Image>(Make("ReadyImage", room), "color", new Color(1, 0, 0)));

        var player = Prefab("Player");
        // The pivot sits 1.5 above the player's origin, and the camera 3 behind the pivot along z.
        var pivot = Make("CameraPivot", player, 0, 1.5f, 0);
        var cam = Make("Camera", pivot, 0, 0, -3);
        var groundCheck = Make("GroundCheck", player);
        var vfx = Make("VFX", player);
        Make("Body", vfx);
        player.layer = groundCheck.layer = LayerMask.NameToLayer("Player");
        // The player's box is 2 tall with its center at 1, so it spans y 0 to 2 and the player's
        // origin is at its feet.
        var movement = Add<PlayerMovement>(player, "_camera", cam, "camParent", pivot.transform, "colliderText", Text("ColliderText", player), "vfx", vfx,
            "m_collider", Add<BoxCollider>(player, "size", new Vector3(1, 2, 1), "center", new Vector3(0, 1, 0)), "groundCheck", groundCheck.transform);
        Add<Rigidbody>(player);
        Add<Metamorfosis>(player, "camParent", pivot.transform, "cam", cam.transform, "VFX", vfx.transform);
        Add<PlayerObjects>(player, "listObjects", new[] { prop }, "VFXParent", vfx.transform);
        Add<PlayerRol>(player, "text", Text("Label", player));
        Add<MouseLook>(pivot, "playerBody", player.transform, "pm", movement);
        Add<CameraCheck>(pivot, "cam", cam.transform);
        // With its center left at the origin, the ground check's box spans y -0.1 to 0.1 around
        // the player's feet, so it overlaps the floor, whose top is at 0. Engine skips its overlap
        // with the player's own box, since both share one root.
        Add<BoxCollider>(groundCheck, "size", new Vector3(0.5f, 0.2f, 0.5f), "isTrigger", true);
        Add<CheckGround>(groundCheck, "pm", movement);

        var root = Make("NetworkManager");
        // These scene names must match keys registered in Engine.Scenes below, because LoadScene
        // looks them up there.
        Add<MyNetworkManager>(root, "roomPlayerPrefab", room.GetComponent<MyRoomPlayer>(), "playerPrefab", player, "onlineScene", "Lobby", "GameplayScene", "Game");
        var menuObject = Make("Menu", root);
        nameInput = Add<TMP_InputField>(Make("NameInput", menuObject));
        changeName = Add<ChangeName>(menuObject, "nameInput", nameInput, "nameText", Text("PlayerName", menuObject));
        lobbyNameInput = Add<TMP_InputField>(Make("LobbyNameInput", menuObject));
        lobbyList = Make("LobbyList", menuObject);
        menu = Add<MenuController>(root, "lobbyItem", item, "lobbyListParent", lobbyList, "inputNameLobby", lobbyNameInput);
        Add<GameSettings>(root);

        // A builder runs inside LoadScene after every root object that isn't kept has been
        // removed, so the scene is built afresh on each load.
        Engine.Scenes["Lobby"] = () =>
        {
            Add<LobbySettings>(Make("LobbySettings"));
            var list = Make("PlayerLobbyList");
            var start = Make("StartButton", list);
            start.SetActive(false);
            Add<PlayerLobbyList>(list, "playerList", new List<PlayerLobbyItem>(), "startButton", Add<Button>(start));
            Add<StartGameLobby>(Make("StartGameLobby"));
        };
        Engine.Scenes["Game"] = () =>
        {
            Add<GameplaySettings>(Make("GameplaySettings"));
            // The floor's box is 1 thick with its center at -0.5, so its top is at y 0; it spans
            // 50 by 50.
            Add<BoxCollider>(Make("Floor", null, 0, -0.5f, 0), "size", new Vector3(50, 1, 50));
            UnityEngine.Object.Instantiate(prop, new Vector3(0, 0, 2), Quaternion.identity, null);
            Add<BoxCollider>(Make("Wall", null, 2.5f, 2, 0), "size", new Vector3(1, 4, 10));
        };

        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetBaseException());
            }
            Engine.Frame();
            Mouse.current.delta.x.value = Mouse.current.delta.y.value = 0;
        }
    }

    /// <summary>
    /// The first word picks the command, and rest is everything after the first space: "create my
    /// lobby" gives rest "my lobby", and a bare "find" gives "". An unknown word does nothing.
    /// </summary>
    static void Run(string line)
    {
        string[] words = line.Split(' ');
        string rest = line.Length > words[0].Length ? line.Substring(words[0].Length + 1) : "";
        switch (words[0])
        {
            case "name":
                nameInput.text = rest;
                changeName.ChangeTextName();
                break;
            case "create":
                lobbyNameInput.text = rest;
                menu.MyCreateLobby();
                break;
            case "find":
                menu.MyFindLobbies();
                break;
            case "join":
                // The number counts the lobby list's children from 0. A number out of range
                // throws, and Main prints the exception.
                lobbyList.transform.GetChild(int.Parse(rest)).GetComponent<LobbyItemMenu>().MyJoinLobby();
                break;
            case "ready":
                UnityEngine.Object.FindObjectOfType<PlayerLobbyList>()?.ChangeReady();
                break;
            case "start":
                UnityEngine.Object.FindObjectOfType<StartGameLobby>()?.StartGame();
                break;
            case "press":
            case "release":
                // A name ending in Button goes to the mouse, so "press leftButton" presses
                // "<Mouse>/leftButton", the Click binding. Any other name goes to the keyboard, so
                // "press space" presses "<Keyboard>/space", the Jump binding.
                InputAction.Press((rest.EndsWith("Button") ? "<Mouse>/" : "<Keyboard>/") + rest, words[0] == "press");
                break;
            case "mouse":
                Mouse.current.delta.x.value = float.Parse(words[1]);
                Mouse.current.delta.y.value = float.Parse(words[2]);
                break;
            case "frames":
                // N frames in all, with the one that follows every command.
                for (int i = 1; i < int.Parse(rest); i++)
                    Engine.Frame();
                break;
            case "show":
                // With no name it prints a one-line summary with the active root objects. With a
                // name it prints every active object of that name, with its fields and its active
                // children.
                if (rest == "")
                    Console.WriteLine($"scene: {Engine.Scene}, cursor: {Cursor.lockState}, frame rate: {Application.targetFrameRate}, objects: "
                        + string.Join(", ", Engine.Objects.Where(o => o.activeInHierarchy && o.transform.parent == null).Select(o => o.name)));
                foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy && o.name == rest))
                    Show(go, "");
                break;
        }
    }

    /// <summary>
    /// Components after the first are printed with the fields an inspector shows, public or marked
    /// SerializeField, and Unity objects appear by name. Active children follow, two spaces further
    /// in.
    /// </summary>
    static void Show(GameObject go, string indent)
    {
        Console.WriteLine($"{indent}{go.name} {go.transform.position} {go.transform.eulerAngles}");
        foreach (var c in go.GetComponents<Component>().Skip(1))
        {
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object value = f.GetValue(c);
                if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                    Console.WriteLine($"{indent}  {c.GetType().Name}.{f.Name}: {(value is UnityEngine.Object o ? o.name : value)}");
            }
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            if (go.transform.GetChild(i).gameObject.activeInHierarchy)
                Show(go.transform.GetChild(i).gameObject, indent + "  ");
        }
    }

    /// <summary>
    /// SetParent with false keeps local values, so x, y and z are relative to the parent, or to the
    /// world when parent is null.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    // A prefab: an inactive object that loading a scene keeps.
    static GameObject Prefab(string name)
    {
        var go = Make(name);
        // Engine sends no messages to an inactive object, so the prefab itself never plays.
        go.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(go);
        return go;
    }

    static TextMeshProUGUI Text(string name, GameObject parent)
    {
        return Add<TextMeshProUGUI>(Make(name, parent));
    }

    // Serialized fields are set by name, as a scene file does.
    static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        // Arguments come in name, value pairs. Each field is looked up on T, so a private field of
        // a base class can't be set, and a name that isn't found makes the call throw.
        var component = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        return component;
    }
}
