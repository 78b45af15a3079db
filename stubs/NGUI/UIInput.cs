// Stand-in for NGUI: UIInput, a text field. Its label shows the value, or the default text while
// the value is empty. The host's `type` command sets the value, as typing would, and a change of
// the value runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    private UILabel labelValue;
    private string valueText = "";
    private string defaultTextValue = "";

    /// <summary>Run each time that the value changes.</summary>
    public List<EventDelegate> onChange = new List<EventDelegate>();

    /// <summary>The label that shows the text: the one set, else the UILabel on this object or
    /// under it; a field always has one, so one is added to this object if there is none.</summary>
    public UILabel label
    {
        get
        {
            if (labelValue == null)
            {
                labelValue = GetComponent<UILabel>();
                if (labelValue == null) labelValue = GetComponentInChildren<UILabel>(true);
                if (labelValue == null) labelValue = gameObject.AddComponent<UILabel>();
            }
            return labelValue;
        }
        set
        {
            labelValue = value;
            UpdateLabel();
        }
    }

    public string value
    {
        get { return valueText; }
        set
        {
            string old = valueText;
            valueText = value ?? "";
            UpdateLabel();
            if (valueText != old) EventDelegate.Execute(onChange);
        }
    }

    /// <summary>The text shown while the value is empty.</summary>
    public string defaultText
    {
        get { return defaultTextValue; }
        set
        {
            defaultTextValue = value ?? "";
            UpdateLabel();
        }
    }

    private void UpdateLabel()
    {
        UILabel l = label;
        if (l != null) l.text = valueText.Length == 0 ? defaultTextValue : valueText;
    }
}
