// Stand-in for Unity's UI, TextMeshPro, Timeline and SceneManagement packages and for Lean Touch, not their code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1;
    }

    public class Button : Component
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class ButtonClickedEvent
    {
        Action listeners;
        public void AddListener(Action call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.Playables
{
    public class PlayableDirector : Component
    {
        public bool played;

        public void Play()
        {
            played = true;
            Console.WriteLine("[timeline] " + gameObject.name + " plays");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int? pending;
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
    }
}

namespace Lean.Touch
{
    public class LeanFinger { }

    public static class LeanTouch
    {
        public static event Action<LeanFinger> OnFingerDown;
        public static void Tap() => OnFingerDown?.Invoke(new LeanFinger());
    }
}
