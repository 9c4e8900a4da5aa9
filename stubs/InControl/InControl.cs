// Stand-in for InControl (input library): PlayerActionSet/PlayerAction with keyboard bindings read
// from the UnityEngine Input stand-in, controller bindings read from attached InputDevices, Load
// of the bindings string, and InputManager with its device list and attach/detach events.
// No controllers are attached unless a host or test calls InputManager.AttachDevice; a host presents
// the keyboard as a device, as InControl's keyboard profiles do, with UnityInputDevice.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace InControl
{
    public enum Key { A, D, S, Space, Return, LeftShift, RightShift, UpArrow, DownArrow, LeftArrow, RightArrow }

    public enum InputControlType
    {
        LeftStickX, LeftStickY, LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight,
        DPadUp, DPadDown, DPadLeft, DPadRight,
        Action1, Action2, Action3, Action4,
        LeftBumper, RightBumper, LeftTrigger, RightTrigger,
        Command, Menu
    }

    public enum InputDeviceClass { Unknown, Keyboard, Controller }

    /// <summary>A control with a value this frame and last frame; pressed when the value is above 0.5.</summary>
    public abstract class OneAxisInputControl
    {
        const float Threshold = 0.5f;
        int clearedFrame = -1;

        // The value now and at the end of the previous frame.
        internal abstract void Read(out float now, out float before);

        public float Value { get { float n, b; Read(out n, out b); return n; } }
        public bool IsPressed { get { return Value > Threshold; } }
        public bool WasPressed { get { float n, b; Read(out n, out b); return n > Threshold && b <= Threshold && !Cleared; } }
        public bool WasReleased { get { float n, b; Read(out n, out b); return n <= Threshold && b > Threshold && !Cleared; } }

        bool Cleared { get { return clearedFrame == Time.frameCount; } }

        /// <summary>No press or release is reported for the rest of this frame.</summary>
        public void ClearInputState() { clearedFrame = Time.frameCount; }

        public static implicit operator float(OneAxisInputControl control) { return ReferenceEquals(control, null) ? 0f : control.Value; }
    }

    /// <summary>A device control. Its value persists until SetValue; the previous frame's value is kept lazily.</summary>
    public class InputControl : OneAxisInputControl
    {
        public readonly InputControlType Target;
        readonly InputDevice device;
        readonly InputControl axis;     // for stick directions: derived from this axis
        readonly float sign;
        float value, lastValue, pending;
        bool hasPending;
        int frame = int.MinValue;

        internal InputControl(InputDevice device, InputControlType target, InputControl axis = null, float sign = 1f)
        {
            this.device = device; Target = target; this.axis = axis; this.sign = sign;
        }

        void Sync()
        {
            int f = Time.frameCount;
            if (f != frame)
            {
                lastValue = value;
                if (hasPending) { value = pending; hasPending = false; }
                frame = f;
            }
        }

        internal override void Read(out float now, out float before)
        {
            KeyCode? key = device.KeyOf(Target);
            if (key != null)
            {
                KeyCode k = key.Value;
                now = Input.GetKey(k) ? 1f : 0f;
                before = (Input.GetKey(k) && !Input.GetKeyDown(k)) || Input.GetKeyUp(k) ? 1f : 0f;
                return;
            }
            if (axis != null)
            {
                float n, b;
                axis.Read(out n, out b);
                now = Mathf.Max(0f, sign * n); before = Mathf.Max(0f, sign * b);
                return;
            }
            Sync();
            now = value; before = lastValue;
        }

        /// <summary>
        /// Sets the control's value (buttons 0 or 1, axes -1..1). As InControl reads the devices at
        /// the start of a frame, the next frame sees it.
        /// </summary>
        public void SetValue(float newValue)
        {
            if (axis != null) { axis.SetValue(sign * newValue); return; }
            if (device == InputDevice.Null) return;
            Sync();
            if ((hasPending ? pending : value) != newValue) device.LastChangeFrame = Time.frameCount + 1;
            pending = newValue;
            hasPending = true;
        }
    }

    public class InputDevice
    {
        public static readonly InputDevice Null = new InputDevice("None", InputDeviceClass.Unknown);

        public string Name;
        public InputDeviceClass DeviceClass;
        internal virtual int LastChangeFrame { get; set; } = int.MinValue;
        internal virtual KeyCode? KeyOf(InputControlType control) { return null; }
        internal readonly Dictionary<InputControlType, InputControl> controls = new Dictionary<InputControlType, InputControl>();

        public InputDevice(string name, InputDeviceClass deviceClass = InputDeviceClass.Controller)
        {
            Name = name; DeviceClass = deviceClass;
        }

        public InputControl GetControl(InputControlType type)
        {
            InputControl c;
            if (controls.TryGetValue(type, out c)) return c;
            switch (type)
            {
                case InputControlType.LeftStickLeft: c = new InputControl(this, type, GetControl(InputControlType.LeftStickX), -1f); break;
                case InputControlType.LeftStickRight: c = new InputControl(this, type, GetControl(InputControlType.LeftStickX), 1f); break;
                case InputControlType.LeftStickDown: c = new InputControl(this, type, GetControl(InputControlType.LeftStickY), -1f); break;
                case InputControlType.LeftStickUp: c = new InputControl(this, type, GetControl(InputControlType.LeftStickY), 1f); break;
                default: c = new InputControl(this, type); break;
            }
            controls[type] = c;
            return c;
        }

        public void Vibrate(float intensity) { }
        public void StopVibration() { }

        public InputControl LeftStickX { get { return GetControl(InputControlType.LeftStickX); } }
        public InputControl LeftStickY { get { return GetControl(InputControlType.LeftStickY); } }
        public InputControl Action1 { get { return GetControl(InputControlType.Action1); } }
        public InputControl Action2 { get { return GetControl(InputControlType.Action2); } }
        public InputControl Action3 { get { return GetControl(InputControlType.Action3); } }
        public InputControl Action4 { get { return GetControl(InputControlType.Action4); } }

        public bool AnyButtonWasPressed
        {
            get
            {
                foreach (KeyValuePair<InputControlType, InputControl> kv in controls)
                    if (kv.Key >= InputControlType.DPadUp && kv.Value.WasPressed) return true;
                return false;
            }
        }

        public override string ToString() { return Name; }
    }

    /// <summary>
    /// A device read from keys, as a keyboard profile presents the keyboard: each mapped control reads
    /// its keys; the device counts as changed on the frame one of them goes down or up.
    /// </summary>
    public class UnityInputDevice : InputDevice
    {
        readonly Dictionary<InputControlType, KeyCode> keys;

        public UnityInputDevice(string name, Dictionary<InputControlType, KeyCode> keys) : base(name, InputDeviceClass.Keyboard)
        {
            this.keys = keys;
        }

        internal override KeyCode? KeyOf(InputControlType control)
        {
            KeyCode k;
            return keys.TryGetValue(control, out k) ? k : (KeyCode?)null;
        }

        internal override int LastChangeFrame
        {
            get
            {
                foreach (KeyCode k in keys.Values)
                    if (Input.GetKeyDown(k) || Input.GetKeyUp(k)) return Time.frameCount;
                return int.MinValue;
            }
            set { }
        }
    }

    public static class InputManager
    {
        static readonly List<InputDevice> devices = new List<InputDevice>();

        public static event Action<InputDevice> OnDeviceAttached;
        public static event Action<InputDevice> OnDeviceDetached;

        /// <summary>The attached device that changed last, or InputDevice.Null when none is attached.</summary>
        public static InputDevice ActiveDevice
        {
            get
            {
                InputDevice best = InputDevice.Null;
                foreach (InputDevice d in devices)
                    if (best == InputDevice.Null || d.LastChangeFrame >= best.LastChangeFrame) best = d;
                return best;
            }
        }

        public static void AttachDevice(InputDevice device)
        {
            if (device == null || devices.Contains(device)) return;
            device.LastChangeFrame = Time.frameCount;
            devices.Add(device);
            if (OnDeviceAttached != null) OnDeviceAttached(device);
        }

        public static void DetachDevice(InputDevice device)
        {
            if (!devices.Remove(device)) return;
            if (OnDeviceDetached != null) OnDeviceDetached(device);
        }

        /// <summary>As a new process: no devices, no handlers, no action sets; the devices' controls forget their state.</summary>
        internal static void Reset()
        {
            foreach (InputDevice d in devices) d.controls.Clear();
            devices.Clear();
            OnDeviceAttached = null;
            OnDeviceDetached = null;
            PlayerActionSet.live.Clear();
        }

        public static void ClearInputState()
        {
            foreach (PlayerActionSet set in PlayerActionSet.live) set.ClearInputState();
            foreach (InputDevice d in devices)
                foreach (InputControl c in d.controls.Values) c.ClearInputState();
        }
    }

    /// <summary>An action bound to keys and/or device controls; its value is the largest of its bindings.</summary>
    public class PlayerAction : OneAxisInputControl
    {
        public readonly string Name;
        public readonly PlayerActionSet Owner;
        internal readonly List<Key[]> keys = new List<Key[]>();
        internal readonly List<InputControlType> controls = new List<InputControlType>();

        internal PlayerAction(string name, PlayerActionSet owner) { Name = name; Owner = owner; }

        /// <summary>One binding: all the keys given held together.</summary>
        public void AddDefaultBinding(params Key[] keyCombo)
        {
            if (keyCombo != null && keyCombo.Length > 0) keys.Add((Key[])keyCombo.Clone());
        }

        public void AddDefaultBinding(InputControlType control)
        {
            if (!controls.Contains(control)) controls.Add(control);
        }

        public void ClearBindings() { keys.Clear(); controls.Clear(); }

        internal override void Read(out float now, out float before)
        {
            now = 0f; before = 0f;
            if (Owner.destroyed) return;
            foreach (Key[] combo in keys)
            {
                bool held = true, heldBefore = true;
                foreach (Key k in combo)
                {
                    KeyCode code = ToKeyCode(k);
                    held &= Input.GetKey(code);
                    // Held at the end of last frame: still held and not just pressed, or just released.
                    heldBefore &= (Input.GetKey(code) && !Input.GetKeyDown(code)) || Input.GetKeyUp(code);
                }
                if (held) now = 1f;
                if (heldBefore) before = 1f;
            }
            if (controls.Count == 0) return;
            InputDevice device = Owner.ActiveDevice;
            foreach (InputControlType t in controls)
            {
                float n, b;
                device.GetControl(t).Read(out n, out b);
                now = Mathf.Max(now, n); before = Mathf.Max(before, b);
            }
        }

        internal static KeyCode ToKeyCode(Key k)
        {
            switch (k)
            {
                case Key.A: return KeyCode.A;
                case Key.D: return KeyCode.D;
                case Key.S: return KeyCode.S;
                case Key.Space: return KeyCode.Space;
                case Key.Return: return KeyCode.Return;
                case Key.LeftShift: return KeyCode.LeftShift;
                case Key.RightShift: return KeyCode.RightShift;
                case Key.UpArrow: return KeyCode.UpArrow;
                case Key.DownArrow: return KeyCode.DownArrow;
                case Key.LeftArrow: return KeyCode.LeftArrow;
                default: return KeyCode.RightArrow;
            }
        }
    }

    public abstract class PlayerActionSet
    {
        internal static readonly List<PlayerActionSet> live = new List<PlayerActionSet>();
        readonly List<PlayerAction> actions = new List<PlayerAction>();
        internal bool destroyed;

        protected PlayerActionSet() { live.Add(this); }

        /// <summary>The device controller bindings read; null means InputManager.ActiveDevice.</summary>
        public InputDevice Device { get; set; }

        public InputDevice ActiveDevice { get { return Device ?? InputManager.ActiveDevice; } }

        public ReadOnlyCollection<PlayerAction> Actions { get { return actions.AsReadOnly(); } }

        protected PlayerAction CreatePlayerAction(string name)
        {
            PlayerAction a = new PlayerAction(name, this);
            actions.Add(a);
            return a;
        }

        public void ClearInputState() { foreach (PlayerAction a in actions) a.ClearInputState(); }

        /// <summary>Detaches the set: its actions read nothing from then on.</summary>
        public void Destroy() { destroyed = true; live.Remove(this); }

        /// <summary>Replaces the bindings of the actions named in "Action Name=Key:Space,Key:LeftShift+A,Control:Action1;Next Action=..."; unknown names and entries are skipped.</summary>
        public void Load(string data)
        {
            if (string.IsNullOrEmpty(data)) return;
            foreach (string entry in data.Split(';'))
            {
                int eq = entry.IndexOf('=');
                if (eq < 0) continue;
                PlayerAction a = actions.Find(x => x.Name == entry.Substring(0, eq));
                if (a == null) continue;
                a.ClearBindings();
                foreach (string part in entry.Substring(eq + 1).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    InputControlType t;
                    if (part.StartsWith("Key:"))
                    {
                        List<Key> combo = new List<Key>();
                        foreach (string name in part.Substring(4).Split('+'))
                        {
                            Key k;
                            if (Enum.TryParse(name, out k) && Enum.IsDefined(typeof(Key), k)) combo.Add(k); else { combo = null; break; }
                        }
                        if (combo != null) a.AddDefaultBinding(combo.ToArray());
                    }
                    else if (part.StartsWith("Control:") && Enum.TryParse(part.Substring(8), out t) && Enum.IsDefined(typeof(InputControlType), t)) a.AddDefaultBinding(t);
                }
            }
        }
    }
}
