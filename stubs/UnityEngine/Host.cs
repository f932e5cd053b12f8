/*
 * The engine stand-in's side facing the host program (the part Unity's editor and player do):
 * registering scene builders, loading a scene, running frames, keeping prefabs out of play,
 * feeding keys, mouse and typed text, and declaring an Animator's clip events. Not a Unity API.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 60f;

        // The builder creates the scene's objects; they are enabled after it returns.
        public static void RegisterScene(int index, Action build) => Scene.builders[index] = build;

        public static void LoadScene(int index) => Scene.Load(index);

        public static void Frame() => Scene.Frame(FrameTime);

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
        }

        // Keeps an object (and its children) out of the scene, as a prefab asset is.
        public static void MakePrefab(GameObject go) => Scene.MakeAsset(go);

        public static IReadOnlyList<GameObject> Objects => Scene.objects;

        public static void SetKey(KeyCode key, bool down) => Input.Set(key, down);

        public static void MoveMouse(float dx, float dy) => Input.mouseDelta = new Vector2(dx, dy);

        public static void Type(string text)
        {
            InputField field = InputField.focused;
            if (field && field.gameObject.activeInHierarchy) field.text += text;
        }

        // When every condition holds ("name" true, "!name" false; a trigger counts once), the clip
        // plays: after each event's time, its method is called on every script of the Animator's object.
        public static void AddClipEvents(Animator animator, string[] conditions, params (float time, string method)[] events)
            => animator.AddClip(conditions, events);

        // What the host prints of state Unity keeps inside its components.
        public static IEnumerable<string> TrueParameters(Animator animator) => animator.TrueParameters;

        public static string PlayingClip(Animation animation) => animation.playing;

        public static IEnumerable<(string name, float value)> Floats(Material material)
            => material.floats.Select(f => (Shader.names[f.Key], f.Value));
    }
}
