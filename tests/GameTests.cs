/*
 * Runs the built game host as a separate `dotnet` process for each test, feeds it text commands on
 * standard input and asserts on what it prints. `Play` sends a command list and collects the whole
 * output. `Game` puts the commands after a lobby that has already started. `All` and `Turns` use
 * regular expressions to pull values out of the printed text, so each test compares plain strings
 * in the order they were printed. A test passes only if the host exits after its input ends,
 * because output is read to its end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class GameTests
{
    // Starts the built host, types the commands, and returns all it printed.
    static string Play(params string[] commands)
    {
        // The host's path is built from the test assembly's own directory, so `Example.dll` must
        // be copied beside the tests.
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using var host = Process.Start(start);
        foreach (var command in commands)
            host.StandardInput.WriteLine(command);
        // Closing standard input ends the command stream; a host that reads until end of input can
        // then exit and close its output, which `ReadToEnd` waits for.
        host.StandardInput.Close();
        return host.StandardOutput.ReadToEnd();
    }

    static string Game(params string[] commands)
    {
        // Each game test first creates a lobby, toggles ready, starts and advances two frames; the
        // caller's commands then run in the started game.
        return Play(new[] { "create Props", "ready", "start", "frames 2" }.Concat(commands).ToArray());
    }

    static string[] All(string output, string pattern)
    {
        // Only capture group 1 of each match is kept, in output order, so every pattern passed in
        // needs exactly one group around the value wanted.
        return Regex.Matches(output, pattern).Select(m => m.Groups[1].Value).ToArray();
    }

    // The rotations that `show` printed for the object, in whole degrees.
    static string[] Turns(string output, string name)
    {
        // The pattern skips the first parenthesised group after the name and captures the second.
        // Each component is rounded and reduced mod 360, e.g. "359.6, 90.0, 0.0" gives "0 90 0";
        // C# `%` keeps the sign, so a negative angle stays negative.
        return All(output, $@"\n *{name} \(.*?\) \((.*?)\)").Select(r => string.Join(" ", r.Split(", ").Select(a => Math.Round(float.Parse(a)) % 360))).ToArray();
    }

    [Fact]
    public void NameIsShownAndTakenToTheRoomButAnEmptyOneChangesNothing()
    {
        string output = Play("show PlayerName", "name Alice", "name ", "show PlayerName", "create Props", "show NameText");
        Assert.Equal(new[] { "PropMaster", "Alice", "Alice" }, All(output, "text: (.*)"));
    }

    [Fact]
    public void CreateLobbyStartsTheHostInTheLobby()
    {
        string output = Play("create Props Night", "show", "show PlayerLobbyList");
        Assert.Contains("scene: Lobby, cursor: None, frame rate: 50", output);
        Assert.Single(All(output, "\n  (RoomPlayer) "));
        // The `interactable` value is taken from the line right after the `StartButton` line.
        Assert.Equal(new[] { "False" }, All(output, "StartButton .*\n.*interactable: (.*)"));
    }

    [Fact]
    public void FindLobbiesCutsALongName()
    {
        string output = Play("create A lobby whose name runs past thirty letters", "find", "show LobbyList");
        Assert.Equal(new[] { "A lobby whose name runs pas...", "1" }, All(output, "text: (.*)"));
    }

    [Fact]
    public void JoinLobbyAddsAPlayerWithTheNameSetThen()
    {
        string output = Play("name Bob", "create Props", "name Eve", "find", "join 0", "find", "show LobbyList", "show NameText");
        Assert.Equal(new[] { "Props", "2", "Bob", "Eve" }, All(output, "text: (.*)"));
    }

    [Fact]
    public void ReadyTogglesEachLocalPlayerAndTheStartButton()
    {
        string output = Play("create Props", "ready", "show PlayerLobbyList", "ready", "show PlayerLobbyList");
        Assert.Equal(new[] { "True", "False" }, All(output, "interactable: (.*)"));
        Assert.Equal(new[] { "ready", "not ready" }, All(output, "ReadyText .*\n.*text: (.*)"));
        Assert.Equal(new[] { "RGB(0.000, 1.000, 0.166)", "RGB(1.000, 0.000, 0.000)" }, All(output, "color: (.*)"));
    }

    [Fact]
    public void StartGameWaitsForAllReadyThenGivesEachConnectionAPlayer()
    {
        string output = Play("create Props", "find", "join 0", "start", "show", "ready", "start", "show");
        Assert.Equal(new[] { "Lobby, cursor: None", "Game, cursor: Locked" }, All(output, @"scene: (\w+, cursor: \w+)"));
        // Index 1 is the `objects:` line from the second `show`, printed after the game started.
        Assert.Equal(2, All(output, "objects: (.*)")[1].Split(", ").Count(name => name == "Player"));
    }

    [Fact]
    public void RolesFollowTheConnectionAndAPlayerAloneIsAProp()
    {
        Assert.Equal(new[] { "0 Prop" }, All(Game("show Label"), "connID: (.*)"));
        string output = Play("create Props", "find", "join 0", "ready", "start", "frames 3", "show Player");
        var props = All(output, "Metamorfosis.isProp: (.*)");
        Assert.Equal(2, props.Length);
        // Each `isProp` value is paired with its position, so the first player is expected to
        // print connID "0 Prop" or "0 Hunter" to match its own flag.
        Assert.Equal(props.Select((prop, i) => $"{i} " + (prop == "True" ? "Prop" : "Hunter")), All(output, "connID: (.*)"));
    }

    [Fact]
    public void WalkFollowsTheCameraFacing()
    {
        string output = Game("press w", "show Player", "mouse 300 0", "frames 1", "show Player", "release w", "show Player");
        // Negative zero prints as "-0.00"; it is replaced so a zero component matches either way.
        var velocities = All(output, @"Rigidbody.velocity: (\(.*?\))").Select(v => v.Replace("-0.00", "0.00"));
        Assert.Equal(new[] { "(0.00, -9.81, 26.10)", "(26.10, -9.81, 0.00)", "(0.00, -9.81, 0.00)" }, velocities);
    }

    [Fact]
    public void LookTurnsTheBodyClampsThePitchAndAsAnObjectTurnsTheCamera()
    {
        string output = Game("mouse 300 0", "show Player", "mouse -300 0", "press leftButton", "mouse 300 0", "press rightButton", "frames 49",
            "show Player", "mouse 0 -200", "show CameraPivot", "mouse 0 300", "show CameraPivot");
        Assert.Equal(new[] { "0 90 0", "0 50 0" }, Turns(output, "Player"));
        Assert.Equal(new[] { "0 90 0", "0 90 0", "25 90 0", "320 90 0" }, Turns(output, "CameraPivot"));
    }

    [Fact]
    public void CameraComesInFrontOfAWallAndGoesBack()
    {
        string output = Game("mouse -300 0", "show Camera", "mouse 300 0", "show Camera");
        Assert.Equal(new[] { "(1.90, 1.50, 0.00)", "(0.00, 1.50, -3.00)" }, All(output, @"Camera (\(.*?\))"));
    }

    [Fact]
    public void GroundIsLeftByAJump()
    {
        Assert.Equal(new[] { "True", "False" }, All(Game("show Player", "press space", "show Player"), @"isGrounded: (\w+)"));
    }

    [Fact]
    public void ClickingThePropTurnsThePlayerIntoItAndClickingAwayDoesNothing()
    {
        string output = Game("mouse 600 0", "press leftButton", "release leftButton", "show VFX", "mouse 600 0", "press leftButton", "show Player");
        Assert.Equal(new[] { "Body", "BarrelModel" }, All(output, @"\n *VFX \(.*\n *(\w+) "));
        Assert.Equal(new[] { "True" }, All(output, "isObject: (.*)"));
        Assert.Contains("center: (0.00, 0.80, 0.00)\n  BoxCollider.size: (1.00, 1.60, 1.00)", output);
        Assert.Equal(new[] { "(1.00, 1.60, 1.00)" }, All(output, "ColliderText .*\n.*text: (.*)"));
        Assert.Contains("CameraPivot (0.00, 1.20, 0.00)", output);
    }

    [Fact]
    public void EscapeEndsTheLobby()
    {
        string output = Game("press escape", "show", "find");
        Assert.Contains("Servidor Terminado\nscene: Game, cursor: None", output);
        // Index 0 is the `objects:` line from the `show` run right after escape.
        Assert.DoesNotContain("Player", All(output, "objects: (.*)")[0]);
        Assert.Contains("0 lobbies founded!", output);
    }

    [Fact]
    public void ShuffleStrReturnsAPermutationAndPartitionCutsChunks()
    {
        // Sorting the shuffled characters checks that the result holds the same characters,
        // whatever their order.
        Assert.Equal("00011", string.Concat("00011".ShuffleStr().OrderBy(c => c)));
        var chunks = new List<int> { 1, 2, 3, 4, 5 }.partition(2);
        // Five items cut by two give two full chunks and a last chunk with the single leftover.
        Assert.Equal(new[] { "1,2", "3,4", "5" }, chunks.Select(c => string.Join(",", c)));
    }
}
