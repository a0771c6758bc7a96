/*
 * Builds the game's five input actions on keys and mouse buttons and turns them on or off together
 * through the one Normal map. Walk reads W, S, A and D as a two-dimensional composite.
 */
using UnityEngine.InputSystem;

// The class the Input System generates from the game's actions asset: one map, "Normal".
public class InputActions
{
    public NormalActions Normal { get; } = new NormalActions();

    public void Enable()
    {
        Normal.Enable();
    }

    public void Disable()
    {
        Normal.Disable();
    }

    public class NormalActions
    {
        public InputAction Walk { get; } = new InputAction("Walk");
        public InputAction Jump { get; } = new InputAction("Jump", binding: "<Keyboard>/space");
        public InputAction Click { get; } = new InputAction("Click", binding: "<Mouse>/leftButton");
        public InputAction RotateObject { get; } = new InputAction("RotateObject", binding: "<Mouse>/rightButton");
        public InputAction LeaveLobby { get; } = new InputAction("LeaveLobby", binding: "<Keyboard>/escape");

        public NormalActions()
        {
            Walk.AddCompositeBinding("2DVector")
                .With("Up", "<Keyboard>/w")
                .With("Down", "<Keyboard>/s")
                .With("Left", "<Keyboard>/a")
                .With("Right", "<Keyboard>/d");
        }

        /// <summary>
        /// All is built anew on each read, but from the same five properties, so Enable and Disable
        /// always cover the same actions.
        /// </summary>
        InputAction[] All => new[] { Walk, Jump, Click, RotateObject, LeaveLobby };

        public void Enable()
        {
            foreach (var action in All)
                action.Enable();
        }

        public void Disable()
        {
            foreach (var action in All)
                action.Disable();
        }
    }
}
