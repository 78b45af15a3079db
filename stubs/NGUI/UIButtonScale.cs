// Stand-in for NGUI: UIButtonScale, which scales its target on hover and press. There is no hover
// or press here: it keeps its settings.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
    private Transform tweenTargetValue;

    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;

    public Transform tweenTarget
    {
        get { return tweenTargetValue; }
        set { tweenTargetValue = value; }
    }
}
