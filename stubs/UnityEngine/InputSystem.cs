// Stand-in for the Unity engine's Input System, not the engine: input actions with their started,
// performed and canceled events, and a host-side way to fire them as the keyboard would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase
    {
        Started,
        Performed,
        Canceled,
    }

    public class InputAction
    {
        static readonly List<InputAction> enabledActions = new List<InputAction>();
        readonly string name;

        public InputAction(string name) => this.name = name;

        public event Action<CallbackContext> started, performed, canceled;

        public void Enable()
        {
            if (!enabledActions.Contains(this)) enabledActions.Add(this);
        }

        public void Disable() => enabledActions.Remove(this);

        /// <summary>Host-side: fires every enabled action of that name; a disabled one fires nothing.</summary>
        public static void Fire(string name, InputActionPhase phase, object value = null)
        {
            foreach (InputAction a in enabledActions.Where(a => a.name == name).ToList())
                (phase == InputActionPhase.Started ? a.started : phase == InputActionPhase.Performed ? a.performed : a.canceled)
                    ?.Invoke(new CallbackContext(phase, value));
        }

        public struct CallbackContext
        {
            readonly object value;

            internal CallbackContext(InputActionPhase phase, object value)
            {
                this.phase = phase;
                this.value = value;
            }

            public InputActionPhase phase { get; }

            public TValue ReadValue<TValue>() where TValue : struct => value is TValue v ? v : default;
        }
    }
}
