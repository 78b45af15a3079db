// Stand-in for NGUI: UIPlaySound, which plays a clip when its button is touched. Nothing plays
// here: it keeps its clip and trigger.
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
    public enum Trigger { OnClick, OnPress }

    public AudioClip audioClip;
    public Trigger trigger = Trigger.OnClick;
}
