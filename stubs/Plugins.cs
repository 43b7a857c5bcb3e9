// Stand-ins for the game's plug-in libraries, none of which a package registry serves:
// SimpleJSON and JSONObject (hand on to System.Text.Json), DG.Tweening and LeanTween (move values
// over time in the engine stand-in's frame loop, on a linear curve), EtceteraAndroid (device
// dialogs, printed) and the analytics services (each event recorded and printed).
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace SimpleJSON
{
    public class JSONNode
    {
        JsonElement e;
        bool has;

        public JSONNode() { }
        public JSONNode(JsonElement element) { e = element; has = true; }

        public JSONNode this[string key]
        {
            get
            {
                JsonElement v;
                return has && e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out v) ? new JSONNode(v) : new JSONNode();
            }
        }
        public JSONNode this[int index]
        {
            get { return has && e.ValueKind == JsonValueKind.Array && index >= 0 && index < e.GetArrayLength() ? new JSONNode(e[index]) : new JSONNode(); }
        }
        public int Count
        {
            get
            {
                if (has && e.ValueKind == JsonValueKind.Array) { return e.GetArrayLength(); }
                int n = 0;
                if (has && e.ValueKind == JsonValueKind.Object) { foreach (JsonProperty p in e.EnumerateObject()) { n++; } }
                return n;
            }
        }
        public string Value
        {
            get
            {
                if (!has || e.ValueKind == JsonValueKind.Null) { return string.Empty; }
                return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            }
        }
        public bool AsBool
        {
            get { bool b; return has && (e.ValueKind == JsonValueKind.True || (bool.TryParse(Value, out b) && b) || AsInt != 0); }
        }
        public int AsInt
        {
            get { double d; return double.TryParse(Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? (int)d : 0; }
        }
        public static implicit operator string(JSONNode node) { return node == null || !node.has ? null : node.Value; }
        public override string ToString() { return has ? e.GetRawText() : string.Empty; }
    }

    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            using (JsonDocument doc = JsonDocument.Parse(text)) { return new JSONNode(doc.RootElement.Clone()); }
        }
    }
}

namespace DG.Tweening
{
    public enum Ease { Linear, OutBack, InBack }

    public delegate void TweenCallback();

    public class Tweener
    {
        internal Ease ease;
        internal TweenCallback onComplete;
        /// <summary>
        /// The ease is stored but never read, so every DOScale runs on a straight line; DOTween
        /// applies the chosen curve, with OutQuad as its default.
        /// </summary>
        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Tweener tween = new Tweener();
            Vector3 from = target.localScale, to = new Vector3(endValue, endValue, endValue);
            float elapsed = 0;
            Engine.AddTween(dt =>
            {
                if (!target) { return true; }
                elapsed += dt;
                float k = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
                target.localScale = from + (to - from) * k;
                if (k < 1) { return false; }
                if (tween.onComplete != null) { tween.onComplete(); }
                return true;
            });
            return tween;
        }
    }
}

public enum LeanTweenType { linear, easeInOutExpo }

public class LTDescr
{
    internal float delay;
    internal LeanTweenType ease;
    /// <summary>
    /// The ease is stored but never read, so moveY always moves linearly, while LeanTween would
    /// follow the chosen curve, such as easeInOutExpo.
    /// </summary>
    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
}

public static class LeanTween
{
    /// <summary>Moves the object's y to the value once the delay is over.</summary>
    public static LTDescr moveY(GameObject go, float to, float time)
    {
        LTDescr d = new LTDescr();
        float elapsed = 0, from = 0;
        bool begun = false;
        Engine.AddTween(dt =>
        {
            if (!go) { return true; }
            elapsed += dt;
            if (elapsed < d.delay) { return false; }
            if (!begun) { begun = true; from = go.transform.position.y; }
            float k = time <= 0 ? 1 : Math.Min(1, (elapsed - d.delay) / time);
            Vector3 p = go.transform.position;
            go.transform.position = new Vector3(p.x, from + (to - from) * k, p.z);
            return k >= 1;
        });
        return d;
    }
}

public class JSONObject
{
    Dictionary<string, object> fields = new Dictionary<string, object>();
    public void AddField(string name, string val) { fields[name] = val; }
    public void AddField(string name, int val) { fields[name] = val; }
    public override string ToString() { return JsonSerializer.Serialize(fields); }
}

public static class EtceteraAndroid
{
    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        Engine.Print("alert: " + title + " " + message + " [" + positiveButton + "] [" + negativeButton + "]");
    }
    public static void showToast(string text, bool useShortDuration) { Engine.Print("toast: " + text); }
}

public static class EtceteraAndroidManager
{
    public static event Action<string> alertButtonClickedEvent;

    /// <summary>The device's answer to the open alert: the text of the button pressed.</summary>
    public static void alertButtonClicked(string positiveButton)
    {
        if (alertButtonClickedEvent != null) { alertButtonClickedEvent(positiveButton); }
    }
    internal static void Reset() { alertButtonClickedEvent = null; }
}

public static class Analytics
{
    public static List<string> events = new List<string>();
    public static void LogEvent(string service, string text)
    {
        events.Add(service + ": " + text);
        Engine.Print("analytics " + service + ": " + text);
    }
}
