// Stand-in for Unity's UI, events and the Unity Ads service: data and callbacks only, nothing drawn
// and no ad fetched.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Component { public string text = ""; }
    public class CanvasGroup : Component { public float alpha = 1f; }
    public class ToggleGroup : Component { }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }

    public class Toggle : Component
    {
        public bool isOn;
        public ToggleGroup group;
        public UnityEvent onValueChanged = new UnityEvent();
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>Always ready; every ad shown reports result, Finished unless a test sets another.</summary>
    public static class Advertisement
    {
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId) { return true; }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("ad " + placementId + ": " + result);
            options.resultCallback(result);
        }
    }
}
