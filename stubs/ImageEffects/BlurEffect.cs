// Stand-in for Unity's standard image effect BlurEffect: a camera component that blurs the picture
// while enabled. Nothing is drawn here.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
}
