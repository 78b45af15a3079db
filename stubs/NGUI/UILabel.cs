// Stand-in for NGUI: UILabel. Keeps its text (never null), which the host's `screen` command
// prints; nothing is drawn.

public class UILabel : UIWidget
{
    private string textValue = "";

    public string text
    {
        get { return textValue; }
        set { textValue = value ?? ""; }
    }
}
