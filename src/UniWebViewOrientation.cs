/// <summary>
/// Portrait is 0 and is therefore the default orientation.
/// </summary>
public enum UniWebViewOrientation {
    Portrait,
    LandScape,
}
