// Stand-in for Unity Standard Assets' CrossPlatformInputManager (no Unity here): virtual buttons and axes, pressed, released and set by whoever drives the input (the start's `press`/`release` commands).
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        private class VirtualButton
        {
            public bool pressed;
            public int pressedFrame = -1;
            public int releasedFrame = -1;
        }

        private static readonly Dictionary<string, VirtualButton> buttons = new Dictionary<string, VirtualButton>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void SetButtonDown(string name)
        {
            VirtualButton button = Button(name);
            if (button.pressed)
                return;
            button.pressed = true;
            button.pressedFrame = Time.frameCount;
        }

        public static void SetButtonUp(string name)
        {
            VirtualButton button = Button(name);
            if (!button.pressed)
                return;
            button.pressed = false;
            button.releasedFrame = Time.frameCount;
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        public static bool GetButton(string name)
        {
            return Button(name).pressed;
        }

        // True only during the frame that follows the press.
        public static bool GetButtonDown(string name)
        {
            return Button(name).pressedFrame == Time.frameCount - 1;
        }

        // True only during the frame that follows the release.
        public static bool GetButtonUp(string name)
        {
            return Button(name).releasedFrame == Time.frameCount - 1;
        }

        public static float GetAxis(string name)
        {
            float value;
            return axes.TryGetValue(name, out value) ? value : 0f;
        }

        private static VirtualButton Button(string name)
        {
            VirtualButton button;
            if (!buttons.TryGetValue(name, out button))
            {
                button = new VirtualButton();
                buttons[name] = button;
            }
            return button;
        }
    }
}
