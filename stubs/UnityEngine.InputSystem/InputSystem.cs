// Stand-in for Unity's Input System: actions bound to control paths, which the host presses and
// releases by path, and the mouse delta, which the host sets for a frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        static readonly HashSet<string> pressed = new HashSet<string>();
        static readonly List<InputAction> enabled = new List<InputAction>();

        readonly string binding;
        internal readonly Dictionary<string, string> parts = new Dictionary<string, string>();

        public event Action<CallbackContext> started, performed, canceled;

        public InputAction(string name = null, string binding = null) => this.binding = binding;

        public CompositeSyntax AddCompositeBinding(string composite) => new CompositeSyntax { action = this };

        public void Enable()
        {
            if (!enabled.Contains(this))
                enabled.Add(this);
        }

        public void Disable() => enabled.Remove(this);

        public static void Press(string path, bool down)
        {
            if (down ? pressed.Add(path) : pressed.Remove(path))
                enabled.ToList().ForEach(a => a.Changed(path, down));
        }

        void Changed(string path, bool down)
        {
            if (path == binding)
            {
                if (down)
                {
                    started?.Invoke(default);
                    performed?.Invoke(default);
                }
                else
                {
                    canceled?.Invoke(default);
                }
            }
            else if (parts.ContainsValue(path))
            {
                var value = new Vector2(Held("Right") - Held("Left"), Held("Up") - Held("Down"));
                if (value.x != 0 || value.y != 0)
                    performed?.Invoke(new CallbackContext { value = value });
                else
                    canceled?.Invoke(default);
            }
        }

        float Held(string part) => parts.TryGetValue(part, out var path) && pressed.Contains(path) ? 1 : 0;

        public struct CallbackContext
        {
            internal object value;

            /// <summary>
            /// On a button press or on canceled the value is unset here, so reading a value type
            /// throws, where the Input System gives the control's value.
            /// </summary>
            public TValue ReadValue<TValue>() => (TValue)value;
        }
    }

    public class CompositeSyntax
    {
        internal InputAction action;

        public CompositeSyntax With(string name, string binding)
        {
            action.parts[name] = binding;
            return this;
        }
    }

    public class Mouse
    {
        public static Mouse current { get; } = new Mouse();

        public Vector2Control delta { get; } = new Vector2Control();
    }

    public class Vector2Control
    {
        public AxisControl x { get; } = new AxisControl();
        public AxisControl y { get; } = new AxisControl();
    }

    public class AxisControl
    {
        public float value;

        public float ReadValue() => value;
    }
}
