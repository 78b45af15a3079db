// Stand-in for NGUI: UIToggle, a check box. A click (the host's `tap`) flips its value; each change
// runs the onChange list with UIToggle.current set to the toggle.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    /// <summary>The toggle whose onChange list is running, else null.</summary>
    public static UIToggle current;

    // Read-only, so that a copy made by Instantiate gets a list of its own.
    public readonly List<EventDelegate> onChange = new List<EventDelegate>();

    private bool valueState;

    public bool value
    {
        get { return valueState; }
        set
        {
            if (valueState == value) return;
            valueState = value;
            UIToggle previous = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = previous; }
        }
    }

    private void OnClick()
    {
        if (enabled) value = !value;
    }
}
