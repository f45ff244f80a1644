// Stand-in for the Input System package's InputAction: keyboard bindings such as "<Keyboard>/z",
// with started and performed on press and canceled on release.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        internal static readonly List<InputAction> enabledActions = new List<InputAction>();
        private readonly List<KeyCode> keys = new List<KeyCode>();

        public InputAction(string name = null, string binding = null)
        {
            this.name = name;
            if (binding != null)
                AddBinding(binding);
        }

        public string name { get; }
        public bool enabled => enabledActions.Contains(this);
        public event Action<CallbackContext> started, performed, canceled;

        public void AddBinding(string path) => keys.Add(Enum.Parse<KeyCode>(path.Substring(path.IndexOf('/') + 1), true));

        public void Enable()
        {
            if (!enabled)
                enabledActions.Add(this);
        }

        public void Disable() => enabledActions.Remove(this);

        /// <summary>Fired before Update, for the actions enabled when the frame began.</summary>
        internal static void Fire(ICollection<KeyCode> down, ICollection<KeyCode> up)
        {
            foreach (InputAction action in enabledActions.ToList())
            {
                if (action.keys.Any(down.Contains))
                {
                    action.started?.Invoke(default);
                    action.performed?.Invoke(default);
                }
                if (action.keys.Any(up.Contains))
                    action.canceled?.Invoke(default);
            }
        }

        public struct CallbackContext { }
    }
}
