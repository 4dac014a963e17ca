// Stand-in for NGUI (Tasharen Entertainment's UI kit) as the game calls it: widgets keep their text, sprite, size, colour
// and alpha; tweens really move their value each frame and raise onFinished; UICamera turns the mouse or touch the host
// feeds into OnPress/OnClick/OnDrag/OnDragEnd messages on the collider under it. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class BetterList<T>
{
    public T[] buffer = new T[0];
    public int size;
    public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }
    public void Add(T item)
    {
        if (size == buffer.Length) Array.Resize(ref buffer, Math.Max(8, size * 2));
        buffer[size++] = item;
    }
    public void Clear() { size = 0; }
    public T[] ToArray() { T[] r = new T[size]; Array.Copy(buffer, r, size); return r; }
}

// what the inspector binds is a component's method by name, so a copied object calls its own copy
[Serializable]
public class EventDelegate
{
    public delegate void Callback();
    public MonoBehaviour target;
    public string methodName;
    [NonSerialized] Callback m_Callback;
    EventDelegate() { }
    public EventDelegate(Callback call)
    {
        m_Callback = call;
        target = call != null ? call.Target as MonoBehaviour : null;
        methodName = call != null ? call.Method.Name : null;
    }
    public void Execute()
    {
        if (m_Callback != null) { m_Callback(); return; }
        System.Reflection.MethodInfo m = target != null ? Engine.FindMethod(target.GetType(), methodName, 0) : null;
        if (m != null) m.Invoke(target, null);
    }
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }
}

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIPanel : UIRect
{
    float m_Alpha = 1f;
    public int depth;
    public override float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public int depth;
    public Pivot pivot = Pivot.Center;
    public override float alpha { get { return color.a; } set { color.a = Mathf.Clamp01(value); } }
    public Vector2 localSize { get { return new Vector2(width, height); } }
    /// <summary>
    /// Does nothing in this stub; in NGUI a sprite or texture widget resizes itself to its image's
    /// pixel size.
    /// </summary>
    public virtual void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UILabel : UIWidget
{
    public int fontSize = 20;
    [SerializeField] string m_Text = "";

    public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    /// <summary>
    /// Gives the raw text here; NGUI's processedText is the text after the label has wrapped it to
    /// fit.
    /// </summary>
    public string processedText { get { return m_Text; } }
    public void UpdateNGUIText() { NGUIText.s_Label = this; }

    // the printed size: half a font size for a narrow character, a whole one for a wide (CJK) one, one line a row
    public Bounds CalculateBounds()
    {
        string[] lines = m_Text.Split('\n');
        float w = 0f;
        foreach (string line in lines) w = Mathf.Max(w, NGUIText.LineWidth(line, fontSize));
        return new Bounds(Vector3.zero, new Vector3(w, lines.Length * fontSize, 0f));
    }
}

public static class NGUIText
{
    internal static UILabel s_Label;
    internal static float CharWidth(char c, int fontSize) { return c > 0x2E80 ? fontSize : fontSize * 0.5f; }
    internal static float LineWidth(string line, int fontSize)
    {
        float w = 0f;
        foreach (char c in line) w += CharWidth(c, fontSize);
        return w;
    }
    public static void Update(bool request) { }
    // the left and right edge of each printed character, as NGUI gives them
    public static void PrintExactCharacterPositions(string text, BetterList<Vector3> verts, BetterList<int> indices)
    {
        int fontSize = s_Label != null ? s_Label.fontSize : 20;
        float x = 0f, y = 0f;
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == '\n') { x = 0f; y -= fontSize; continue; }
            float w = CharWidth(text[i], fontSize);
            verts.Add(new Vector3(x, y, 0f));
            verts.Add(new Vector3(x + w, y, 0f));
            indices.Add(i);
            x += w;
        }
    }
}

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    UILabel m_Label;
    string m_Full;
    float m_Shown;
    bool m_Active;


    public void OnEnable()
    {
        m_Label = GetComponent<UILabel>();
        m_Full = null;
        m_Shown = 0f;
        m_Active = true;
    }

    public void Update()
    {
        if (!m_Active || m_Label == null) return;
        if (m_Full == null) m_Full = m_Label.text;
        m_Shown += charsPerSecond * Time.deltaTime;
        int n = Mathf.Min(m_Full.Length, (int)m_Shown);
        m_Label.text = m_Full.Substring(0, n);
        if (n >= m_Full.Length) Finish();
    }

    public void Finish()
    {
        if (!m_Active) return;
        m_Active = false;
        if (m_Full != null && m_Label != null) m_Label.text = m_Full;
        EventDelegate.Execute(onFinished);
    }
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>
    /// Only zeroes the local position here; NGUI moves the content back to its reset position
    /// within the scroll bounds.
    /// </summary>
    public void ResetPosition() { transform.localPosition = Vector3.zero; }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener l = go.GetComponent<UIEventListener>();
        return l != null ? l : go.AddComponent<UIEventListener>();
    }

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
}

public static class NGUITools
{
    public static readonly List<string> soundsPlayed = new List<string>();
    static NGUITools() { Engine.ResetHooks += () => soundsPlayed.Clear(); }

    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (GameObject go in Engine.AllObjects())
        {
            Camera c = go.GetComponent<Camera>();
            if (c != null && c.enabled && (c.cullingMask & mask) != 0 && go.GetComponent<UICamera>() != null) return c;
        }
        foreach (GameObject go in Engine.AllObjects())
        {
            Camera c = go.GetComponent<Camera>();
            if (c != null && c.enabled && (c.cullingMask & mask) != 0) return c;
        }
        return null;
    }

    public static AudioSource PlaySound(AudioClip clip)
    {
        if (clip != null) soundsPlayed.Add(clip.name);
        // Records the clip name and returns null instead of playing it; NGUI plays the clip
        // through an AudioSource and returns that source.
        return null;
    }
}

// NGUI's event camera: what the host feeds as mouse button 0 / the first touch becomes press, click and drag messages
public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 delta;
        public Vector2 totalDelta;
        public GameObject pressed;
        public bool dragStarted;
    }

    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static GameObject hoveredObject;
    public float mouseDragThreshold = 4f;
    Camera m_Camera;
    bool m_Down;

    void Awake() { m_Camera = GetComponent<Camera>(); }

    GameObject Raycast(Vector2 pos)
    {
        Ray ray = m_Camera.ScreenPointToRay(pos);
        RaycastHit[] hits = Physics.RaycastAll(ray.origin, ray.direction, float.PositiveInfinity, m_Camera.cullingMask);
        // The first hit is taken as Physics.RaycastAll returns them, in no set order; NGUI picks
        // among the hits by widget depth.
        return hits.Length > 0 ? hits[0].collider.gameObject : null;
    }

    void Update()
    {
        bool touching = Input.touchCount > 0;
        bool down = touching || Input.GetMouseButton(0);
        Vector2 pos = touching ? Input.GetTouch(0).position : (Vector2)Input.mousePosition;
        if (down && !m_Down)
        {
            currentTouch = new MouseOrTouch { pos = pos };
            currentTouch.pressed = Raycast(pos);
            hoveredObject = currentTouch.pressed;
            if (currentTouch.pressed != null) currentTouch.pressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        }
        else if (down && m_Down)
        {
            currentTouch.delta = pos - currentTouch.pos;
            currentTouch.pos = pos;
            currentTouch.totalDelta += currentTouch.delta;
            if (currentTouch.pressed != null && (currentTouch.dragStarted || currentTouch.totalDelta.magnitude > mouseDragThreshold))
            {
                currentTouch.dragStarted = true;
                if (currentTouch.delta != Vector2.zero) currentTouch.pressed.SendMessage("OnDrag", currentTouch.delta, SendMessageOptions.DontRequireReceiver);
            }
        }
        else if (!down && m_Down)
        {
            GameObject pressed = currentTouch.pressed;
            if (pressed != null)
            {
                if (currentTouch.dragStarted) pressed.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
                pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                if (!currentTouch.dragStarted && Raycast(pos) == pressed) pressed.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
            currentTouch.pressed = null;
        }
        m_Down = down;
    }
}
