// Stand-in for 2D Toolkit: its camera, which draws the game's 2D world. Nothing is drawn: it sizes
// its object's Camera as tk2d does, a screen height of pixelsPerMeter points a unit at ZoomFactor 1,
// and closer as the zoom grows.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    public float pixelsPerMeter = 100f;
    private float zoomFactor = 1f;

    public float ZoomFactor
    {
        get { return zoomFactor; }
        set
        {
            zoomFactor = value;
            Camera cam = gameObject.camera;
            if (cam != null) cam.orthographicSize = Screen.height / 2f / pixelsPerMeter / zoomFactor;
        }
    }

    private void Awake()
    {
        ZoomFactor = zoomFactor;
    }
}
