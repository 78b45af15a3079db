/// <summary>
/// Enum of four effect kinds, EFFECT_AME through EFFECT_KAZE, numbered 0 to 3.
/// </summary>
public enum WeatherEffect {
    EFFECT_AME,
    EFFECT_JISHIN,
    EFFECT_KAMINARI,
    EFFECT_KAZE,
}
