// Stand-in for the EZ GUI controls: each keeps its state (Text, Color, Value, StateNum, active).
// A press (PressControl, from the start program or a test) calls the control's value-changed
// delegate; a radio button becomes checked. Panels show and hide. Scroll lists hold their items.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public interface IUIObject
{
    string name { get; set; }
    GameObject gameObject { get; }
    Transform transform { get; }
}

public delegate void EZValueChangedDelegate(IUIObject obj);

public class SpriteText : MonoBehaviour, ILibraryType
{
    public string text = string.Empty;
    public Color color = Color.white;
    public string Text { get { return text; } set { text = value ?? string.Empty; } }
    public Color Color { get { return color; } set { color = value; } }
    public void SetColor(Color c) { color = c; }
}

public class SimpleSprite : MonoBehaviour, ILibraryType
{
    public Color color = Color.white;
    public Color Color { get { return color; } set { color = value; } }
    public void SetColor(Color c) { color = c; }
    public new Renderer renderer { get { return GetComponent<Renderer>() ?? gameObject.AddComponent<Renderer>(); } }
}

public class AutoSpriteControlBase : MonoBehaviour, IUIObject, ILibraryType
{
    EZValueChangedDelegate changed;
    public string text = string.Empty;
    public Color color = Color.white;
    public bool controlIsEnabled = true;
    protected int state;
    /// <summary>Shows the control's state number (for a toggle, its state).</summary>
    public void SetState(int s) { state = s; }
    public virtual string Text { get { return text; } set { text = value ?? string.Empty; } }
    public Color Color { get { return color; } set { color = value; } }
    public void SetColor(Color c) { color = c; }
    public void SetValueChangedDelegate(EZValueChangedDelegate del) { changed = del; }

    /// <summary>What a touch on the control does: its state change, then its delegate.</summary>
    public virtual void Press()
    {
        if (changed != null) Engine.Guard(() => changed(this));
    }

    /// <summary>Presses the active control of that name in view; false when there is none.</summary>
    public static bool PressControl(string name)
    {
        var control = Engine.Objects.Where(g => g.activeInHierarchy && g.name == name && UIPanel.InView(g))
            .Select(g => g.GetComponent<AutoSpriteControlBase>()).FirstOrDefault(c => c != null && c.controlIsEnabled);
        if (control == null) return false;
        control.Press();
        return true;
    }
}

public class UIButton : AutoSpriteControlBase { }

public class UIRadioBtn : AutoSpriteControlBase
{
    public bool value;
    public int radioGroup;
    public bool Value
    {
        get { return value; }
        set
        {
            this.value = value;
            if (!value || transform.parent == null) return;
            foreach (Transform t in transform.parent)
            {
                var other = t.GetComponent<UIRadioBtn>();
                if (other != null && other != this && other.radioGroup == radioGroup) other.value = false;
            }
        }
    }
    public override void Press() { Value = true; base.Press(); }
}

public class UIStateToggleBtn : AutoSpriteControlBase
{
    public int stateCount = 2;
    public int StateNum { get { return state; } }
    public override void Press() { state = (state + 1) % stateCount; base.Press(); }
}

public class UISlider : AutoSpriteControlBase
{
    public float value;
    public float Value { get { return value; } set { this.value = Mathf.Clamp01(value); } }
}

public class UIProgressBar : AutoSpriteControlBase
{
    public float value;
    public float Value { get { return value; } set { this.value = Mathf.Clamp01(value); } }
}

/// <summary>A panel starts out of view. BringIn brings it in (activating it); Dismiss moves it out
/// of view and leaves it active, so its objects can still be found. What lies under a panel out
/// of view is off screen: it can't be pressed or pointed at.</summary>
public class UIPanel : MonoBehaviour, ILibraryType
{
    public bool shown;
    public static bool InView(GameObject g)
    {
        for (var t = g.transform; t != null; t = t.parent)
            if (t.gameObject.GetComponents<UIPanel>().Any(p => !p.shown)) return false;
        return true;
    }
    public void BringIn() { gameObject.SetActive(true); shown = true; }
    public void Dismiss() { shown = false; }
}

public class UIListItemContainer : MonoBehaviour, ILibraryType { }

public class UIScrollList : MonoBehaviour, ILibraryType
{
    readonly List<GameObject> items = new List<GameObject>();
    public void AddItem(GameObject item) { items.Add(item); item.transform.SetParent(transform); }
    public void RemoveItem(int i, bool destroy)
    {
        if (destroy) Destroy(items[i]);
        items.RemoveAt(i);
    }
}
