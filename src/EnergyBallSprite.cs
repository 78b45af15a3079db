/*
 * Shows, hides and fades a UISprite. Fill makes it opaque and visible, FadeOut tweens its alpha to
 * zero, and Reset only disables it without touching alpha.
 */
using UnityEngine;

public class EnergyBallSprite : MonoBehaviour
{
    public UISprite sprite;

    public void Reset()
    {
        this.sprite.enabled = false;
    }

    public void Fill()
    {
        UpdateSpriteAlpha(1f);
        this.sprite.enabled = true;
    }

    public void FadeOut(float duration)
    {
        // iTween calls UpdateSpriteAlpha by name on this object, linearly from the current alpha
        // to 0; the sprite stays enabled when the fade ends.
        iTween.ValueTo(this.gameObject,
                       iTween.Hash("from", this.sprite.color.a,
                                   "to", 0f,
                                   "time", duration,
                                   "onupdate", "UpdateSpriteAlpha",
                                   "onupdatetarget", this.gameObject,
                                   "easetype", iTween.EaseType.linear));
    }

    private void UpdateSpriteAlpha(float val)
    {
        Color old = this.sprite.color;
        this.sprite.color = new Color(old.r, old.g, old.b, val);
    }
}
