// Stand-in for the UniWebView plug-in: the orientation that its insets are asked for.
/// <summary>
/// Portrait is 0 and is therefore the default orientation.
/// </summary>
public enum UniWebViewOrientation {
    Portrait,
    LandScape,
}
