// The start: does the engine's part for the game's scripts. It registers a builder for each scene, loads scene 0,
// runs frames, and carries out typed commands (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

namespace Example
{
    /// <summary>
    /// Launcher runs the game from typed lines. Boot resets the statics and the Host, registers the
    /// three scene builders, loads scene 0 and runs one frame. Exec sends both Host.Out and
    /// Console.Out into one buffer, passes the trimmed line to Run, and returns what was printed.
    /// Run takes the first word as the command. Most commands act through Host or the input classes
    /// and then call Host.Frame, so the game reacts within one frame. Show and ShowObject only read
    /// live objects and print them, and Mover and Driven pick what walks into triggers and what
    /// Stick steers.
    /// </summary>
    public static class Launcher
    {
        /// <summary>A fresh engine, the scene builders registered, scene 0 loaded and its first frame run.</summary>
        public static void Boot(string prefsFile = null)
        {
            // Statics are put back before anything else. This way a second Boot in the same
            // process starts from the values captured at the first Boot.
            RestoreStatics();
            Host.Reset();
            if (prefsFile != null) PlayerPrefs.FilePath = prefsFile;
            // When DEVICE_RAM_MB is set, it replaces SystemInfo.systemMemorySize. It must be an
            // integer in invariant format, for example "2048".
            var ram = Environment.GetEnvironmentVariable("DEVICE_RAM_MB");
            if (ram != null) SystemInfo.systemMemorySize = int.Parse(ram, CultureInfo.InvariantCulture);
            // These indices are the ones Host.LoadScene and Host.SceneName use, so Show prints
            // "scene 1 City" once the city is loaded.
            Host.RegisterScene(0, "MainMenu", MainMenuScene.Build);
            Host.RegisterScene(1, "City", CityScene.Build);
            Host.RegisterScene(2, "Shop", ShopScene.Build);
            Host.LoadScene(0);
            Host.Frame();
        }

        /// <summary>
        /// Holds pairs of a field and its value, recorded on the first RestoreStatics call. It is
        /// null until then.
        /// </summary>
        static List<(FieldInfo, object)> statics;
        /// <summary>A new start begins with the scripts' static fields as a new process has them.</summary>
        static void RestoreStatics()
        {
            // Covers every static field declared on a non-generic-definition type in the scripts'
            // assembly. Const and readonly fields are left out, since they cannot be set later.
            var fields = typeof(GameManager).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly);
            // The first call only records the values. Every later call writes those recorded
            // values back.
            if (statics == null) { statics = fields.Select(f => (f, f.GetValue(null))).ToList(); return; }
            foreach (var (f, v) in statics) f.SetValue(null, v);
        }

        /// <summary>Carries out one command line and returns what it printed.</summary>
        public static string Exec(string line)
        {
            var sw = new StringWriter();
            var oldOut = Host.Out; var oldConsole = Console.Out;
            // Both writers point at the same buffer, so Host output and plain Console.WriteLine
            // calls come back together. The finally block restores them even when Run throws.
            Host.Out = sw; Console.SetOut(sw);
            try { Run(line.Trim(), sw); }
            finally { Host.Out = oldOut; Console.SetOut(oldConsole); }
            return sw.ToString();
        }

        static void Run(string line, TextWriter o)
        {
            // Splitting at most in two keeps the rest of the line as the argument: "click Item 3"
            // gives "click" and "Item 3". Blank lines and lines starting with # do nothing.
            var p = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0 || p[0].StartsWith("#")) return;
            string arg = p.Length > 1 ? p[1].Trim() : "";
            switch (p[0])
            {
                case "click": Click(arg, o); break;
                case "enter": case "leave": Trigger(arg, p[0] == "enter", o); break;
                // Invariant parsing makes "wait 0.5" mean half a second whatever the machine's
                // culture.
                case "wait": Host.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                case "stick":
                    // Expects two numbers, X then Y, for example "stick 0 1" for full forward.
                    var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                    Stick(xy[0], xy[1]); Host.Frame(); break;
                case "press": CrossPlatformInputManager.SetButtonDown(arg); Host.Frame(); break;
                case "release": CrossPlatformInputManager.SetButtonUp(arg); Host.Frame(); break;
                case "drag":
                    var d = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                    // With two numbers the pointer is dragged by that vector. Any other count,
                    // including a bare "drag", lifts it.
                    if (d.Length == 2) Input.Drag(new Vector2(d[0], d[1])); else Input.Lift();
                    Host.Frame(); break;
                case "tap": // a tap on a 3D object: Unity sends OnMouseUp to the scripts of the collider's object
                    // The object must be active and carry a Collider. DontRequireReceiver lets the
                    // message pass even when no script handles OnMouseUp.
                    var tapped = Active(arg);
                    if (tapped == null || tapped.GetComponent<Collider>() == null) o.WriteLine("[no active collider " + arg + "]");
                    else { tapped.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver); Host.Frame(); }
                    break;
                case "slide": Slide(arg, o); break;
                // Key names are matched without regard to case, so "key escape" gives
                // KeyCode.Escape.
                case "key": Input.TapKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); Host.Frame(); break;
                case "show": if (arg == "") Show(o); else ShowObject(arg, o); break;
                // Sets the flag that Program's read loop checks before reading the next line.
                case "quit": Host.QuitRequested = true; break;
                default: o.WriteLine("[unknown command " + p[0] + "]"); break;
            }
        }

        /// <summary>
        /// Returns the first active object with exactly that name, in Host.AllObjects order.
        /// </summary>
        static GameObject Active(string name) => Host.AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        static void Click(string name, TextWriter o)
        {
            // "click NAME N" taps the N-th active button of that name (as `show` lists them), e.g. tray items.
            var p = name.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // N counts from 1: "click Item 3" skips two matching buttons.
            int nth = p.Length > 1 ? int.Parse(p[1], CultureInfo.InvariantCulture) : 1;
            name = p[0];
            // Only active objects that carry a Button count toward N. Inactive or button-less
            // namesakes are passed over before counting.
            var b = Host.AllObjects().Where(g => g.activeInHierarchy && g.name == name).Select(g => g.GetComponent<Button>()).Where(x => x != null).Skip(nth - 1).FirstOrDefault();
            if (b == null) { o.WriteLine("[no active button " + name + "]"); return; }
            // A button that is not interactable is only reported. No handler runs and no frame
            // passes.
            if (!b.interactable) { o.WriteLine("[" + name + " is not interactable]"); return; }
            try { b.onClick.Invoke(); } // as in Unity, a handler's exception is logged and the game goes on
            catch (Exception ex) { Host.Report(ex, name + " onClick"); }
            // The frame runs even when the handler threw and was reported.
            Host.Frame();
        }

        /// <summary>Drags the active Slider NAME to VALUE: "slide NAME VALUE".</summary>
        static void Slide(string arg, TextWriter o)
        {
            var p = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var s = Active(p[0])?.GetComponent<Slider>();
            if (s == null) { o.WriteLine("[no active slider " + p[0] + "]"); return; }
            var v = float.Parse(p[1], CultureInfo.InvariantCulture);
            // Setting Slider.value invokes its onValueChanged listeners at once, so their
            // exceptions are caught here.
            try { s.value = v; } catch (Exception ex) { Host.Report(ex, p[0] + " onValueChanged"); }
            Host.Frame();
        }

        /// <summary>The player walks into (or out of) the trigger; "enter TRIGGER MOVER" names another mover.</summary>
        static void Trigger(string arg, bool enter, TextWriter o)
        {
            var p = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Trigger colliders are sorted first. If the object has no trigger collider, its first
            // plain collider is used instead.
            var trigger = Active(p[0])?.GetComponents<Collider>().OrderBy(c => c.isTrigger ? 0 : 1).FirstOrDefault();
            if (trigger == null) { o.WriteLine("[no active trigger " + p[0] + "]"); return; }
            // A second name picks that object's collider. Without one, the Mover delegate decides,
            // and it can be replaced because it is a public field.
            var mover = p.Length > 1 ? Active(p[1])?.GetComponent<Collider>() : Mover();
            if (mover == null) { o.WriteLine("[nothing to move into " + p[0] + "]"); return; }
            Host.Trigger(trigger, mover, enter);
            Host.Frame();
        }

        /// <summary>The player, or the vehicle it drives when the player is hidden inside it.</summary>
        public static Func<Collider> Mover = () =>
            Host.AllObjects().Where(g => g.activeInHierarchy && g.CompareTag("Player")).Select(g => g.GetComponent<Collider>()).FirstOrDefault(c => c != null)
            ?? Driven().Select(r => r.GetComponent<Collider>()).FirstOrDefault(c => c != null);

        /// <summary>The car the player drives: its RCC controller is on only while driven (CarScript.CarEngineRCC).</summary>
        static System.Collections.Generic.IEnumerable<RCC_CarControllerV3> Driven() =>
            UnityEngine.Object.FindObjectsOfType<RCC_CarControllerV3>().Where(r => r.enabled);

        /// <summary>
        /// The same X and Y go to every touch stick, to the cross-platform axes and to every driven
        /// car. Whichever input path a script reads sees the same push.
        /// </summary>
        public static void Stick(float x, float y)
        {
            foreach (var tc in UnityEngine.Object.FindObjectsOfType<TouchController>())
                foreach (var s in tc.sticks) s.SetAxes(x, y);
            CrossPlatformInputManager.SetAxis("Horizontal", x);
            CrossPlatformInputManager.SetAxis("Vertical", y);
            foreach (var car in Driven()) { car.steerInput = x; car.throttleInput = y; }
        }

        /// <summary>`show NAME`: every object named NAME (active or not), where it is, and the plain values (numbers,
        /// flags, states) of its scripts that are on, as the Inspector would show them.</summary>
        static void ShowObject(string name, TextWriter o)
        {
            // Inactive objects are included too, and marked "(inactive)".
            var gs = Host.AllObjects().Where(g => g.name == name).ToArray();
            if (gs.Length == 0) o.WriteLine("[no object " + name + "]");
            foreach (var g in gs)
            {
                o.WriteLine(name + (g.activeInHierarchy ? "" : " (inactive)") + " at " + g.transform.position);
                // Only enabled scripts from outside the engine's assembly are listed. For each,
                // only public instance fields of primitive or enum type are printed, for example
                // "walkSpeed=1.5".
                foreach (var mb in g.GetComponents<MonoBehaviour>().Where(m => m.enabled && m.GetType().Assembly != typeof(MonoBehaviour).Assembly))
                    o.WriteLine("  " + mb.GetType().Name + ": " + string.Join(", ", mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                        .Where(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum).Select(f => f.Name + "=" + Convert.ToString(f.GetValue(mb), CultureInfo.InvariantCulture))));
            }
        }

        /// <summary>What the screen would show: the scene, the active panels, every active Text and Button.</summary>
        public static void Show(TextWriter o)
        {
            // "(paused)" appears only when timeScale is exactly zero.
            o.WriteLine("scene " + Host.ActiveScene + " " + Host.SceneName(Host.ActiveScene) + (Time.timeScale == 0f ? " (paused)" : ""));
            var live = Host.AllObjects().Where(g => g.activeInHierarchy).ToArray();
            // A panel is any active object whose name contains "panel", in any case.
            o.WriteLine("panels: " + string.Join(", ", live.Where(g => g.name.IndexOf("panel", StringComparison.OrdinalIgnoreCase) >= 0).Select(g => g.name)));
            // Empty texts are skipped, and line breaks print as " / " to keep each text on one
            // line.
            foreach (var t in live.SelectMany(g => g.GetComponents<Text>()).Where(t => t.enabled && !string.IsNullOrEmpty(t.text)))
                o.WriteLine("  " + t.name + ": " + t.text.Replace("\n", " / "));
            var player = live.FirstOrDefault(g => g.CompareTag("Player"));
            if (player != null) o.WriteLine("player at " + player.transform.position);
            // Cameras under a GUIManager are left out. A third-person camera also shows its
            // current state name.
            o.WriteLine("cameras: " + string.Join(", ", live.SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled && c.GetComponentInParent<GUIManager>() == null)
                .Select(c => c.name + " (" + (c.GetComponent<v3rdPersonCamera>() != null ? c.GetComponent<v3rdPersonCamera>().currentStateName + ", " : "") + "far " + c.farClipPlane + ")")));
            var hp = player?.GetComponent<Invector.vCharacter>();
            if (hp != null) o.WriteLine("player health " + hp.currentHealth);
            var fs = live.Select(g => g.GetComponent<FelonySystem>()).FirstOrDefault(f => f != null);
            // Heat is printed only when it is above zero.
            if (fs != null && fs.current_heatLevel > 0) o.WriteLine("heat " + fs.current_heatLevel + ", police chasing " + fs._PoliceMenBehindTony.Count);
            // Enemies are listed only when they have seen the player, are dead, or are below full
            // health. The health bar is shown as its x scale, for example "bar 0.5".
            foreach (var e in live.Select(g => g.GetComponent<EnemyAI_Alternate>()).Where(e => e != null && e.hm != null && (e.playerDetected || e.isDead || e.hm.health < e.hm.maxHealth)))
            {
                var bar = e.GetComponentInChildren<EnemyHealthBarScript>();
                o.WriteLine("  " + e.name + ": health " + e.hm.health + "/" + e.hm.maxHealth + (bar != null ? ", bar " + bar.transform.localScale.x.ToString("0.##", CultureInfo.InvariantCulture) : "") + (e.isDead ? ", dead" : e.playerDetected ? ", chasing" : ""));
            }
            // With no active Player-tagged object, a city player that has a parent is taken to be
            // inside a vehicle. The nearest Rigidbody from that parent upward is reported.
            if (player == null && CityScene.Player && CityScene.Player.transform.parent)
            {
                var rb = CityScene.Player.transform.parent.GetComponentInParent<Rigidbody>();
                var rcc = rb ? rb.GetComponent<RCC_CarControllerV3>() : null;
                if (rb) o.WriteLine("player inside " + rb.name + " at " + rb.transform.position + ", drag " + rb.drag + (rcc ? ", fuel " + rcc.fuelTank.ToString("0.#", CultureInfo.InvariantCulture) : ""));
            }
            // Lists every Button on active objects and marks those that are not interactable with
            // "(x)".
            o.WriteLine("buttons: " + string.Join(", ", live.SelectMany(g => g.GetComponents<Button>()).Select(b => b.name + (b.interactable ? "" : "(x)"))));
        }
    }
}
