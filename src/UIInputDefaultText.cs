/*
 * Swaps the string key in defaultText for its localized text, gives that to the input as
 * placeholder, and each frame recolours the label while it shows that text.
 */
using UnityEngine;

public class UIInputDefaultText : MonoBehaviour {
    public UIInput input;
    public string defaultText;
    public Color defaultColor;

    void Start () {
        // defaultText holds a key before this line and the resolved text after it, so Update
        // compares against the resolved text.
        defaultText = MasterManager.Instance.stringMaster.GetStringByStringKey(defaultText);
        input.defaultText = defaultText;
    }

    void Update () {
        if (input.label.text == defaultText) {
            input.label.color = defaultColor;
        }
    }
}
