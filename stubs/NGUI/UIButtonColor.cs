// Stand-in for NGUI: UIButtonColor, which tints a button's widget by its state. Keeps the state and
// the default colour; the default colour is the widget's colour while the state is Normal.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    private State stateValue = State.Normal;
    private bool defaultColorSet;
    private Color defaultColorValue = Color.white;

    internal State state { get { return stateValue; } }

    /// <summary>The colour of the widget on this object in the Normal state (at first, the widget's own).</summary>
    public Color defaultColor
    {
        get
        {
            if (!defaultColorSet)
            {
                UIWidget w = GetComponent<UIWidget>();
                if (w != null) defaultColorValue = w.color;
                defaultColorSet = true;
            }
            return defaultColorValue;
        }
        set
        {
            defaultColorValue = value;
            defaultColorSet = true;
            UIWidget w = GetComponent<UIWidget>();
            if (w != null && stateValue == State.Normal) w.color = value;
        }
    }

    public virtual void SetState(State state, bool instant)
    {
        stateValue = state;
    }
}
