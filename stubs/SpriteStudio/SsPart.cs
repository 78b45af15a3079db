// Stand-in for SpriteStudio (the sprite animation player plug-in): SsPart, one part of a playing
// animation, whose user-data keys call OnUserDataKey. Placeholder animations have no parts (see
// SsSprite.GetPart), so no key ever fires. The handlers take the project's SsAttrValueInterface
// (src/), which the stand-ins cannot name, so they are held as plain delegates that `+=` adds.
using System;
using System.Collections.Generic;

public class SsPart
{
    public UserDataKeyHandlers OnUserDataKey = new UserDataKeyHandlers();

    /// <summary>The handlers of OnUserDataKey, each called as (SsPart part, SsAttrValueInterface value).</summary>
    public sealed class UserDataKeyHandlers
    {
        private readonly List<Delegate> handlers = new List<Delegate>();

        public static UserDataKeyHandlers operator +(UserDataKeyHandlers list, Delegate handler)
        {
            if (list == null) list = new UserDataKeyHandlers();
            if (handler != null) list.handlers.Add(handler);
            return list;
        }
    }
}
