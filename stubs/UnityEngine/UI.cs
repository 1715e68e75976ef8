// Stand-in for Unity's UI: Canvas, CanvasGroup and CanvasRenderer (UnityEngine), UIBehaviour (UnityEngine.EventSystems),
// the uGUI components of UnityEngine.UI (Graphic, Text, Image, Selectable, Button, Toggle, Slider, InputField,
// Dropdown) and UnityEngine.Events (UnityEvent, UnityAction). It keeps their state and runs their events; it draws
// nothing and takes no pointer input: a click is `button.onClick.Invoke()`, a toggle is `toggle.isOn = ...`.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Run-time listeners only; Invoke calls them in the order they were added.
    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.RemoveAll(c => c.Equals(call)); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.RemoveAll(c => c.Equals(call)); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in calls.ToArray()) c(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine
{
    /// <summary>
    /// An empty Behaviour in this stub, without any of Unity's Canvas properties such as renderMode
    /// or sortingOrder.
    /// </summary>
    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        private float groupAlpha = 1f;

        public float alpha { get { return groupAlpha; } set { groupAlpha = Mathf.Clamp01(value); } }
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    // Holds the alpha a Graphic is shown with; a CrossFadeAlpha moves it toward its target over time, read on GetAlpha.
    public class CanvasRenderer : Component
    {
        private float alpha = 1f;
        private bool fading;
        private bool fadeUnscaled;
        private float fadeFrom, fadeTo, fadeStart, fadeDuration;

        public void SetAlpha(float alpha)
        {
            // Cancels any running fade in this stub; in Unity a CrossFadeAlpha tween that is still
            // running goes on setting the alpha on later frames.
            fading = false;
            this.alpha = alpha;
        }

        public float GetAlpha()
        {
            if (fading)
            {
                // The fade moves only when GetAlpha is read, from the time since the fade began;
                // Unity's Graphic instead steps the alpha with a tween on each frame. For example,
                // a fade from 1 to 0 over 2 s that is read 0.5 s in gives t = 0.25 and an alpha of
                // 0.75.
                float t = (Now(fadeUnscaled) - fadeStart) / fadeDuration;
                if (t >= 1f)
                {
                    alpha = fadeTo;
                    fading = false;
                }
                else
                {
                    alpha = Mathf.Lerp(fadeFrom, fadeTo, t);
                }
            }
            return alpha;
        }

        internal void StartFade(float target, float duration, bool ignoreTimeScale)
        {
            float from = GetAlpha();
            if (duration <= 0f || from == target)
            {
                SetAlpha(target);
                return;
            }
            fading = true;
            fadeUnscaled = ignoreTimeScale;
            fadeFrom = from;
            fadeTo = target;
            fadeStart = Now(ignoreTimeScale);
            fadeDuration = duration;
        }

        private static float Now(bool unscaled) { return unscaled ? Time.unscaledTime : Time.time; }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private Color graphicColor = Color.white;

        public virtual Color color { get { return graphicColor; } set { graphicColor = value; } }

        // Unity gives every Graphic a CanvasRenderer.
        public CanvasRenderer canvasRenderer
        {
            get
            {
                CanvasRenderer cr = GetComponent<CanvasRenderer>();
                return cr != null ? cr : gameObject.AddComponent<CanvasRenderer>();
            }
        }

        private void Awake() { _ = canvasRenderer; }

        // Fades the CanvasRenderer's alpha from its current value to alpha over duration seconds (scaled time
        // unless ignoreTimeScale).
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            canvasRenderer.StartFade(alpha, duration, ignoreTimeScale);
        }
    }

    public class Text : Graphic
    {
        private string shown = "";

        public virtual string text { get { return shown; } set { shown = value ?? ""; } }
    }

    public class Image : Graphic
    {
        private float fill = 1f;

        public Sprite sprite { get; set; }
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        // Interactable itself and not held back by a CanvasGroup on it or above it.
        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            // Walks every ancestor. Unity's Selectable stops climbing at a CanvasGroup whose
            // ignoreParentGroups is set, and this stub's CanvasGroup has no such property.
            for (Transform t = transform; t != null; t = t.parent)
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.interactable) return false;
            return true;
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        private ButtonClickedEvent clicked;

        public ButtonClickedEvent onClick
        {
            get { return Owned.Get(this, ref clicked, _ => new ButtonClickedEvent()); }
            set { clicked = value; Owned.Give(this, value); }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        private bool on;
        private ToggleEvent changed;

        public ToggleEvent onValueChanged
        {
            get { return Owned.Get(this, ref changed, _ => new ToggleEvent()); }
            set { changed = value; Owned.Give(this, value); }
        }

        // Setting a different value invokes onValueChanged.
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(on);
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        private float min;
        private float max = 1f;
        private bool whole;
        private float current;
        private SliderEvent changed;

        /// <summary>
        /// Only stored in this stub; Unity's Slider moves this rect's anchors to show the value,
        /// which never happens here.
        /// </summary>
        public RectTransform fillRect { get; set; }

        public SliderEvent onValueChanged
        {
            get { return Owned.Get(this, ref changed, _ => new SliderEvent()); }
            set { changed = value; Owned.Give(this, value); }
        }

        public float minValue { get { return min; } set { min = value; Set(current); } }
        public float maxValue { get { return max; } set { max = value; Set(current); } }
        public bool wholeNumbers { get { return whole; } set { whole = value; Set(current); } }

        // Clamped to [minValue, maxValue] (rounded with wholeNumbers); a change invokes onValueChanged.
        public float value { get { return current; } set { Set(value); } }

        private void Set(float v)
        {
            v = Mathf.Clamp(v, min, max);
            if (whole) v = Mathf.Round(v);
            if (v == current) return;
            current = v;
            onValueChanged.Invoke(current);
        }
    }

    public class InputField : Selectable
    {
        private string content = "";
        private int limit;

        // 0 means no limit; a lower limit cuts the text already there.
        public int characterLimit
        {
            get { return limit; }
            set { limit = Math.Max(0, value); text = content; }
        }

        public string text
        {
            get { return content; }
            // Raises no event; Unity's InputField invokes onValueChanged when its text changes,
            // and this stub has no such event.
            set
            {
                string v = value ?? "";
                content = limit > 0 && v.Length > limit ? v.Substring(0, limit) : v;
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        private List<OptionData> optionList = new List<OptionData>();
        private int selected;
        private DropdownEvent changed;

        // A clone gets its own copy of the original's options.
        public List<OptionData> options
        {
            get
            {
                return Owned.Get(this, ref optionList, old =>
                {
                    var copy = new List<OptionData>();
                    if (old != null) foreach (OptionData o in old) copy.Add(new OptionData(o.text));
                    return copy;
                });
            }
            set { optionList = value; Owned.Give(this, value); }
        }

        public DropdownEvent onValueChanged
        {
            get { return Owned.Get(this, ref changed, _ => new DropdownEvent()); }
            set { changed = value; Owned.Give(this, value); }
        }

        // Clamped to the options' indices (ignored while there are none); a change invokes onValueChanged.
        public int value
        {
            get { return selected; }
            set
            {
                if (options.Count == 0) return;
                int v = Mathf.Clamp(value, 0, options.Count - 1);
                if (v == selected) return;
                selected = v;
                onValueChanged.Invoke(selected);
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            selected = 0;
        }

        public void AddOptions(List<string> options)
        {
            foreach (string s in options) this.options.Add(new OptionData(s));
        }
    }
}
