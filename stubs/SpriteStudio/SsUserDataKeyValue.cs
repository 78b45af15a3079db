// Stand-in for SpriteStudio (the sprite animation player plug-in): SsUserDataKeyValue, the value of
// a user-data key that SsPart.OnUserDataKey hands on. Placeholder animations have no such keys.
public class SsUserDataKeyValue
{
    public string String;
}
