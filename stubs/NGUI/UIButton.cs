// Stand-in for NGUI: UIButton. A click (the host's `tap`, which sends OnClick) runs the onClick
// list while the button is enabled. Keeps the enabled state and the normal sprite name.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    // Read-only, so that a copy made by Instantiate gets a list of its own.
    public readonly List<EventDelegate> onClick = new List<EventDelegate>();

    private string normalSpriteValue;

    /// <summary>Enabled and, when the object has a collider, with the collider on. Setting it turns
    /// the collider (or the component) on or off and shows the Normal or Disabled state.</summary>
    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            BoxCollider col = GetComponent<BoxCollider>();
            return col == null || col.enabled;
        }
        set
        {
            BoxCollider col = GetComponent<BoxCollider>();
            if (col != null) col.enabled = value;
            else enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    /// <summary>The sprite shown in the Normal state: setting it sets the sprite name of the
    /// UISprite on this object while the state is Normal.</summary>
    public string normalSprite
    {
        get
        {
            if (normalSpriteValue == null)
            {
                UISprite sprite = GetComponent<UISprite>();
                if (sprite != null) normalSpriteValue = sprite.spriteName;
            }
            return normalSpriteValue;
        }
        set
        {
            normalSpriteValue = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null && state == State.Normal) sprite.spriteName = value;
        }
    }

    public override void SetState(State state, bool instant)
    {
        base.SetState(state, instant);
        if (state == State.Normal && normalSpriteValue != null)
        {
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = normalSpriteValue;
        }
    }

    private void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}
