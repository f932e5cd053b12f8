/*
 * Drives the example's own scene and commands the way a player does, and reads back what the
 * screen shows. The engine stand-in's state is shared, so the tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Example;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    static class Play
    {
        // Loads a fresh copy of the example's scene 0 and runs its first frame.
        public static void NewScene(string scoresUrl = null)
        {
            // Keys held when an earlier test stopped are let go first.
            foreach (KeyCode key in Enum.GetValues<KeyCode>()) Host.SetKey(key, false);
            Host.Frame();
            SceneBuilder.ScoresUrl = scoresUrl;
            Host.RegisterScene(0, SceneBuilder.Build);
            Host.LoadScene(0);
            Host.Frame();
        }

        // Runs example commands as typed and returns what they printed, logs included.
        public static string Run(params string[] commands)
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                foreach (string command in commands) Commands.Run(command);
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        // A new scene where Ann has started as the class (Fighter, Caster or Hunter), a second in.
        public static string Start(string playerClass = "Fighter", string scoresUrl = null)
        {
            NewScene(scoresUrl);
            int downs = Array.IndexOf(new[] { "Fighter", "Caster", "Hunter" }, playerClass);
            return Run(new[] { "type Ann", "press Return" }.Concat(Enumerable.Repeat("press S", downs))
                .Concat(new[] { "press Return", "wait 1" }).ToArray());
        }

        // Holds a key for the given time, then lets it go.
        public static string Hold(string key, float seconds) => Run("hold " + key, "wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture), "release " + key);

        // A loopback port nothing listens on, for the scores server stand-in.
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public static GameObject Object(string name) => Host.Objects.First(o => o.name == name);

        public static T Get<T>(string name) => Object(name).GetComponent<T>();

        // The line `show` prints for the named text ("Name: text") or image ("Name [colour, x 1.00]"); null when hidden.
        public static string Screen(string name) => Run("show").Split('\n').Select(l => l.TrimEnd('\r'))
            .FirstOrDefault(l => l.StartsWith(name + ": ") || l.StartsWith(name + " ["));
    }
}
