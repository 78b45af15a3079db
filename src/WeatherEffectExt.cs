/*
 * Maps each of four weather effects to the name used in its effect prefab path by
 * AnimationCacheManager.
 */
using System;

public static class WeatherEffectExt {

    public static string ToStringExt(this WeatherEffect e)
    {
        switch (e)
        {
            case WeatherEffect.EFFECT_AME:
                return "Effect_ame";

            case WeatherEffect.EFFECT_JISHIN:
                return "Effect_jishin";

            case WeatherEffect.EFFECT_KAMINARI:
                return "Effect_kaminari";

            case WeatherEffect.EFFECT_KAZE:
                return "Effect_kaze";
        }
        // Any other value throws instead of returning a name.
        throw new ArgumentOutOfRangeException("e type = " + e);
    }
}
