/*
 * The start's commands: feed keys, mouse and typed text to the engine stand-in, run frames of
 * 1/60 s, and print the screen (show) or the objects in the world (scene).
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Keeps no state of its own: each Run call acts on Host, and the printouts read whatever
    /// objects Host holds at that moment.
    /// </summary>
    public static class Commands
    {
        public const string Usage = "Commands: type TEXT, press KEY, hold KEY, release KEY, mouse DX DY, wait SECONDS, show, scene.";

        /// <summary>
        /// Takes one input line; the first word picks the command and must match exactly, with no
        /// case folding. For example, "type hello world" gives the command "type" and the argument
        /// "hello world".
        /// </summary>
        public static void Run(string line)
        {
            // A split limit of 2 keeps the argument's own spaces. Leading spaces are trimmed
            // first, so an indented command still matches.
            string[] parts = line.TrimStart().Split(' ', 2);
            string argument = parts.Length > 1 ? parts[1] : "";
            switch (parts[0])
            {
                // A blank or all-space line does nothing and runs no frame.
                case "":
                    break;
                case "type":
                    Host.Type(argument);
                    Host.Frame();
                    break;
                case "press":
                case "hold":
                case "release":
                    // Key names match ignoring case, so "space" works. IsDefined rejects numbers
                    // such as "999", which TryParse accepts as an enum value.
                    if (!Enum.TryParse(argument.Trim(), true, out KeyCode key) || !Enum.IsDefined(key))
                    {
                        Console.WriteLine("Unknown key: " + argument);
                        break;
                    }
                    // press and hold put the key down and release lets it up, each followed by one
                    // frame. press then lets the key up in a second frame, so it spans two frames,
                    // while hold leaves the key down until a release.
                    Host.SetKey(key, parts[0] != "release");
                    Host.Frame();
                    if (parts[0] != "press") break;
                    Host.SetKey(key, false);
                    Host.Frame();
                    break;
                case "mouse":
                    // Reads dx and dy from the argument, ignoring runs of spaces; numbers after
                    // the second are not used.
                    float[] delta = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Number).ToArray();
                    Host.MoveMouse(delta[0], delta[1]);
                    Host.Frame();
                    break;
                case "wait":
                    // The argument is a number of seconds, handed to Host.Run; no extra frame is
                    // added here.
                    Host.Run(Number(argument));
                    break;
                case "show":
                    foreach (GameObject root in Roots()) Show(root);
                    Console.WriteLine($"Cursor: {Cursor.lockState}, {(Cursor.visible ? "visible" : "hidden")}");
                    break;
                case "scene":
                    // Leaves out the root named Canvas, which SceneBuilder gives the UI, so scene
                    // lists only the world.
                    foreach (GameObject root in Roots().Where(r => r.name != "Canvas")) Describe(root, "");
                    break;
                default:
                    Console.WriteLine("Unknown command: " + line + ". " + Usage);
                    break;
            }
        }

        /// <summary>
        /// Invariant culture makes the decimal point a dot on any machine; text that is not a
        /// number throws.
        /// </summary>
        static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        /// <summary>
        /// Takes only active top-level objects; the recursive walks reach their children.
        /// </summary>
        static GameObject[] Roots() => Host.Objects.Where(o => o.transform.parent == null && o.activeSelf).ToArray();

        /// <summary>
        /// Prints two decimals, turning negative zero into 0 so it shows as 0.00 rather than -0.00;
        /// for example 1.234 gives 1.23.
        /// </summary>
        static string Format(float value) => (value == 0 ? 0f : value).ToString("0.00", CultureInfo.InvariantCulture);

        static string ColorName(Color c)
        {
            string[] names = { "white", "black", "grey", "green", "clear" };
            Color[] colors = { Color.white, Color.black, Color.grey, Color.green, Color.clear };
            // Channels must match exactly, so grey is recognised only at 0.5 in r, g and b; any
            // other colour prints with Color.ToString.
            int i = Array.FindIndex(colors, k => k.r == c.r && k.g == c.g && k.b == c.b && k.a == c.a);
            return i >= 0 ? names[i] : c.ToString();
        }

        // The screen: every enabled Text with its text, every enabled Image with its colour and x scale.
        static void Show(GameObject go)
        {
            // An inactive object hides its whole subtree, because the recursion stops here.
            if (!go.activeSelf) return;
            foreach (Text text in go.GetComponents<Text>().Where(t => t.enabled && t.text != ""))
                Console.WriteLine($"{go.name}: {text.text}");
            foreach (Image image in go.GetComponents<Image>().Where(i => i.enabled))
                Console.WriteLine($"{go.name} [{ColorName(image.color)}, x {Format(image.rectTransform.localScale.x)}]");
            for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject);
        }

        // One line an active object: its path, world position, rotation and the state of its parts.
        static void Describe(GameObject go, string path)
        {
            if (!go.activeSelf) return;
            path += go.name;
            Transform t = go.transform;
            // The path joins names from the root with slashes, for example
            // PlayerObject/PlayerCamera/PunchHitBox.
            string line = path + " " + t.position;
            if (t.rotation.eulerAngles != Vector3.zero) line += " rot " + t.rotation.eulerAngles;
            // Each component adds at most one segment. When a guard fails, such as for a Rigidbody
            // at rest or a disabled agent, no later case matches that component, so it adds
            // nothing.
            foreach (Component c in go.GetComponents<Component>())
                switch (c)
                {
                    case Animator a:
                        // A disabled animator is marked off, and the names from
                        // Host.TrueParameters follow, joined by spaces.
                        line += $" | animator{(a.enabled ? "" : " off")}: " + string.Join(" ", Host.TrueParameters(a));
                        break;
                    case Animation a:
                        line += " | animation: " + Host.PlayingClip(a);
                        break;
                    case Light l:
                        line += " | light " + ColorName(l.color);
                        break;
                    case Camera cam when cam.depthTextureMode != DepthTextureMode.None:
                        line += " | depth texture " + cam.depthTextureMode;
                        break;
                    case ParticleSystem p:
                        line += $" | particles {(p.isPlaying ? "playing" : "stopped")} {p.main.simulationSpace}";
                        break;
                    case Rigidbody r when r.angularVelocity != Vector3.zero || r.centerOfMass != Vector3.zero:
                        line += $" | spin {r.angularVelocity} centre of mass {r.centerOfMass}";
                        break;
                    case NavMeshAgent n when n.enabled:
                        line += " | agent speed " + Format(n.speed);
                        break;
                    case Renderer r:
                        foreach (var f in r.materials.Where(m => m != null).SelectMany(Host.Floats))
                            line += $" | {f.name} {Format(f.value + 0f)}";
                        break;
                    case MeshFilter m when m.mesh.vertices.Length > 0:
                        float[] heights = m.mesh.vertices.Select(v => v.y).ToArray();
                        // The triangle list holds three indices per triangle, hence the division
                        // by 3. The heights are the lowest and highest local vertex y.
                        line += $" | mesh {m.mesh.vertices.Length} vertices, {m.mesh.triangles.Length / 3} triangles, heights {Format(heights.Min())} to {Format(heights.Max())}";
                        break;
                }
            Console.WriteLine(line);
            for (int i = 0; i < t.childCount; i++) Describe(t.GetChild(i).gameObject, path + "/");
        }
    }
}
