// Stand-in for NGUI: UISpriteAnimation, which flips a sprite through numbered frames. There are no
// frames here: Play only marks it playing.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    private bool playing;

    public void Play()
    {
        playing = true;
    }
}
