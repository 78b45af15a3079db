// Stand-in for NGUI: UISlider. Keeps its value, 0..1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    private float valueState;

    public float value
    {
        get { return valueState; }
        set { valueState = Mathf.Clamp01(value); }
    }
}
