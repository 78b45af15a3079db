// Stand-in for 2D Toolkit: its camera, which draws the game's 2D world. Nothing is drawn; the
// scripts move its object.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
}
