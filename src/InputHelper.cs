/*
 * Prepares text for input fields by removing every UTF-16 surrogate code unit and truncating to a
 * maximum length, and reads text from the input component attached to a label, returning an empty
 * string when none exists.
 */
using System.Linq;
using UnityEngine;

public class InputHelper
{
    public static string Normalize(string str)
    {
        // Both halves of each surrogate pair are dropped, so every character outside the Basic
        // Multilingual Plane disappears entirely.
        return (new string(str.ToCharArray().Where(c => !char.IsSurrogate(c)).ToArray()));
    }

    public static void LimitInput(GameObject inputObject, int maxLength)
    {
        var input = inputObject.GetComponent<UIInput>();
        if( input == null ) return;
        input.value = LimitInput(input.value, maxLength);       
    }

    public static string LimitInput(string text, int maxLength)
    {
        // Unicodeの拡張文字コード(絵文字)は取り除く
        string fixedString = Normalize(text);
        // The limit counts UTF-16 units after stripping; a negative maxLength makes Substring
        // throw.
        if( fixedString.Length > maxLength ) {
            fixedString = fixedString.Substring(0, maxLength);
        }
        return fixedString;
    }

    public static string GetInputText(UILabel label)
    {
        var input = label.gameObject.GetComponent<UIInput>();
        if( input == null ) {
            return string.Empty;
        }
        return input.value != null ? input.value : string.Empty;
    }
}
