/// <summary>
/// Enum of three picker image kinds, ORIGIN, EDITED and CROPPED, numbered 0 to 2.
/// </summary>
public enum MMIMAGEPICKER_IMAGE_TYPE {
    ORIGIN,
    EDITED,
    CROPPED,
}
