/*
 * The start. Registers the arena as scene 0, loads it and plays it from commands read one a line
 * from standard input, typed or piped, until the input ends.
 */
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--scores") SceneBuilder.ScoresUrl = args[i + 1].TrimEnd('/');
            Host.RegisterScene(0, SceneBuilder.Build);
            Host.LoadScene(0);
            Host.Frame();
            Console.WriteLine("Scene 0 loaded. " + Commands.Usage);
            string line;
            while ((line = Console.ReadLine()) != null) Commands.Run(line);
        }
    }
}
